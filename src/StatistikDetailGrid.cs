using System.Drawing;
using System.Windows.Forms;

namespace Railway
{
    /// <summary>
    /// The detail grid of frmStatistik: per station (three groups under the station pictures) the
    /// trips, mean distance and U-turns; one row per entrance, named by its initial.
    /// </summary>
    class StatistikDetailGrid
    {
        public DataGridView dgvStatistik;

        public StatistikDetailGrid()
        {
            int s = Sprache.indexSprache;
            string[] titel = new string[9];
            int[] breite = new int[9];
            for (int i = 0; i < 9; i++)
            {
                titel[i] = (i % 3 == 0) ? Sprache.tAnzahl[s] : (i % 3 == 1) ? Sprache.tStrecke[s] : Sprache.tUturn[s];
                breite[i] = 62;
            }
            string[] zeilen = new string[Konstanten.AnzahlEinfahrten];
            for (int j = 0; j < zeilen.Length; j++) zeilen[j] = Konstanten.Einfahrt[s, j].Substring(0, 1);
            dgvStatistik = erzeugeGrid(47, breite, titel, zeilen);
            for (int j = 0; j < zeilen.Length; j++) dgvStatistik.Rows[j].HeaderCell.ToolTipText = Konstanten.Einfahrt[s, j];
        }

        /// <summary>
        /// A read-only grid of 9 columns and one row per row caption, placed below the station
        /// pictures of frmStatistik; a click on a column header sorts it.
        /// </summary>
        public static DataGridView erzeugeGrid(int zeilenkopfBreite, int[] breite, string[] titel, string[] zeilen)
        {
            DataGridView dgv = new DataGridView();
            dgv.AllowUserToAddRows = false;
            dgv.AllowUserToDeleteRows = false;
            dgv.AllowUserToResizeColumns = false;
            dgv.AllowUserToResizeRows = false;
            dgv.ReadOnly = true;
            dgv.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dgv.ColumnHeadersHeight = 26;
            dgv.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Bold);
            dgv.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgv.DefaultCellStyle.SelectionBackColor = Color.White;
            dgv.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgv.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dgv.RowHeadersWidth = zeilenkopfBreite;
            dgv.RowTemplate.Height = 22;
            dgv.ScrollBars = ScrollBars.None;
            int gesamt = zeilenkopfBreite;
            for (int i = 0; i < titel.Length; i++)
            {
                DataGridViewTextBoxColumn spalte = new DataGridViewTextBoxColumn();
                spalte.HeaderText = titel[i];
                spalte.Width = breite[i];
                spalte.SortMode = DataGridViewColumnSortMode.Automatic;
                dgv.Columns.Add(spalte);
                gesamt += breite[i];
            }
            dgv.RowCount = zeilen.Length;
            for (int j = 0; j < zeilen.Length; j++) dgv.Rows[j].HeaderCell.Value = zeilen[j];
            dgv.Top = 44;
            dgv.Width = gesamt + 2;
            dgv.Height = dgv.ColumnHeadersHeight + zeilen.Length * dgv.RowTemplate.Height + 3;
            return dgv;
        }
    }
}

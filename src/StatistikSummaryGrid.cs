using System.Windows.Forms;

namespace Railway
{
    /// <summary>
    /// The summary grid of frmStatistik: the 9 values of generateUebersicht, one row per level.
    /// </summary>
    class StatistikSummaryGrid
    {
        public DataGridView dgvStatistik;

        public StatistikSummaryGrid()
        {
            int s = Sprache.indexSprache;
            // alle Züge, die drei Bahnhöfe (unter den Bildern), Weiche, U-turn, S.grad, Dauer, Uhr
            string[] titel = { Sprache.tZug[s], "", "", "", Sprache.tWeiche[s], Sprache.tUturn[s],
                               Sprache.tSGrad[s], Sprache.tDauer[s], Sprache.tDauerPlus[s] };
            int[] breite = { 60, 60, 60, 60, 62, 62, 62, 62, 62 };
            string[] zeilen = { "0", "1", "2", "3", "4" };
            dgvStatistik = StatistikDetailGrid.erzeugeGrid(57, breite, titel, zeilen);
        }
    }
}

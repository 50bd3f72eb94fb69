/*
 * Shows a statistics window with four parts: a per-station table of locomotive trips, a totals row
 * under it, a row of switch-change counts, and a line chart of how many locomotives were active at
 * once, plus a difficulty and duration readout. The constructor takes the trip counts and the
 * active-locomotive series, builds the table, the switch grid and the chart scale, and then places
 * the controls. Fahrtstrecke, Uturn, Belegung, Weichenumstellung, Uebersicht and average are
 * public fields that this class does not fill, apart from the Spezial slice. belegeStatistikGrid
 * rebuilds the shared sum array, which belegeSummenGrid, setzeSchwierigkeitsgrad,
 * generateUebersicht and generateAverage then read, so it has to run before them. Switching
 * between detail and summary view, or resetting a sort, discards the table grid and builds a new
 * empty one that must be refilled, while the chart is redrawn on each Paint for a 100-sample
 * window that the arrow buttons page through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace Railway
{
    public class frmStatistik: Form
    {
        /// <summary>
        /// The numeric order matters: each value is the third index of AnzahlLokFahrten,
        /// Fahrtstrecke and Uturn, and Spezial (index 4) holds the combined Royal, Gipfel and
        /// Protest figures that belegeStatistikGrid computes.
        /// </summary>
        public enum LokTyp {Standard, Royal, Gipfel, Protest, Spezial};
        /// <summary>
        /// Scale and visible window of the active-locomotive chart, built by
        /// konfiguriereKoordinatensystem and read on every Paint; the arrow handlers change only
        /// the two bounds.
        /// </summary>
        public struct Koordinatensystem
        {
            public int FaktorVertikal;         // Faktoren, um Graph in den vorgegebenen Rahmen zu bringen
            public int[] StrichVertikal;       // charakt. Positionen für Markierungen auf der vertikalen Achse
            public string[] TeilungVertikal;   // charakt. Zahlenwerte für Markierungen auf der vertikalen Achse

            public int untereGrenze;           // Eckpunkte der aktuell dargestellten Quadranten der horizontalen Achse
            public int obereGrenze;
        }
        /// <summary>
        /// Each chart sample takes 6 px, so 100 samples fill the 600 px between the end ticks of
        /// the horizontal axis; it is also the step by which the arrow buttons move the window.
        /// </summary>
        private const int SpannweiteHorizontaleAchse = 100; // gibt an, wie viele Punkte in der horizontalen Achse angezeigt werden
        /// <summary>
        /// Only used to decide whether the arrow buttons are shown at all.
        /// </summary>
        private int AnzahlLoksGesamt;
        /// <summary>
        /// Level 0 hides the detail/summary switch and makes berechneDauer return the clock text
        /// unchanged; otherwise Level - 1 is the Uebersicht row of the previous level.
        /// </summary>
        public int Level;                      // Schwierigkeitsgrad, für den die Statistik aufgerufen wird
        /// <summary>
        /// Starts as Standard, the enum default, matching the pre-checked rdbStandard.
        /// </summary>
        public LokTyp Zugtyp;

        /// <summary>
        /// Replaced in the constructor by the caller's array; readonly only stops reassignment
        /// later. Entry i is the image shown for station i.
        /// </summary>
        private readonly Image[] imStation = new Image[3];
        private readonly PictureBox[] pbStation = new PictureBox[3];
        private readonly PictureBox[] pbUmrandung = new PictureBox[3];
        /// <summary>
        /// Entry i fills the frame around the image of station i; three entries are read.
        /// </summary>
        private readonly Color[] LokFarbe;

        // Array für Ergebnisse statistischer Auswertungen
        public int[,,] AnzahlLokFahrten = new int[3,5,5];   // je Bahnhof; je Anzahl der Weichen; je Loktyp
        /// <summary>
        /// Not shown in any grid; it is only passed on to Schwierigkeit.bestimmeSchwierigkeitsgrad.
        /// </summary>
        public int[,] Belegung = new int[3,5];              // Anzahl erreichter Bahnhöfe bei aktiven Start; unterbrochene Bahnhofskette: nicht der letzte erreichte Bahnhof ist relevant
        /// <summary>
        /// Total distance per cell; divided by the trip count in AnzahlLokFahrten to give the
        /// average shown.
        /// </summary>
        public int[,,] Fahrtstrecke = new int[3,5,5];       // je Bahnhof; je Anzahl der Weichen; je Loktyp
        /// <summary>
        /// Turn counts per cell; divided by the trip count to give the one-decimal average per
        /// trip.
        /// </summary>
        public int[,,] Uturn = new int[3,5,5];              // je Bahnhof; je Anzahl der Weichen; je Loktyp

        /// <summary>
        /// One entry per switch, shown in the first twelve columns of dgvWeichen with their total
        /// in column 12.
        /// </summary>
        public int[] Weichenumstellung = new int[12];      // Anzahl der Weichenumstellungen
        // nur für das Diagramm
        public List<int> AnzahlAktiveLoks = new List<int>();  // Anzahl der Loks, die gleichzeitig aktiv waren
        /// <summary>
        /// Filled by belegeStatistikGrid per station i: sum[3i] trips, sum[3i+1] total distance,
        /// sum[3i+2] total turns; it keeps the values of the last call until that method runs
        /// again.
        /// </summary>
        private int[] sum = new int[9];      // für die Summenbildung der Spalten des Statistikgrids
        /// <summary>
        /// Indexed [column 0..8, level row 0..4]; an empty string marks a level row with no data.
        /// The summary view subtracts consecutive rows for columns 1 to 4 and uses the last filled
        /// row as the total, and column 8 holds the clock text read by berechneDauer.
        /// </summary>
        public string[,] Uebersicht;         // Inhalt der Statistik
        /// <summary>
        /// Read at indexes 5 to 8 only, for the summary totals row.
        /// </summary>
        public string[] average;             // Mittelwerte

        /// <summary>
        /// Replaced by a fresh grid on every view change or sort reset, so references to an older
        /// grid no longer point at the one on the form.
        /// </summary>
        public DataGridView dgvStatistik;      // enthält die statistischen Daten
        /// <summary>
        /// A struct held by value; the arrow handlers change this field directly, and
        /// konfiguriereKoordinatensystem writes it before returning it.
        /// </summary>
        public Koordinatensystem KSystem;

        // Steuerelemente
        private System.ComponentModel.IContainer components = null;
        public Button btnEnde;
        public Label lblSchwierigkeit;
        public Label lblGrad;
        public DataGridView dgvWeichen;
        public Label lblWeiche;
        public Label lblMittelwert;
        public Label lblDiagramm;
        public Button btnLinks;
        public Button btnRechts;
        private DataGridView dgvSumme;
        private DataGridViewTextBoxColumn AnzahlLok0;
        private DataGridViewTextBoxColumn StreckeLok0;
        private DataGridViewTextBoxColumn Uturn0;
        private DataGridViewTextBoxColumn AnzahlLok1;
        private DataGridViewTextBoxColumn StreckeLok1;
        private DataGridViewTextBoxColumn Uturn1;
        private DataGridViewTextBoxColumn AnzahlLok2;
        private DataGridViewTextBoxColumn StreckeLok2;
        private DataGridViewTextBoxColumn Uturn2;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
        private DataGridViewTextBoxColumn Column4;
        private DataGridViewTextBoxColumn Column5;
        private DataGridViewTextBoxColumn Column6;
        private DataGridViewTextBoxColumn Column7;
        private DataGridViewTextBoxColumn Column8;
        private DataGridViewTextBoxColumn Column9;
        private RadioButton rdbStandard;
        private RadioButton rdbRoyal;
        private RadioButton rdbGipfel;
        private RadioButton rdbProtestler;
        private RadioButton rdbSpezial;
        public Label lblDauer;
        public Label lblZeit;
        private Panel pnlBox;
        private RadioButton rdbSummary;
        private RadioButton rdbDetail;

        /// <summary>
        /// InitializeComponent must run first because prepareStatistikGrid reads rdbDetail.Checked
        /// and sizes dgvSumme; prepareWeichenGrid and positioniereControls then align to the new
        /// dgvStatistik, and konfiguriereKoordinatensystem needs AnzahlAktiveLoks already assigned.
        /// </summary>
        public frmStatistik(Color[] LokFarbe, Image[] imStation, int AnzahlLoks, List<int> AnzahlAktiveLoks, int[,,] AnzahlLokFahrten, int level)
        {
            InitializeComponent();
            this.LokFarbe = LokFarbe;
            this.imStation = imStation;
            AnzahlLoksGesamt = AnzahlLoks;
            this.AnzahlAktiveLoks = AnzahlAktiveLoks;
            this.AnzahlLokFahrten = AnzahlLokFahrten;
            // Sprache.indexSprache selects the language for every string set in code.
            Text = Sprache.tStatistik[Sprache.indexSprache];
            Level = level;
            prepareStatistikGrid();
            prepareWeichenGrid();
            // Also sets the enabled state of both arrow buttons for the initial window.
            KSystem = konfiguriereKoordinatensystem();
            positioniereControls();
        }
        /// <summary>
        /// Moves the chart window back by 100 samples; the button is disabled once the window
        /// starts at 0, so untereGrenze stays a non-negative multiple of 100, and Refresh repaints
        /// the chart.
        /// </summary>
        private void btnLinks_Click(Object sender, EventArgs e)
        {
            KSystem.untereGrenze -= SpannweiteHorizontaleAchse;
            KSystem.obereGrenze -= SpannweiteHorizontaleAchse;
            // Knopfbedienung
            if (KSystem.untereGrenze == 0) btnLinks.Enabled = false;
            btnRechts.Enabled = true;
            Refresh();
        }
        /// <summary>
        /// Moves the window forward by 100 samples and disables the button once obereGrenze reaches
        /// the sample count. Example: 250 samples, window 100–200 becomes 200–300, and 300 ≥ 250
        /// disables it.
        /// </summary>
        private void btnRechts_Click(Object sender, EventArgs e)
        {
            KSystem.untereGrenze += SpannweiteHorizontaleAchse;
            KSystem.obereGrenze += SpannweiteHorizontaleAchse;
            // Knopfbedienung
            if (KSystem.obereGrenze >= AnzahlAktiveLoks.Count) btnRechts.Enabled = false;
            btnLinks.Enabled = true;
            Refresh();
        }
        private void btnEnde_Click(Object sender, EventArgs e)
        {
            Close();
        }
        // Event handler
        private void rdbArt_Click(Object sender, EventArgs ea)
        {
            // Anzeige der Statistikgrids in der richtigen Reihenfolge
            prepareStatistikGrid();

            // Detail view: refill the new grid for the selected locomotive type and show the type
            // buttons again.
            if (rdbDetail.Checked)                 // Detailansicht gewünscht
            {
                belegeStatistikGrid(Zugtyp);
                belegeSummenGrid();

                zeigeRadioButtonsUnterStatistikGrid();
            }
            else                                   // Übersicht gewünscht
            {
                belegeSummaryGrid();

                // The totals row takes the last level row whose column 0 is non-empty; if none is
                // filled it falls back to row 0.
                int Index = 0;
                for (int i = 4; i >= 0; i--)       // letztes besetzte Level suchen
                {
                    if (Uebersicht[0, i] != "")
                    {
                        Index = i;
                        break;
                    }
                }
                //Schwierigkeit nachträglich korrigieren, Ergebnissumme = Ergebnis + ggf. maximaler Verlust durch Land Unter
                int[] korrektur = {1, 9, 20, 41, 65};
                // korrektur[Index] is added to the total as in belegeSummaryGrid; if the text is
                // empty or not a number the exception is swallowed and the cell keeps its earlier
                // value.
                try
                {
                    dgvSumme[0, 0].Value = (Convert.ToInt32(Uebersicht[0, Index]) + korrektur[Index]).ToString();
                }
                catch { } // dieser Fehler muss abgefangen werden (update aktueller Wert) zur Übernahme in die nächste Zeile

                // schriebe alle gültigen Werte
                for (int i = 1; i < 5; i++)
                {
                    // Copied unchanged from the last filled row, whereas the grid above shows
                    // per-level differences for these columns.
                    dgvSumme[i, 0].Value = Uebersicht[i, Index];
                }
                // Columns 5 to 8 take the averages; entries 0 to 4 of average are not used here.
                for (int i = 5; i < 9; i++)
                {
                    dgvSumme[i, 0].Value = average[i];
                }
                // blende Radio-Buttons aus
                rdbStandard.Visible = false;
                rdbRoyal.Visible = false;
                rdbGipfel.Visible = false;
                rdbProtestler.Visible = false;
                rdbSpezial.Visible = false;
            }
            // Station images move to the x positions of the current view.
            zeichneStations(rdbDetail.Checked);
            Refresh();
        }
        private void rdbTyp_Click(Object sender, EventArgs ea)
        {
            // Maps by control name; an unknown name falls back to Standard.
            string Name = ((RadioButton)sender).Name;
            switch (Name)
            {
                case "rdbStandard":  { Zugtyp = LokTyp.Standard; break;}
                case "rdbRoyal":     { Zugtyp = LokTyp.Royal;    break;}
                case "rdbGipfel":    { Zugtyp = LokTyp.Gipfel;   break;}
                case "rdbProtestler":{ Zugtyp = LokTyp.Protest;  break;}
                case "rdbSpezial":   { Zugtyp = LokTyp.Spezial;  break;}
                default:             { Zugtyp = LokTyp.Standard; break;}
            }
            // If a header click marked the corner cell with "Reset", the grid is rebuilt first so
            // the rows are back in the order they were built in.
            if ((string)dgvStatistik.TopLeftHeaderCell.Value == "Reset") erzeugeNormaleSortierung();
            belegeStatistikGrid(Zugtyp);
            belegeSummenGrid();
        }
        /// <summary>
        /// Row and column -1 together is the top-left corner cell, which acts as the reset button;
        /// a click on any column header (row -1) writes "Reset" into it. Clicks on data cells do
        /// nothing.
        /// </summary>
        private void dgvStatistik_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Abfrage der Reset-Klickfläche
            if ((e.ColumnIndex == -1) && (e.RowIndex == -1))
            {
                erzeugeNormaleSortierung();
                // The rebuilt grid is empty, so it is refilled for the current view.
                if (rdbDetail.Checked) belegeStatistikGrid(Zugtyp);
                else belegeSummaryGrid();
            }
            else
            {
                if(e.RowIndex == -1) ((DataGridView)sender).TopLeftHeaderCell.Value="Reset";
            }
        }
        /// <summary>
        /// Only rebuilds the grid and clears the marker; callers must refill it afterwards.
        /// </summary>
        private void erzeugeNormaleSortierung()
        {
            prepareStatistikGrid();
            dgvStatistik.TopLeftHeaderCell.Value="";
        }
        /// <summary>
        /// The chart routine clears the whole form background first, so the locomotive icons are
        /// drawn after it.
        /// </summary>
        private void frmStatistik_Paint(Object sender, PaintEventArgs pea)
        {
            zeichneDiagrammAnzahlLoksBeiEinfahrt(pea.Graphics);
            zeichneSonderzuege(pea.Graphics);
        }
        /// <summary>
        /// Setting Parent to null takes the old grid off the form; the new one comes from
        /// StatistikDetailGrid or StatistikSummaryGrid depending on rdbDetail, and the totals grid
        /// is then realigned under it.
        /// </summary>
        private void prepareStatistikGrid()
        {
            // altes Grid entsorgen
            if (dgvStatistik != null)  dgvStatistik.Parent = null;
            // neues Grid erzeugen
            if (rdbDetail.Checked) dgvStatistik = new StatistikDetailGrid().dgvStatistik;
            
            else                dgvStatistik = new StatistikSummaryGrid().dgvStatistik;
            dgvStatistik.Parent = this;
            // Attached to each new grid, since the old grid is dropped together with its
            // subscription.
            dgvStatistik.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(dgvStatistik_CellClick);
            dgvStatistik.Left = (Width-dgvStatistik.Width)/2;

            setzeDividerInGrid(dgvStatistik);

            // Zusammenfassung der statistischen Daten im Kopf des StatistikGrids
            prepareSummenGrid();
        }
        /// <summary>
        /// Places dgvSumme directly under dgvStatistik with the same row-header and column widths,
        /// so each total sits under its column. It reads dgvStatistik.Rows[0], so the new grid
        /// needs at least one row, and the selection colors are fixed to white back and black text.
        /// </summary>
        private void prepareSummenGrid()
        {
            dgvSumme.Left = dgvStatistik.Left;
            dgvSumme.Top = dgvStatistik.Top+dgvStatistik.Height;
            dgvSumme.Height = dgvStatistik.Rows[0].Height+2;
            dgvSumme.RowCount = 1;
            dgvSumme.Width = dgvStatistik.Width;
            dgvSumme.RowHeadersWidth = dgvStatistik.RowHeadersWidth;
            dgvSumme.Rows[0].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvSumme.ColumnHeadersVisible = false;
            dgvSumme.DefaultCellStyle.SelectionBackColor = Color.White;
            dgvSumme.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgvSumme.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvSumme.RowHeadersDefaultCellStyle.SelectionBackColor = dgvSumme.RowHeadersDefaultCellStyle.BackColor;
            dgvSumme.RowHeadersDefaultCellStyle.SelectionForeColor = Color.Black;
            // Both grids need at least nine columns.
            for (int i = 0; i < 9; i++)
            {
                dgvSumme.Columns[i].Width = dgvStatistik.Columns[i].Width;
            }
            dgvSumme.Rows[0].HeaderCell.Value = Sprache.tSumme[Sprache.indexSprache];
            setzeDividerInGrid(dgvSumme);
        }
        /// <summary>
        /// Detail view: 2 px dividers after columns 2 and 5 split nine columns into three station
        /// groups of three. Summary view: dividers after columns 0, 3, 4, 5 and 6. This method
        /// leaves columns 1, 7 and 8 as they are.
        /// </summary>
        private void setzeDividerInGrid(DataGridView dgv)
        {
            if (rdbDetail.Checked)
            {
                dgv.Columns[0].DividerWidth = 0;
                dgv.Columns[2].DividerWidth = 2;
                dgv.Columns[3].DividerWidth = 0;
                dgv.Columns[4].DividerWidth = 0;
                dgv.Columns[5].DividerWidth = 2;
                dgv.Columns[6].DividerWidth = 0;
            }
            else
            {
                dgv.Columns[0].DividerWidth = 2;
                dgv.Columns[2].DividerWidth = 0;
                dgv.Columns[3].DividerWidth = 2;
                dgv.Columns[4].DividerWidth = 2;
                dgv.Columns[5].DividerWidth = 2;
                dgv.Columns[6].DividerWidth = 2;
            }
        }
        /// <summary>
        /// Twelve switch columns plus a total column, each a thirteenth of the width; the total
        /// column gets 22 px more and the grid 14 px more. Example: a 605 px table gives width 607,
        /// columns of 46 px, a 68 px total column and a final width of 621.
        /// </summary>
        private void prepareWeichenGrid()
        {
            dgvWeichen.Left = dgvStatistik.Left;
            dgvWeichen.Width = dgvStatistik.Width+2;
            dgvWeichen.ColumnCount = 13;
            dgvWeichen.RowCount = 1;
            dgvWeichen.Height = 45;
            dgvWeichen.DefaultCellStyle.SelectionBackColor = Color.White;
            dgvWeichen.DefaultCellStyle.SelectionForeColor = Color.Black;
            dgvWeichen.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvWeichen.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dgvWeichen.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 10, FontStyle.Bold);

            for (int i = 0; i < 13; i++)
            {
                dgvWeichen.Columns[i].Resizable = DataGridViewTriState.False;
                dgvWeichen.Columns[i].ReadOnly = true;
                if (i < 12)
                {
                    dgvWeichen.Columns[i].Width = dgvWeichen.Width/13;
                    // Headers are the short switch label plus a two-digit number, 01 to 12.
                    dgvWeichen.Columns[i].HeaderCell.Value = Sprache.tWeiche_kurz[Sprache.indexSprache]+(i+1).ToString("00");
                }
                else
                {
                    dgvWeichen.Columns[i].HeaderCell.Value = Sprache.tSumme[Sprache.indexSprache];
                    dgvWeichen.Columns[i].Width = dgvWeichen.Width/13+22;
                    dgvWeichen.Width += 14;
                }
            }
        }
        /// <summary>
        /// Copies all of Uebersicht into the 9×5 summary grid, then rewrites cells: for each row
        /// after the first, columns 1 to 4 show that row minus the previous one, and column 0 gets
        /// a fixed per-level korrektur added. Differences come from Uebersicht, not from the grid,
        /// so rewriting row i-1 first does not change row i. Example: column 1 rows "10" and "25"
        /// show 10 and 15.
        /// </summary>
        private void belegeSummaryGrid()
        {
            //Schwierigkeit nachträglich korrigieren, Ergebnissumme = Ergebnis + ggf. maximaler Verlust durch Land Unter
            int[] korrektur = { 1, 9, 20, 41, 65 };

            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 9; j++)
                {
                    dgvStatistik[j, i].Value = Uebersicht[j, i];
                }
            }
            // Stops at the first empty column 4, so later rows stay blank; a failed conversion
            // keeps the copied value.
            for (int i = 1; i < 5; i++)
            {
                if ((string)dgvStatistik[4, i].Value == "") break;
                try
                {
                    dgvStatistik[4,i].Value = (Convert.ToInt16(Uebersicht[4,i])-Convert.ToInt16(Uebersicht[4,i-1])).ToString();
                }
                catch 
                { } // dieser Fehler muss abgefangen werden (update aktueller Wert)
            }
            // bilanziere alle gültigen Werte
            for (int i = 0; i < 5; i++)
            {
                // Column 0 is not differenced: row i shows its stored value plus korrektur[i],
                // e.g. 30 in row 2 shows 50.
                if((string)dgvStatistik[0,i].Value != "")   dgvStatistik[0,i].Value = (Convert.ToInt16(Uebersicht[0,i])+korrektur[i]).ToString();
            }
            // Stops at the first row with empty column 0; rows after it keep their copied values.
            for(int i=1;i<5;i++)
            {
                if ((string)dgvStatistik[0, i].Value == "") break;
                // bilanziere die Level-Werte
                for (int j = 1; j < 4; j++)
                {
                    try
                    {
                        dgvStatistik[j, i].Value = (Convert.ToInt16(Uebersicht[j, i]) - Convert.ToInt16(Uebersicht[j, i - 1])).ToString();
                    }
                    catch
                    { } // dieser Fehler muss abgefangen werden (update aktueller Wert)
                }
            }
        }
        /// <summary>
        /// Fills the 9-column detail grid for one locomotive type and rebuilds sum from the same
        /// cells.
        /// </summary>
        public void belegeStatistikGrid(LokTyp Zugtyp)
        {
            //Summenarray initialisieren
            for (int i = 0; i < 9; i++) sum[i] = 0;
            // nachträgliche Belegung mit den gewählten Werten des Spezialzugtyps
            if (Zugtyp == LokTyp.Spezial)
            {
                // The Spezial slice is overwritten, not added to, on each call, so selecting it
                // again gives the same totals.
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 5; j++)
                    {
                        AnzahlLokFahrten[i,j,(int)Zugtyp] = AnzahlLokFahrten[i,j,(int)LokTyp.Royal]
                                                          + AnzahlLokFahrten[i,j,(int)LokTyp.Gipfel]
                                                          + AnzahlLokFahrten[i,j,(int)LokTyp.Protest];
                        Fahrtstrecke[i,j,(int)Zugtyp] = Fahrtstrecke[i,j,(int)LokTyp.Royal]
                                                      + Fahrtstrecke[i,j,(int)LokTyp.Gipfel]
                                                      + Fahrtstrecke[i,j,(int)LokTyp.Protest];
                        Uturn[i,j,(int)Zugtyp] = Uturn[i,j,(int)LokTyp.Royal]
                                               + Uturn[i,j,(int)LokTyp.Gipfel]
                                               + Uturn[i,j,(int)LokTyp.Protest];
                    }
                }
            }
            // Column 3i gets the trip count of station i for each of the five rows.
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    dgvStatistik[3 * i, j].Value = AnzahlLokFahrten[i, j, (int)Zugtyp];
                    sum[3 * i] += AnzahlLokFahrten[i, j, (int)Zugtyp];
                }
            }
            // berechne die mittleren Fahrtstrecken
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    // Guarded on distance, not on count, so a zero distance shows 0 without
                    // dividing. The average uses integer division, e.g. 150 over 4 trips shows 37.
                    if (Fahrtstrecke[i, j, (int)Zugtyp] > 0)
                    {
                        dgvStatistik[3 * i + 1, j].Value = Fahrtstrecke[i, j, (int)Zugtyp]/AnzahlLokFahrten[i, j, (int)Zugtyp];
                    }
                    else dgvStatistik[3*i+1, j].Value = 0;
                    // The total distance, not the average, is summed so belegeSummenGrid can form
                    // an overall weighted average.
                    sum[3 * i + 1] += Fahrtstrecke[i, j, (int)Zugtyp];
                }
            }
            // berechne den mittleren Einfluss des Loksumlauf
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    if (AnzahlLokFahrten[i, j, (int)Zugtyp] > 0)
                    {
                        // Turns per trip with one decimal, e.g. 6 turns over 4 trips shows 1.5.
                        dgvStatistik[3 * i + 2, j].Value = ((float)Uturn[i, j, (int)Zugtyp]/AnzahlLokFahrten[i, j, (int)Zugtyp]).ToString("0.0");
                    }
                    else dgvStatistik[3 * i + 2, j].Value = "0.0";
                    sum[3 * i + 2] += Uturn[i, j, (int)Zugtyp];
                }
            }
        }
        /// <summary>
        /// Uses sum from the last belegeStatistikGrid call. Per station it shows total trips, total
        /// distance over total trips in integer division, and turns per trip with one decimal; e.g.
        /// 8 trips covering 400 show 50.
        /// </summary>
        public void belegeSummenGrid()
        {
            for (int i = 0; i < 3; i++)
            {
                dgvSumme[3 * i, 0].Value = sum[3 * i];
                if (sum[3 * i + 1] > 0) dgvSumme[3 * i + 1, 0].Value = (sum[3 * i + 1]/sum[3 * i]);
                else dgvSumme[3 * i + 1, 0].Value = 0;
                if (sum[3 * i] > 0) dgvSumme[3 * i + 2, 0].Value = ((float)sum[3 * i + 2] / sum[3 * i]).ToString("0.0");
                else dgvSumme[3 * i + 2, 0].Value = "0.0";
            }
        }
        /// <summary>
        /// The local sum hides the field of the same name, so the field array read by the other
        /// methods is left alone.
        /// </summary>
        public void belegeWeichenGrid()
        {
            // Anzahl der Weichenumstellungen
            int sum = 0;
            for (int i = 0; i < 12; i++)
            {
                dgvWeichen[i, 0].Value = Weichenumstellung[i];
                sum += Weichenumstellung[i];
            }
            dgvWeichen[12, 0].Value = sum;
        }
        /// <summary>
        /// Reads sum, so belegeStatistikGrid has to run first. lblZeit autosizes, so its right
        /// alignment to the table edge uses the width of the text it holds at this call, and
        /// lblDauer sits 5 px to its left.
        /// </summary>
        public void setzeSchwierigkeitsgrad()
        {
            // Schwierigkeitsgrad
            lblGrad.Text = Schwierigkeit.bestimmeSchwierigkeitsgrad(sum, Belegung, AnzahlLokFahrten, AnzahlAktiveLoks);
            lblZeit.Left = dgvStatistik.Left+dgvStatistik.Width-lblZeit.Width;
            lblDauer.Left = lblZeit.Left-lblDauer.Width-5;
        }
        /// <summary>
        /// Localizes the labels and aligns them to the current dgvStatistik. The arrow buttons are
        /// hidden when AnzahlLoksGesamt is 100 or less, regardless of the chart's sample count.
        /// </summary>
        private void positioniereControls()
        {
            // Anzeige von Detail oder Summary
            rdbDetail.Text    = Sprache.tDetail[Sprache.indexSprache];
            rdbSummary.Text   = Sprache.tUebersicht[Sprache.indexSprache];
            // während des Spiels dürfen die Radiobuttons nicht erscheinen
            if (Level == 0)
            {
                rdbDetail.Visible = false;
                rdbSummary.Visible = false;
            }
            else
            {
                rdbDetail.Visible = true;
                rdbSummary.Visible = true;
            }
            // Text und Position der Statistikelemente
            lblMittelwert.Text = Sprache.tMittelwert[Sprache.indexSprache];
            lblMittelwert.Left = dgvStatistik.Left+dgvStatistik.Width-lblMittelwert.Width;
            lblDiagramm.Left = dgvStatistik.Left+dgvStatistik.RowHeadersWidth;
            lblDiagramm.Text = Sprache.tAnzahlAktiverLoks[Sprache.indexSprache];
            lblWeiche.Left = dgvStatistik.Left+4;
            lblWeiche.Text = Sprache.tWeichenumstellungen[Sprache.indexSprache];
            lblSchwierigkeit.Left = dgvStatistik.Left;
            // The value range is appended to the localized label.
            lblSchwierigkeit.Text = Sprache.tSchwierigkeit[Sprache.indexSprache]+" (0 ... 12):";
            lblDauer.Text = Sprache.tSpieldauer[Sprache.indexSprache];
            lblGrad.Left = lblSchwierigkeit.Left+lblSchwierigkeit.Width+10;
            // Fixed x, the same as the designer location.
            btnEnde.Left = 305;
            btnEnde.Text = Sprache.tSchliessen[Sprache.indexSprache];
            btnLinks.Left = dgvStatistik.Left+dgvStatistik.Width-btnLinks.Width;
            btnRechts.Left = btnLinks.Left;
            if (AnzahlLoksGesamt < SpannweiteHorizontaleAchse+1)
            {
                btnLinks.Visible = false;
                btnRechts.Visible = false;
            }
            // The first view is detail, matching rdbDetail being checked in InitializeComponent.
            zeichneStations(true);
            zeigeRadioButtonsUnterStatistikGrid();
        }
        /// <summary>
        /// Type-button visibility follows the trip totals. A Royal total of 0 hides all five
        /// buttons, 1 shows Standard and Royal, 2 adds Gipfel, and 3 or more keeps the current
        /// state. Any Gipfel or Protest trips then switch their own button on together with
        /// Standard, Royal and Spezial, and these checks never switch a button off. Example: no
        /// Royal and two Protest trips leave Gipfel hidden and the other four shown, and
        /// zeichneSonderzuege draws icons only beside visible buttons.
        /// </summary>
        private void zeigeRadioButtonsUnterStatistikGrid()
        {
            // Statistiktyp (Standard, Royal, Gipfel, Protest, Spezial)
            rdbStandard.Text = Sprache.tStandard[Sprache.indexSprache];
            rdbSpezial.Text = Sprache.tSpezial[Sprache.indexSprache];
            int anzahlRoyalLoks = 0;
            int anzahlGipfelLoks = 0;
            int anzahlProtestLoks = 0;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    anzahlRoyalLoks += AnzahlLokFahrten[i, j, (int)LokTyp.Royal];
                    anzahlGipfelLoks += AnzahlLokFahrten[i, j, (int)LokTyp.Gipfel];
                    anzahlProtestLoks += AnzahlLokFahrten[i, j, (int)LokTyp.Protest];
                }
            }
            if (anzahlRoyalLoks < 1)
            {
                rdbStandard.Visible = false;
                rdbRoyal.Visible = false;
                rdbGipfel.Visible = false;
                rdbProtestler.Visible = false;
                rdbSpezial.Visible = false;
            }
            else if (anzahlRoyalLoks < 2)
            {
                rdbStandard.Visible = true;
                rdbRoyal.Visible = true;
                rdbGipfel.Visible = false;
                rdbProtestler.Visible = false;
                rdbSpezial.Visible = false;
            }
            else if (anzahlRoyalLoks < 3)
            {
                rdbStandard.Visible = true;
                rdbRoyal.Visible = true;
                rdbGipfel.Visible = true;
                rdbProtestler.Visible = false;
                rdbSpezial.Visible = false;
            }
            if(anzahlGipfelLoks > 0)
            {
                rdbStandard.Visible = true;
                rdbRoyal.Visible = true;
                rdbGipfel.Visible = true;
                rdbSpezial.Visible = true;
            }
            if (anzahlProtestLoks > 0)
            {
                rdbStandard.Visible = true;
                rdbRoyal.Visible = true;
                rdbProtestler.Visible = true;
                rdbSpezial.Visible = true;
            }


        }
        /// <summary>
        /// Rebuilds the three station images and their frames on each call, with x positions that
        /// differ between detail and summary layout. Each frame is a box 3 px larger on every side,
        /// filled with LokFarbe[i]; it is brought to front before the image, so the image stays on
        /// top and both sit above the grid.
        /// </summary>
        private void zeichneStations(bool bDetail)
        {
            int[] xDetail = { 174, 360, 555 };
            int[] xUebersicht = { 181, 241, 306 };
            int[] xStation = bDetail ? xDetail : xUebersicht;
            for (int i = 0; i < 3; i++)
            {
                //alten Bahnhof löschen
                if (pbStation[i] != null) pbStation[i].Parent = null;
                pbStation[i] = null;
                //Bahnhof neu erzeugen
                pbStation[i] = new PictureBox();
                pbStation[i].Parent = this;
                //Position im FrmStatistik
                pbStation[i].Left = xStation[i];
                pbStation[i].Top = 12;
                //Größe des neuen Bahnhofs
                pbStation[i].Size = new Size(35, 26);
                //Bild übernehmen
                pbStation[i].BackgroundImageLayout = ImageLayout.Stretch;
                pbStation[i].BackgroundImage = imStation[i];

                //alten Umrandung löschen
                if (pbUmrandung[i] != null) pbUmrandung[i].Parent = null;
                //Umrandung neu erzeugen  
                pbUmrandung[i] = new PictureBox();
                pbUmrandung[i].Parent = this;
                //Position im FrmStatistik
                pbUmrandung[i].Top = pbStation[i].Top - 3;
                pbUmrandung[i].Left = pbStation[i].Left - 3;
                //Größe neue Umrandung
                pbUmrandung[i].Width = pbStation[i].Width + 6;
                pbUmrandung[i].Height = pbStation[i].Height + 6;
                //Farbe der Umrandung
                pbUmrandung[i].BackColor = LokFarbe[i];
                pbUmrandung[i].BringToFront();
                pbStation[i].BringToFront();
            }
        }
        /// <summary>
        /// Draws in a translated space whose origin is the axis crossing, 380 px down; y is
        /// negative upwards, which is why the scale factors are negative. Labels 10 to 90 every 60
        /// px are sample offsets within the window, since one sample is 6 px, and the axis ends
        /// show the window bounds.
        /// </summary>
        private void zeichneDiagrammAnzahlLoksBeiEinfahrt(Graphics g)
        {
            Pen Stift = new Pen(Color.Black, 1);
            Pen penAchse = new Pen(Color.Black, 2);
            SolidBrush sbSchrift = new SolidBrush(Color.Black);
            GraphicsPath gp = new GraphicsPath();
            Font Schrift8 = new Font("Arial",8);
            Font Schrift10 = new Font("Arial",10);
            g.Clear(BackColor);

            g.TranslateTransform(dgvStatistik.Left+4, 380);
            //Position x - Achse (Kilometeranzeige)
            g.DrawLine(penAchse,0,0,610,0);
            // Anzeige x - Achse (Kilometeranzeige)
            for(int i=1;i<10;i++)
            {
                g.DrawLine(Stift,i*60,-3,i*60,3);
                g.DrawLine(Stift,(i*60)-30,-2,(i*60)-30,2);
                g.DrawString((i*10).ToString(),Schrift8,sbSchrift,i*60-5,4);
            }
            g.DrawLine(Stift,570,-2,570,2);
            g.DrawLine(Stift,600,-3,600,3);
            g.DrawString(KSystem.untereGrenze.ToString(),Schrift10,sbSchrift,-10,5);
            g.DrawString(KSystem.obereGrenze.ToString(),Schrift10,sbSchrift,590,5);

            // Position y - Achse (Anzahl laufender Loks)
            g.DrawLine(penAchse,0,0,0,-110);
            // Anzeige y - Achse (Anzahl laufender Loks)
            for(int i=0;i<KSystem.StrichVertikal.Length;i++)
            {
                g.DrawLine(Stift,-3,KSystem.StrichVertikal[i],3,KSystem.StrichVertikal[i]);
                if (i == 0)
                {
                    g.DrawString(KSystem.TeilungVertikal[i], Schrift10, sbSchrift, -16, KSystem.StrichVertikal[i] - 7);
                }
                else
                {
                    g.DrawString(KSystem.TeilungVertikal[i], Schrift10, sbSchrift, -21, KSystem.StrichVertikal[i] - 7);
                }
            }
            // Graph
            int iAnzLokAktuell = 0;
            int iAnzLokNaechst = 0;
            // Each segment joins samples i and i+1 of the window. The break keeps index
            // i+untereGrenze+1 inside the list: 250 samples with untereGrenze 200 stop after i =
            // 48, whose segment ends at sample 249, and fewer than two samples draw nothing.
            for (int i = 0; i < SpannweiteHorizontaleAchse; i++)
            {
                if (i > AnzahlAktiveLoks.Count-KSystem.untereGrenze-2) break; //falls der Graph weniger Werte enthält, als der horizontalen Achse darstellbar sind
                iAnzLokAktuell = (Math.Min(AnzahlAktiveLoks[i+KSystem.untereGrenze],20)) * KSystem.FaktorVertikal;
                iAnzLokNaechst = (Math.Min(AnzahlAktiveLoks[i+KSystem.untereGrenze+1],20)) * KSystem.FaktorVertikal;
                gp.AddLine(6*i,iAnzLokAktuell,6 * (i+1), iAnzLokNaechst);
            }
            g.DrawPath(Stift, gp);
            g.ResetTransform();
            Stift.Dispose();
            penAchse.Dispose();
            sbSchrift.Dispose();
            gp.Dispose();
            Schrift8.Dispose();
            Schrift10.Dispose();
        }
        /// <summary>
        /// Starts the window at the last multiple of 100 at or below the final sample index, so the
        /// chart opens on the newest data: 250 samples give 200–300, and 100 samples or an empty
        /// list give 0–100. The factor comes from the peak, capped at 20, so the top value lands at
        /// or below 100 px: a peak up to 10 uses -10, 11–15 uses -6, and 16–20 uses -5, with ticks
        /// 5 × factor apart.
        /// </summary>
        private Koordinatensystem konfiguriereKoordinatensystem()
        {
            //maximale Anzahl der gleichzeitig fahrenden Loks ermitteln
            int iMaxAnzahlLoks = 0;
            for (int i = 0; i < AnzahlAktiveLoks.Count; i++)
            {
                if (iMaxAnzahlLoks < AnzahlAktiveLoks[i]) iMaxAnzahlLoks = AnzahlAktiveLoks[i];
            }
            iMaxAnzahlLoks = Math.Min(iMaxAnzahlLoks, 20);
            // Skalierungsfaktor (wird zum Zoomen in der vertikalen des Graphen benötigt)
            KSystem.untereGrenze = SpannweiteHorizontaleAchse*(Math.Max(AnzahlAktiveLoks.Count-1,0)/SpannweiteHorizontaleAchse);
            KSystem.obereGrenze = KSystem.untereGrenze+SpannweiteHorizontaleAchse;
            if(iMaxAnzahlLoks < 11)
            {
                KSystem.FaktorVertikal = -10;
                KSystem.StrichVertikal = new int[] {-50,-100};
                KSystem.TeilungVertikal = new string[] {"5","10"};
            }
            else if(iMaxAnzahlLoks < 16)
            {
                KSystem.FaktorVertikal = -6;
                KSystem.StrichVertikal = new int[] {-30,-60,-90};
                KSystem.TeilungVertikal = new string[] {"5","10","15"};
            }
            else
            {
                KSystem.FaktorVertikal = -5;
                KSystem.StrichVertikal = new int[] {-25,-50,-75,-100};
                KSystem.TeilungVertikal = new string[] {"5","10","15","20"};
            }
            // The button state has to match the starting window, since the click handlers only
            // update it after a move.
            if (KSystem.untereGrenze == 0) btnLinks.Enabled = false;
            if (KSystem.obereGrenze >= AnzahlAktiveLoks.Count) btnRechts.Enabled = false;
            return KSystem;
        }
        /// <summary>
        /// Draws a small locomotive icon 40 px right of the left edge of each visible Royal, Gipfel
        /// and Protest button, outlined in brown, white or black. The body is filled with a
        /// vertical gradient from black at the edges to silver at mid-height, the rear block in
        /// gray, with a 4 px black dot on top.
        /// </summary>
        private void zeichneSonderzuege(Graphics g)
        {
            int[] X = {185,250,315};
            Point p = new Point(0,219);
            Pen penConnector;
            Color[] cColor = {Color.Brown,Color.White,Color.Black};
            SolidBrush sBrushConnector = new SolidBrush(Color.Gray);
            SolidBrush sBrushSchornstein = new SolidBrush(Color.Black);
            LinearGradientBrush cBrush = new LinearGradientBrush(new Point(-7,-1),new Point(-7,15),Color.Black,Color.Silver);
            cBrush.SetBlendTriangularShape(0.5f,1.0f);
            int laenge = Konstanten.LaengeLok;
            bool[] show = {rdbRoyal.Visible,rdbGipfel.Visible,rdbProtestler.Visible};
            for (int j = 0; j < 3; j++)
            {
                if(!show[j]) continue;
                penConnector = new Pen(cColor[j],2);
                Pen penFront = new Pen(cColor[j],3);
                p.X = X[j];
                // Lok zeichnen
                g.TranslateTransform(p.X, p.Y);
                Point[] pFront = {new Point(-16,-1),new Point(0,-1),new Point(0,13),new Point(-16,13)};
                // Point types 0, then 1, 1, 1 make one open figure of three lines: FillPath closes
                // it for filling, but DrawPath leaves the left edge undrawn where the rear block
                // joins.
                GraphicsPath gpFront = new GraphicsPath(pFront,new Byte[] {0,1,1,1});
                // With laenge = 22 the connector block is 6 px wide and touches the body at x = -16.
                Point[] pConnector = {new Point(-laenge+6,-1),new Point(-laenge,-1),new Point(-laenge,14),new Point(-laenge+6,14)};
                GraphicsPath gpConnector = new GraphicsPath(pConnector,new Byte[] {0,1,1,1});
                g.FillPath(cBrush,gpFront);
                g.FillPath(sBrushConnector,gpConnector);
                g.DrawPath(penFront,gpFront);
                g.DrawPath(penConnector,gpConnector);
                // Draws the rear block's right edge, which its own open path leaves out.
                g.DrawLine(penConnector,new Point(-laenge+6,-1),new Point(-laenge+6,13));
                g.FillEllipse(sBrushSchornstein,-8,4,4,4);
                g.ResetTransform();
                penConnector.Dispose();
                penFront.Dispose();
                gpFront.Dispose();
                gpConnector.Dispose();
            }
            sBrushConnector.Dispose();
            sBrushSchornstein.Dispose();
            cBrush.Dispose();
        }
        /// <summary>
        /// Builds one Uebersicht row from sum and the controls: total trips, trips per station,
        /// total switch changes, turns per trip, the difficulty text, time since the previous level
        /// and the current clock text. belegeStatistikGrid, belegeWeichenGrid and
        /// setzeSchwierigkeitsgrad have to run first, and with zero trips the float division in
        /// column 5 gives NaN rather than an exception.
        /// </summary>
        public string[] generateUebersicht()
        {
            string[] data = new string[9];
            data[0] = (sum[0]+sum[3]+sum[6]).ToString();
            data[1] = (sum[0]).ToString();
            data[2] = (sum[3]).ToString();
            data[3] = (sum[6]).ToString();
            data[4] = dgvWeichen[12, 0].Value.ToString();
            data[5] = ((float)(sum[2]+sum[5]+sum[8])/(sum[0]+sum[3]+sum[6])).ToString("0.0");
            data[6] = lblGrad.Text;
            data[7] = berechneDauer("absolut");
            data[8] = lblZeit.Text;
            return data;
        }
        /// <summary>
        /// Mittel is total trips divided by 10 in integer arithmetic, so columns 0 to 4 are scaled
        /// so that the total becomes about 10: 40 trips give Mittel 4, and column 0 shows 10 with
        /// one decimal. Under 10 trips Mittel is 0, and the float divisions give infinity or NaN;
        /// column 7 is the mean time per level from berechneDauer.
        /// </summary>
        public string[] generateAverage()
        {
            string[] data = new string[9];
            float Mittel = ((sum[0]+sum[3]+sum[6])/10);
            data[0] = ((sum[0] + sum[3] + sum[6]) / Mittel).ToString("0.0");
            data[1] = (sum[0] / Mittel).ToString("0.0");
            data[2] = (sum[3] / Mittel).ToString("0.0");
            data[3] = (sum[6] / Mittel).ToString("0.0");
            data[4] = (Convert.ToDouble(dgvWeichen[12, 0].Value) / Mittel).ToString("0.0");
            data[5] = ((float)(sum[2] + sum[5] + sum[8]) / (sum[0] + sum[3] + sum[6])).ToString("0.0");
            data[6] = lblGrad.Text;
            data[7] = berechneDauer("avg");
            data[8] = "---";
            return data;
        }
        /// <summary>
        /// Parses the previous level's stored text and the current lblZeit, both in the form [h'h
        /// '] m'' ss', down to seconds and formats their difference the same way. Level 0 returns
        /// the clock text; "avg" or a missing previous value compares against zero, and "avg" also
        /// divides by Level + 1.
        /// </summary>
        public string berechneDauer(string typ)
        {
            string result;
            if (Level == 0)
            {
                result = lblZeit.Text;
            }
            else
            {
                // Column 8 of row Level - 1 is the clock text stored for the previous level.
                string before = Uebersicht[8, Level - 1];
                if ((typ == "avg")||(before == "")) before = "00'' 00'";
                // vorherigen Zeitmesswert wandeln
                int hB = 0;
                // Example "1h 05'' 30'": hours are 1, the minute digits end before "''" at index
                // 5, giving "05", and the first apostrophe is at 5, so seconds start 3 later at
                // "30".
                if (before.Contains("h")) hB = Convert.ToInt32(before.Substring(0, before.IndexOf("h")));
                int mB, sB;
                try
                {
                    // Two minute digits are tried first; for "7'' 05'" the start index would be
                    // -1, Substring throws, and the single digit is read instead.
                    mB = Convert.ToInt32(before.Substring(before.IndexOf("''") - 2, 2));
                }
                catch
                {
                    mB = Convert.ToInt32(before.Substring(before.IndexOf("''") - 1, 1));
                }
                sB = Convert.ToInt32(before.Substring(before.IndexOf("'") + 3, 2));
                // aktuellen Zeitmesswert wandeln
                int hA = 0;
                // The current clock text is parsed the same way; IndexOf("'") finds the first
                // apostrophe of "''".
                if (lblZeit.Text.Contains("h")) hA = Convert.ToInt32(lblZeit.Text.Substring(0, lblZeit.Text.IndexOf("h")));
                int mA, sA;
                try
                {
                    mA = Convert.ToInt32(lblZeit.Text.Substring(lblZeit.Text.IndexOf("'") - 2, 2));
                }
                catch
                {
                    mA = Convert.ToInt32(lblZeit.Text.Substring(lblZeit.Text.IndexOf("'") - 1, 1));
                }
                sA = Convert.ToInt32(lblZeit.Text.Substring(lblZeit.Text.IndexOf("'") + 3, 2));
                // Zeitunterschied in s
                int delta = 3600 * (hA - hB) + 60 * (mA - mB) + sA - sB;
                // Integer division: 605 s at Level 2 gives 201 s.
                if (typ == "avg") delta = delta / (Level + 1);
                int delta2 = 0;
                // Ausgabe
                if (delta < 3600)
                {
                    // Under an hour: minutes unpadded, seconds two digits, e.g. 605 s gives 10''
                    // 05'.
                    int deltaM = delta / 60;
                    result = deltaM.ToString("0") + "'' " + (delta % 60).ToString("00") + "'";
                }
                else // delta >= 1h
                {
                    // An hour or more: 3725 s gives 1h, then 125 s for 02'' and 3725 % 60 = 5 for
                    // 05'.
                    delta2 = delta % 3600;
                    result = (delta / 3600).ToString() + "h " + (delta2 / 60).ToString("00") + "'' " + (delta % 60).ToString("00") + "'";
                }
            }
            return result;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// rdbDetail starts checked, so the constructor builds the detail grid. rdbDetail and
        /// rdbSummary sit in pnlBox, which makes them a choice separate from the five type buttons
        /// on the form. Royal, Gipfel and Protestler carry blank text, and zeichneSonderzuege draws
        /// their icons beside them, while Column3 and Column6 of dgvSumme get the same 2 px
        /// dividers as the detail station groups.
        /// </summary>
        private void InitializeComponent()
        {
            AnzahlLok0 = new DataGridViewTextBoxColumn();
            StreckeLok0 = new DataGridViewTextBoxColumn();
            Uturn0 = new DataGridViewTextBoxColumn();
            AnzahlLok1 = new DataGridViewTextBoxColumn();
            StreckeLok1 = new DataGridViewTextBoxColumn();
            Uturn1 = new DataGridViewTextBoxColumn();
            AnzahlLok2 = new DataGridViewTextBoxColumn();
            StreckeLok2 = new DataGridViewTextBoxColumn();
            Uturn2 = new DataGridViewTextBoxColumn();
            btnEnde = new Button();
            lblSchwierigkeit = new Label();
            lblGrad = new Label();
            dgvWeichen = new DataGridView();
            lblWeiche = new Label();
            lblMittelwert = new Label();
            lblDiagramm = new Label();
            btnLinks = new Button();
            btnRechts = new Button();
            dgvSumme = new DataGridView();
            Column1 = new DataGridViewTextBoxColumn();
            Column2 = new DataGridViewTextBoxColumn();
            Column3 = new DataGridViewTextBoxColumn();
            Column4 = new DataGridViewTextBoxColumn();
            Column5 = new DataGridViewTextBoxColumn();
            Column6 = new DataGridViewTextBoxColumn();
            Column7 = new DataGridViewTextBoxColumn();
            Column8 = new DataGridViewTextBoxColumn();
            Column9 = new DataGridViewTextBoxColumn();
            rdbStandard = new RadioButton();
            rdbRoyal = new RadioButton();
            rdbGipfel = new RadioButton();
            rdbProtestler = new RadioButton();
            rdbSpezial = new RadioButton();
            lblDauer = new Label();
            lblZeit = new Label();
            pnlBox = new Panel();
            rdbDetail = new RadioButton();
            rdbSummary = new RadioButton();
            ((System.ComponentModel.ISupportInitialize)(dgvWeichen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(dgvSumme)).BeginInit();
            pnlBox.SuspendLayout();
            SuspendLayout();
            // btnEnde
            btnEnde.BackColor = Color.SpringGreen;
            btnEnde.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnEnde.Location = new Point(305, 519);
            btnEnde.Name = "btnEnde";
            btnEnde.Size = new Size(160, 40);
            btnEnde.TabIndex = 1;
            btnEnde.Text = "Schliessen";
            btnEnde.UseVisualStyleBackColor = false;
            btnEnde.Click += new EventHandler(btnEnde_Click);
            // lblSchwierigkeit
            lblSchwierigkeit.AutoSize = true;
            lblSchwierigkeit.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblSchwierigkeit.Location = new Point(40, 530);
            lblSchwierigkeit.Name = "lblSchwierigkeit";
            lblSchwierigkeit.Size = new Size(198, 18);
            lblSchwierigkeit.TabIndex = 2;
            lblSchwierigkeit.Text = "Schwierigkeitsgrad (1...10):";
            // lblGrad
            lblGrad.AutoSize = true;
            lblGrad.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblGrad.Location = new Point(235, 530);
            lblGrad.Name = "lblGrad";
            lblGrad.Size = new Size(36, 18);
            lblGrad.TabIndex = 3;
            lblGrad.Text = "3,88";
            // dgvWeichen
            dgvWeichen.AllowUserToAddRows = false;
            dgvWeichen.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvWeichen.Location = new Point(40, 450);
            dgvWeichen.Name = "dgvWeichen";
            dgvWeichen.ReadOnly = true;
            dgvWeichen.RowHeadersVisible = false;
            dgvWeichen.RowHeadersWidth = 5;
            dgvWeichen.Size = new Size(256, 32);
            dgvWeichen.TabIndex = 4;
            // lblWeiche
            lblWeiche.AutoSize = true;
            lblWeiche.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblWeiche.Location = new Point(37, 425);
            lblWeiche.Name = "lblWeiche";
            lblWeiche.Size = new Size(244, 18);
            lblWeiche.TabIndex = 5;
            lblWeiche.Text = "Anzahl der Weichenumstellungen";
            // lblMittelwert
            lblMittelwert.AutoSize = true;
            lblMittelwert.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblMittelwert.Location = new Point(43, 216);
            lblMittelwert.Name = "lblMittelwert";
            lblMittelwert.Size = new Size(89, 18);
            lblMittelwert.TabIndex = 6;
            lblMittelwert.Text = "* Mittelwert";
            // lblDiagramm
            lblDiagramm.AutoSize = true;
            lblDiagramm.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblDiagramm.Location = new Point(77, 252);
            lblDiagramm.Name = "lblDiagramm";
            lblDiagramm.Size = new Size(55, 18);
            lblDiagramm.TabIndex = 7;
            lblDiagramm.Text = "Anzahl";
            // btnLinks
            btnLinks.BackColor = Color.DeepSkyBlue;
            btnLinks.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnLinks.Location = new Point(596, 284);
            btnLinks.Name = "btnLinks";
            btnLinks.Size = new Size(40, 40);
            btnLinks.TabIndex = 8;
            btnLinks.Text = "<<";
            btnLinks.UseVisualStyleBackColor = false;
            btnLinks.Click += new EventHandler(btnLinks_Click);
            // btnRechts
            btnRechts.BackColor = Color.DeepSkyBlue;
            btnRechts.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnRechts.Location = new Point(596, 330);
            btnRechts.Name = "btnRechts";
            btnRechts.Size = new Size(40, 40);
            btnRechts.TabIndex = 8;
            btnRechts.Text = ">>";
            btnRechts.UseVisualStyleBackColor = false;
            btnRechts.Click += new EventHandler(btnRechts_Click);
            // dgvSumme
            dgvSumme.AllowUserToAddRows = false;
            dgvSumme.AllowUserToDeleteRows = false;
            dgvSumme.AllowUserToResizeColumns = false;
            dgvSumme.AllowUserToResizeRows = false;
            dgvSumme.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSumme.Columns.AddRange(new DataGridViewColumn[] {
                Column1, Column2, Column3, Column4, Column5, Column6, Column7, Column8, Column9});
            dgvSumme.Location = new Point(40, 187);
            dgvSumme.Name = "dgvSumme";
            dgvSumme.Size = new Size(605, 62);
            dgvSumme.TabIndex = 12;
            // Column1
            Column1.HeaderText = "Column1";
            Column1.Name = "Column1";
            Column1.ReadOnly = true;
            Column1.Resizable = DataGridViewTriState.False;
            // Column2
            Column2.HeaderText = "Column2";
            Column2.Name = "Column2";
            Column2.ReadOnly = true;
            Column2.Resizable = DataGridViewTriState.False;
            // Column3
            Column3.DividerWidth = 2;
            Column3.HeaderText = "Column3";
            Column3.Name = "Column3";
            Column3.ReadOnly = true;
            Column3.Resizable = DataGridViewTriState.False;
            // Column4
            Column4.HeaderText = "Column4";
            Column4.Name = "Column4";
            Column4.ReadOnly = true;
            Column4.Resizable = DataGridViewTriState.False;
            // Column5
            Column5.HeaderText = "Column5";
            Column5.Name = "Column5";
            Column5.ReadOnly = true;
            Column5.Resizable = DataGridViewTriState.False;
            // Column6
            Column6.DividerWidth = 2;
            Column6.HeaderText = "Column6";
            Column6.Name = "Column6";
            Column6.ReadOnly = true;
            Column6.Resizable = DataGridViewTriState.False;
            // Column7
            Column7.HeaderText = "Column7";
            Column7.Name = "Column7";
            Column7.ReadOnly = true;
            Column7.Resizable = DataGridViewTriState.False;
            // Column8
            Column8.HeaderText = "Column8";
            Column8.Name = "Column8";
            Column8.ReadOnly = true;
            Column8.Resizable = DataGridViewTriState.False;
            // Column9
            Column9.HeaderText = "Column9";
            Column9.Name = "Column9";
            Column9.ReadOnly = true;
            Column9.Resizable = DataGridViewTriState.False;
            // rdbStandard
            rdbStandard.AutoSize = true;
            rdbStandard.Checked = true;
            rdbStandard.Location = new Point(40, 216);
            rdbStandard.Name = "rdbStandard";
            rdbStandard.Size = new Size(85, 21);
            rdbStandard.TabIndex = 13;
            rdbStandard.TabStop = true;
            rdbStandard.Text = "Standard";
            rdbStandard.UseVisualStyleBackColor = true;
            rdbStandard.Click += new EventHandler(rdbTyp_Click);
            // rdbRoyal
            rdbRoyal.Location = new Point(145, 216);
            rdbRoyal.Name = "rdbRoyal";
            rdbRoyal.Size = new Size(15, 21);
            rdbRoyal.TabIndex = 14;
            rdbRoyal.TabStop = true;
            rdbRoyal.Text = " ";
            rdbRoyal.UseVisualStyleBackColor = true;
            rdbRoyal.Click += new EventHandler(rdbTyp_Click);
            // rdbGipfel
            rdbGipfel.Location = new Point(210, 216);
            rdbGipfel.Name = "rdbGipfel";
            rdbGipfel.Size = new Size(15, 21);
            rdbGipfel.TabIndex = 15;
            rdbGipfel.TabStop = true;
            rdbGipfel.Text = " ";
            rdbGipfel.UseVisualStyleBackColor = true;
            rdbGipfel.Click += new EventHandler(rdbTyp_Click);
            // rdbProtestler
            rdbProtestler.Location = new Point(275, 216);
            rdbProtestler.Name = "rdbProtestler";
            rdbProtestler.Size = new Size(15, 21);
            rdbProtestler.TabIndex = 16;
            rdbProtestler.TabStop = true;
            rdbProtestler.Text = " ";
            rdbProtestler.UseVisualStyleBackColor = true;
            rdbProtestler.Click += new EventHandler(rdbTyp_Click);
            // rdbSpezial
            rdbSpezial.AutoSize = true;
            rdbSpezial.Location = new Point(345, 216);
            rdbSpezial.Name = "rdbSpezial";
            rdbSpezial.Size = new Size(131, 21);
            rdbSpezial.TabIndex = 17;
            rdbSpezial.TabStop = true;
            rdbSpezial.Text = "alle Sonderzüge";
            rdbSpezial.UseVisualStyleBackColor = true;
            rdbSpezial.Click += new EventHandler(rdbTyp_Click);
            // lblDauer
            lblDauer.AutoSize = true;
            lblDauer.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblDauer.Location = new Point(495, 530);
            lblDauer.Name = "lblDauer";
            lblDauer.Size = new Size(89, 18);
            lblDauer.TabIndex = 18;
            lblDauer.Text = "Spieldauer:";
            // lblZeit
            lblZeit.AutoSize = true;
            lblZeit.Font = new Font("Arial", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblZeit.Location = new Point(610, 530);
            lblZeit.Name = "lblZeit";
            lblZeit.Size = new Size(24, 18);
            lblZeit.TabIndex = 19;
            lblZeit.Text = "12";
            // pnlBox
            pnlBox.Controls.Add(rdbSummary);
            pnlBox.Controls.Add(rdbDetail);
            pnlBox.Location = new Point(16, 1);
            pnlBox.Name = "pnlBox";
            pnlBox.Size = new Size(144, 42);
            pnlBox.TabIndex = 20;
            // rdbDetail
            rdbDetail.AutoSize = true;
            rdbDetail.Checked = true;
            rdbDetail.Location = new Point(10, 5);
            rdbDetail.Name = "rdbDetail";
            rdbDetail.Size = new Size(63, 21);
            rdbDetail.TabIndex = 0;
            rdbDetail.TabStop = true;
            rdbDetail.Text = "Detail";
            rdbDetail.UseVisualStyleBackColor = true;
            rdbDetail.Click += new EventHandler(rdbArt_Click);
            // rdbSummary
            rdbSummary.AutoSize = true;
            rdbSummary.Location = new Point(10, 25);
            rdbSummary.Name = "rdbSummary";
            rdbSummary.Size = new Size(88, 21);
            rdbSummary.TabIndex = 1;
            rdbSummary.Text = "Übersicht";
            rdbSummary.UseVisualStyleBackColor = true;
            rdbSummary.Click += new EventHandler(rdbArt_Click);
            // frmStatistik
            AutoScaleDimensions = new SizeF(8F, 17F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            BackColor = Color.AntiqueWhite;
            ClientSize = new Size(692, 573);
            Controls.Add(pnlBox);
            Controls.Add(lblZeit);
            Controls.Add(lblDauer);
            Controls.Add(rdbSpezial);
            Controls.Add(rdbProtestler);
            Controls.Add(rdbGipfel);
            Controls.Add(rdbRoyal);
            Controls.Add(rdbStandard);
            Controls.Add(dgvSumme);
            Controls.Add(btnRechts);
            Controls.Add(btnLinks);
            Controls.Add(lblDiagramm);
            Controls.Add(lblMittelwert);
            Controls.Add(lblWeiche);
            Controls.Add(dgvWeichen);
            Controls.Add(lblGrad);
            Controls.Add(lblSchwierigkeit);
            Controls.Add(btnEnde);
            Font = new Font("Arial", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin = new Padding(4);
            MaximizeBox = false;
            Name = "frmStatistik";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Statistik";
            Paint += new PaintEventHandler(frmStatistik_Paint);
            ((System.ComponentModel.ISupportInitialize)(dgvWeichen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(dgvSumme)).EndInit();
            pnlBox.ResumeLayout(false);
            pnlBox.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}

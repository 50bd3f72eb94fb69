using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace Railway
{
    /// <summary>
    /// The main window: it creates the layout, the levers, the signals and Regie, drives Regie
    /// with a 50 ms clock, draws tracks and trains, and ends a game.
    /// </summary>
    class Weichensteller : Form
    {
        private readonly bool test;
        public Anlage Modell;
        public Signal[] Signale = new Signal[12];
        public Kontrolle[] Hebel = new Kontrolle[12];
        public Color[] LokFarbe = { Color.Red, Color.LimeGreen, Color.DodgerBlue };
        public Image[] Stationsbild = new Image[Konstanten.AnzahlStations];
        public Regie regie;
        public Timer uhr = new Timer();
        public Button btnStart = new Button();
        public Button btnPause = new Button();
        public Button btnEnde = new Button();
        public NumericUpDown nudZuege = new NumericUpDown();
        public Label lblScore = new Label();
        public Label lblHinweis = new Label();
        public Label lblKommentar = new Label();
        public RichTextBox rtbMeldung = new RichTextBox();
        public bool spielLaeuft;
        /// <summary>
        /// One row per finished level, in frmStatistik's order [column, level].
        /// </summary>
        public string[,] Uebersicht = new string[9, 5];
        private readonly Stopwatch spielzeit = new Stopwatch();
        private int takteSeitEinfahrt;
        private DateTime pauseEnde = DateTime.MinValue;
        private int letzterLevel;

        public Weichensteller(bool test)
        {
            this.test = test;
            int s = Sprache.indexSprache;
            Text = Sprache.tControl[s, 9];
            ClientSize = new Size(1070, 610);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(206, 222, 178);
            DoubleBuffered = true;

            Modell = new Anlage();
            Punkte.berechneLokEndpunktAufGerade();
            for (int i = 0; i < Konstanten.AnzahlStations; i++)
                Stationsbild[i] = (Image)Properties.Resources.ResourceManager.GetObject("D_" + Konstanten.StandardStations[i]);
            for (int i = 0; i < 12; i++)
            {
                int nr = i;
                Hebel[i] = new Kontrolle(i);
                Signale[i] = new Signal(i);
                // Das Signal steht neben seiner Weiche.
                Signale[i].Location = new Point(Modell.Weichen[i].Beginn.X + 6, Modell.Weichen[i].Beginn.Y - 46);
                Hebel[i].AbbiegenChanged += (sender, e) =>
                {
                    Signale[nr].Abbiegen = Hebel[nr].Abbiegen;
                    Modell.Weichen[nr].abbiegen = Hebel[nr].Abbiegen;
                };
                Controls.Add(Hebel[i]);
                Controls.Add(Signale[i]);
            }
            regie = new Regie(Modell, Signale, Hebel, LokFarbe);

            btnStart.Text = Sprache.tControl[s, 3];
            btnPause.Text = Sprache.tControl[s, 4];
            btnEnde.Text = Sprache.tControl[s, 6];
            btnStart.SetBounds(920, 20, 135, 36);
            btnPause.SetBounds(920, 66, 135, 36);
            btnEnde.SetBounds(920, 112, 135, 36);
            btnPause.Enabled = btnEnde.Enabled = false;
            foreach (Button b in new[] { btnStart, btnPause, btnEnde })
            {
                b.BackColor = Color.SpringGreen;
                b.Font = new Font("Arial", 11F, FontStyle.Bold);
            }
            btnStart.Click += (sender, e) => starteSpiel();
            btnPause.Click += (sender, e) => pausiere();
            btnEnde.Click += (sender, e) => beendeSpiel(Sprache.tEnde[Sprache.indexSprache], "");
            // Im Testmodus bestimmt der Spieler die Höchstzahl der Züge.
            nudZuege.SetBounds(920, 158, 60, 24);
            nudZuege.Maximum = 20;
            nudZuege.Value = 1;
            nudZuege.Visible = test;
            nudZuege.ValueChanged += (sender, e) => regie.maxAnzahlZuege = (int)nudZuege.Value;
            lblScore.SetBounds(920, 195, 140, 30);
            lblScore.Font = new Font("Arial", 14F, FontStyle.Bold);
            lblHinweis.SetBounds(920, 235, 140, 120);
            lblHinweis.Font = new Font("Arial", 10F);
            lblHinweis.Text = Sprache.tStart[s];
            lblKommentar.SetBounds(920, 365, 140, 120);
            lblKommentar.Font = new Font("Arial", 10F, FontStyle.Italic);
            rtbMeldung.SetBounds(250, 150, 500, 230);
            rtbMeldung.ReadOnly = true;
            rtbMeldung.Font = new Font("Arial", 12F);
            rtbMeldung.BackColor = Color.AntiqueWhite;
            rtbMeldung.Visible = false;
            Controls.AddRange(new Control[] { btnStart, btnPause, btnEnde, nudZuege, lblScore, lblHinweis, lblKommentar, rtbMeldung });
            zeigeStand();

            BackgroundImage = zeichneAnlage();
            BackgroundImageLayout = ImageLayout.None;
            uhr.Interval = 50;
            uhr.Tick += (sender, e) => naechsterTakt();
            MouseClick += (sender, e) => dreheLokBei(e.Location);
            FormClosing += (sender, e) => uhr.Stop();
        }

        public void starteSpiel()
        {
            regie.initialisieren();
            regie.zuege = 0;
            foreach (Kontrolle k in Hebel) k.Umstellungen = 0;
            if (test) regie.maxAnzahlZuege = (int)nudZuege.Value;
            for (int j = 0; j < 5; j++)
                for (int i = 0; i < 9; i++) Uebersicht[i, j] = "";
            letzterLevel = 0;
            takteSeitEinfahrt = 0;
            pauseEnde = DateTime.MinValue;
            rtbMeldung.Visible = false;
            lblHinweis.Text = "";
            btnPause.Text = Sprache.tControl[Sprache.indexSprache, 4];
            btnPause.Enabled = btnEnde.Enabled = true;
            spielLaeuft = true;
            spielzeit.Restart();
            regie.prepareLokStart(test);
            uhr.Start();
            zeigeStand();
        }

        public void pausiere()
        {
            if (uhr.Enabled)
            {
                uhr.Stop();
                spielzeit.Stop();
                btnPause.Text = Sprache.tControl[Sprache.indexSprache, 5];
                lblHinweis.Text = Sprache.tWeiter[Sprache.indexSprache];
            }
            else
            {
                btnPause.Text = Sprache.tControl[Sprache.indexSprache, 4];
                lblHinweis.Text = "";
                spielzeit.Start();
                uhr.Start();
            }
        }

        /// <summary>
        /// One clock tick: move the trains, then look for the end of the game, a special-train
        /// scenario, a short pause and the next train.
        /// </summary>
        public void naechsterTakt()
        {
            regie.nextMove(test);
            if (regie.Level > letzterLevel) merkeLevel();
            if (!pruefeSpielende())
            {
                if (regie.bRoyalSignal) starteSzenario();
                if (regie.Pause5Sec)
                {
                    // Die kurze Pause hält die Einfahrten für 10 Sekunden an.
                    if (pauseEnde == DateTime.MinValue)
                    {
                        pauseEnde = DateTime.Now.AddSeconds(10);
                        lblHinweis.Text = Sprache.tKurzePause[Sprache.indexSprache];
                    }
                    else if (DateTime.Now >= pauseEnde)
                    {
                        regie.Pause5Sec = false;
                        pauseEnde = DateTime.MinValue;
                        lblHinweis.Text = "";
                    }
                }
                else if (++takteSeitEinfahrt >= Konstanten.VerzoegerungBeiEinfahrt * 1000 / uhr.Interval)
                {
                    takteSeitEinfahrt = 0;
                    regie.prepareLokStart(test);
                }
            }
            zeigeStand();
            Invalidate();
        }

        private void zeigeStand()
        {
            lblScore.Text = Sprache.tControl[Sprache.indexSprache, 0] + ": " + regie.zuege;
            lblKommentar.Text = regie.Kommentar;
        }

        /// <summary>
        /// Ends the game when Regie reports a reason, or when the demo has reached its limit.
        /// </summary>
        public bool pruefeSpielende()
        {
            int s = Sprache.indexSprache;
            if (regie.Abbruch == Spielabbruch.keinAbbruch)
            {
                // Die Demoversion endet nach Konstanten.LoksInDemo Zügen.
                if (!Properties.Settings.Default.Demo || regie.zuege < Konstanten.LoksInDemo) return false;
                beendeSpiel(Sprache.tDemoEnde[s], "");
                return true;
            }
            regie.speakGameOver(regie.Abbruch);
            switch (regie.Abbruch)
            {
                case Spielabbruch.Kollision: beendeSpiel(Sprache.tSpielendeKollision[s], ""); break;
                case Spielabbruch.RoyalRueckwaerts: beendeSpiel(Sprache.tSpielendeRTdrehen[s], Sprache.tRTRichtungswechsel[s]); break;
                case Spielabbruch.RoyalStoppt: beendeSpiel(Sprache.tSpielendeRTstoppt[s], Sprache.tRTstoppt[s]); break;
                case Spielabbruch.WrongTown: beendeSpiel(Sprache.tEnde[s], Sprache.tRTwrongTown[s]); break;
                case Spielabbruch.ProtestlerUnterwegs: beendeSpiel(Sprache.tEnde[s], Sprache.tRTProtestler[s]); break;
                case Spielabbruch.RoyalKommtNichtAn: beendeSpiel(Sprache.tEnde[s], Sprache.tRTkommtNichtAn[s]); break;
                case Spielabbruch.Ende: beendeSpiel(Sprache.tSpielende[s], ""); break;
            }
            return true;
        }

        /// <summary>
        /// Stops the clock and shows why the game ended: a plain headline and, for the special
        /// trains, an RTF text. Then the statistics window opens.
        /// </summary>
        public void beendeSpiel(string text, string rtfText)
        {
            uhr.Stop();
            spielzeit.Stop();
            spielLaeuft = false;
            btnPause.Enabled = btnEnde.Enabled = false;
            lblHinweis.Text = Sprache.tStart[Sprache.indexSprache];
            string klartext = text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}").Replace("\r\n", "\\line ");
            rtbMeldung.Rtf = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs24\b " + rtfZeichen(klartext) + @"\b0\line "
                             + rtfZeichen(rtfText) + "}";
            rtbMeldung.Visible = true;
            rtbMeldung.BringToFront();
            // Die Statistik öffnet sich, sobald der laufende Takt beendet ist.
            BeginInvoke((Action)zeigeStatistik);
        }

        /// <summary>
        /// Writes every character outside ASCII as an RTF Unicode escape.
        /// </summary>
        private static string rtfZeichen(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c > 127) sb.Append("\\u" + (int)c + "?");
                else sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Regie raised the royal signal: the next scenario is explained while the clock stands
        /// still, then the royal train starts.
        /// </summary>
        public void starteSzenario()
        {
            regie.bRoyalSignal = false;
            regie.szenario = Math.Min(regie.zuege / Konstanten.LoksVorRoyal, 5);
            uhr.Stop();
            spielzeit.Stop();
            regie.rtSzenario = new RoyalTrainSzenario(regie.szenario);
            regie.prepareRoyalTrainStart(test);
            spielzeit.Start();
            uhr.Start();
        }

        /// <summary>
        /// A click on a train reverses it; a train just past its start point turns once it is clear
        /// of the point, and one still on its entrance track does not turn. Turning the royal train
        /// ends the game.
        /// </summary>
        public void dreheLokBei(Point p)
        {
            if (!spielLaeuft || !uhr.Enabled) return;
            foreach (Lok lok in regie.Loks)
            {
                if (!lok.enthaelt(p)) continue;
                if (lok.GetType() == typeof(RoyalLok))
                {
                    regie.Abbruch = Spielabbruch.RoyalRueckwaerts;
                    pruefeSpielende();
                }
                else if (lok.anzahlGleise == 1)
                    lok.sollDrehen = true;
                else if (lok.anzahlGleise > 1)
                    lok.dreheLok(Modell.gleis[lok.letzterAbschnitt], test);
                break;
            }
        }

        public string Spieldauer()
        {
            TimeSpan t = spielzeit.Elapsed;
            if (t.TotalHours >= 1)
                return (int)t.TotalHours + "h " + t.Minutes.ToString("00") + "'' " + t.Seconds.ToString("00") + "'";
            return t.Minutes + "'' " + t.Seconds.ToString("00") + "'";
        }

        /// <summary>
        /// The statistics window for a level, filled as the window shows it.
        /// </summary>
        public frmStatistik erzeugeStatistik(int level)
        {
            frmStatistik stat = new frmStatistik(LokFarbe, Stationsbild, regie.AnzahlAktiveLoks.Count, regie.AnzahlAktiveLoks, regie.AnzahlLokFahrten, level);
            stat.Belegung = regie.Belegung;
            stat.Fahrtstrecke = regie.Fahrtstrecke;
            stat.Uturn = regie.Uturn;
            for (int i = 0; i < 12; i++) stat.Weichenumstellung[i] = Hebel[i].Umstellungen;
            stat.lblZeit.Text = Spieldauer();
            stat.Uebersicht = Uebersicht;
            stat.belegeStatistikGrid(stat.Zugtyp);
            stat.belegeSummenGrid();
            stat.belegeWeichenGrid();
            stat.setzeSchwierigkeitsgrad();
            stat.average = stat.generateAverage();
            return stat;
        }

        public void zeigeStatistik()
        {
            using (frmStatistik stat = erzeugeStatistik(regie.Level))
                stat.ShowDialog(this);
        }

        /// <summary>
        /// Regie's level rose: each finished level keeps its row of the summary.
        /// </summary>
        private void merkeLevel()
        {
            for (int level = letzterLevel; level < regie.Level && level < 5; level++)
            {
                using (frmStatistik stat = erzeugeStatistik(level))
                {
                    string[] zeile = stat.generateUebersicht();
                    for (int i = 0; i < 9; i++) Uebersicht[i, level] = zeile[i];
                }
            }
            letzterLevel = regie.Level;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Lok lok in regie.Loks) lok.zeichneLok(e.Graphics);
        }

        /// <summary>
        /// Tracks, station pictures and entrance names do not change: they are drawn once into
        /// the background.
        /// </summary>
        private Bitmap zeichneAnlage()
        {
            Bitmap bild = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (Graphics g = Graphics.FromImage(bild))
            using (Pen bohle = new Pen(Color.SaddleBrown, Konstanten.Bohlenbreite))
            using (Pen schiene = new Pen(Color.DimGray, Konstanten.Schienenbreite))
            using (Font schrift = new Font("Arial", 10F, FontStyle.Bold))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(BackColor);
                int spur = Konstanten.Kurvenradius - Konstanten.Kurvenradius_innen;
                int bohle2 = Konstanten.Bohlenlaenge / 2;
                foreach (Streckenabschnitt a in Modell.gleis.Values)
                {
                    if (a.Strecke == GleisRichtung.Kurve)
                    {
                        Point m = a.Mittelpunkt;
                        int bogenStart = a.Typ == Bogen.UntenRechts ? 0 : a.Typ == Bogen.UntenLinks ? 90 : a.Typ == Bogen.ObenLinks ? 180 : 270;
                        for (int w = 5; w < 90; w += 10)
                        {
                            double rad = (bogenStart + w) * Math.PI / 180;
                            g.DrawLine(bohle, m.X + (float)((Konstanten.Kurvenradius - bohle2) * Math.Cos(rad)), m.Y + (float)((Konstanten.Kurvenradius - bohle2) * Math.Sin(rad)),
                                              m.X + (float)((Konstanten.Kurvenradius + bohle2) * Math.Cos(rad)), m.Y + (float)((Konstanten.Kurvenradius + bohle2) * Math.Sin(rad)));
                        }
                        foreach (int r in new[] { Konstanten.Kurvenradius_innen, Konstanten.Kurvenradius + spur })
                            g.DrawArc(schiene, m.X - r, m.Y - r, 2 * r, 2 * r, bogenStart, 90);
                    }
                    else
                    {
                        int dx = a.Strecke == GleisRichtung.Horizontal ? 1 : 0;
                        int dy = 1 - dx;
                        Point von = (dx == 1) ? a.Start : a.Ende;
                        for (int d = 2; d < a.gleislaenge; d += Konstanten.Bohlenabstand + Konstanten.Bohlenbreite)
                            g.DrawLine(bohle, von.X + d * dx - bohle2 * dy, von.Y + d * dy - bohle2 * dx,
                                              von.X + d * dx + bohle2 * dy, von.Y + d * dy + bohle2 * dx);
                        foreach (int o in new[] { -spur, spur })
                            g.DrawLine(schiene, a.Start.X + o * dy, a.Start.Y + o * dx, a.Ende.X + o * dy, a.Ende.Y + o * dx);
                    }
                }
                // Bahnhofsbilder im Rahmen ihrer Farbe neben den Bahnhofsgleisen
                Point[] bildOrt = { new Point(68, 388), new Point(578, 430), new Point(706, 172) };
                for (int i = 0; i < Konstanten.AnzahlStations; i++)
                {
                    using (SolidBrush rahmen = new SolidBrush(LokFarbe[i]))
                        g.FillRectangle(rahmen, bildOrt[i].X - 3, bildOrt[i].Y - 3, 50, 39);
                    g.DrawImage(Stationsbild[i], bildOrt[i].X, bildOrt[i].Y, 44, 33);
                }
                // Namen der Einfahrten an den Rändern
                Point[] nameOrt = { new Point(2, 384), new Point(900, 288), new Point(2, 507), new Point(302, 582), new Point(900, 507) };
                for (int k = 0; k < Konstanten.AnzahlEinfahrten; k++)
                {
                    string name = Konstanten.Einfahrt[Sprache.indexSprache, k];
                    float x = nameOrt[k].X - (nameOrt[k].X > 800 ? g.MeasureString(name, schrift).Width : 0);
                    g.DrawString(name, schrift, Brushes.Black, x, nameOrt[k].Y);
                }
            }
            return bild;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Railway.Tests
{
    public class StatistikTests
    {
        static T knopf<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

        [Fact]
        public void ZahlenDesSpielsErreichenDieStatistik()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                Lok lok = sp.starteSpielMitRoute();
                sp.takte(() => sp.regie.zuege == 1);
                int z = lok.Zielbahnhof;

                using (frmStatistik stat = ws.erzeugeStatistik(sp.regie.Level))
                {
                    stat.Show();
                    Assert.Equal(1, stat.dgvStatistik[3 * z, 3].Value);
                    Assert.Equal(lok.Fahrtzeit * lok.maxVelo, stat.dgvStatistik[3 * z + 1, 3].Value);
                    Assert.Equal("0.0", stat.dgvStatistik[3 * z + 2, 3].Value.ToString().Replace(",", "."));
                    Assert.Equal(Konstanten.Einfahrt[Sprache.indexSprache, 3].Substring(0, 1), stat.dgvStatistik.Rows[3].HeaderCell.Value);
                    for (int i = 0; i < 12; i++) Assert.Equal(ws.Hebel[i].Umstellungen, stat.dgvWeichen[i, 0].Value);
                    Assert.Equal(AnlageTests.RouteAb3[z].Length, stat.dgvWeichen[12, 0].Value);
                    // Gewicht des Weges von Einfahrt 3 zum Bahnhof z, kein anderer Zug unterwegs
                    float gewicht = new[] { 1, 4, 4 }[z];
                    Assert.Equal(gewicht.ToString("0.00"), stat.lblGrad.Text);
                    Assert.Matches(@"^\d+'' \d\d'$", stat.lblZeit.Text);
                    Assert.False(knopf<RadioButton>(stat, "rdbSummary").Visible);
                }
            }
        }

        [Fact]
        public void UebersichtZeigtDenZuwachsJeLevel()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.spiel();
                sp.regie.Loks.Clear();
                sp.regie.AnzahlLokFahrten[0, 0, 0] = 2;
                ws.Hebel[0].Umstellungen = 30;
                sp.regie.Level = 1;
                ws.naechsterTakt();
                Assert.Equal("2", ws.Uebersicht[0, 0]);
                Assert.Equal("30", ws.Uebersicht[4, 0]);
                Assert.Equal("", ws.Uebersicht[0, 1]);

                sp.regie.AnzahlLokFahrten[1, 0, 0] = 3;
                ws.Hebel[0].Umstellungen = 75;
                sp.regie.Level = 2;
                ws.naechsterTakt();
                Assert.Equal("5", ws.Uebersicht[0, 1]);

                using (frmStatistik stat = ws.erzeugeStatistik(2))
                {
                    stat.Show();
                    RadioButton uebersicht = knopf<RadioButton>(stat, "rdbSummary");
                    Assert.True(uebersicht.Visible);
                    uebersicht.PerformClick();
                    // Spalte 0 mit der Korrektur je Level, die anderen als Zuwachs zum Level davor
                    Assert.Equal("3", stat.dgvStatistik[0, 0].Value);
                    Assert.Equal("14", stat.dgvStatistik[0, 1].Value);
                    Assert.Equal("2", stat.dgvStatistik[1, 0].Value);
                    Assert.Equal("0", stat.dgvStatistik[1, 1].Value);
                    Assert.Equal("3", stat.dgvStatistik[2, 1].Value);
                    Assert.Equal("45", stat.dgvStatistik[4, 1].Value);
                    Assert.Equal("", stat.dgvStatistik[0, 2].Value);

                    // nach Sortieren stellt die Ecke oben links die Übersicht wieder her (Mono meldet
                    // keinen Klick auf Kopfzellen, daher ruft der Test den Handler des Grids auf)
                    stat.dgvStatistik.Sort(stat.dgvStatistik.Columns[0], ListSortDirection.Ascending);
                    typeof(frmStatistik).GetMethod("dgvStatistik_CellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(stat, new object[] { stat.dgvStatistik, new DataGridViewCellEventArgs(-1, -1) });
                    Assert.Equal("3", stat.dgvStatistik[0, 0].Value);
                    Assert.Equal("14", stat.dgvStatistik[0, 1].Value);
                }
            }
        }

        [Fact]
        public void ZugtypKnoepfeWechselnDasGrid()
        {
            using (var sp = new Spiel())
            {
                int[,,] fahrten = sp.regie.AnzahlLokFahrten;
                fahrten[1, 2, (int)frmStatistik.LokTyp.Standard] = 5;
                fahrten[1, 2, (int)frmStatistik.LokTyp.Royal] = 1;
                fahrten[1, 2, (int)frmStatistik.LokTyp.Gipfel] = 3;
                sp.regie.AnzahlAktiveLoks.AddRange(new[] { 0, 1 });

                using (frmStatistik stat = sp.ws.erzeugeStatistik(0))
                {
                    stat.Show();
                    Assert.Equal(5, stat.dgvStatistik[3, 2].Value);
                    Assert.True(knopf<RadioButton>(stat, "rdbGipfel").Visible);
                    Assert.False(knopf<RadioButton>(stat, "rdbProtestler").Visible);

                    knopf<RadioButton>(stat, "rdbGipfel").PerformClick();
                    Assert.Equal(3, stat.dgvStatistik[3, 2].Value);
                    knopf<RadioButton>(stat, "rdbSpezial").PerformClick();
                    Assert.Equal(4, stat.dgvStatistik[3, 2].Value);
                    knopf<RadioButton>(stat, "rdbRoyal").PerformClick();
                    Assert.Equal(1, stat.dgvStatistik[3, 2].Value);
                }
            }
        }

        [Theory]
        // Gewichte 5 und 1, Belegung 1.5 je Zug: (50 + 10) / 20 * 1.5 / 3
        [InlineData(new[] { 1, 2, 10, 0, 3, 10 }, 30, 20, 1.5f)]
        // 100 Fahrten bringen 0.5 dazu, ohne Belegung keine Skalierung
        [InlineData(new[] { 0, 0, 100 }, 0, 1, 3.5f)]
        // höchstens 12
        [InlineData(new[] { 1, 2, 100 }, 300, 10, 12f)]
        public void SchwierigkeitGewichtetFahrtenUndBelegung(int[] fahrt, int belegung, int aktive, float grad)
        {
            int[,,] fahrten = new int[3, 5, 5];
            int[,] belegt = new int[3, 5];
            for (int i = 0; i < fahrt.Length; i += 3) fahrten[fahrt[i], fahrt[i + 1], 0] = fahrt[i + 2];
            belegt[fahrt[0], fahrt[1]] = belegung;
            List<int> aktiv = Enumerable.Repeat(0, aktive).ToList();

            Assert.Equal(grad.ToString("0.00"), Schwierigkeit.bestimmeSchwierigkeitsgrad(new int[9], belegt, fahrten, aktiv));
        }
    }
}

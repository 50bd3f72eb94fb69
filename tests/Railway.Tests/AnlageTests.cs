using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Railway.Tests
{
    public class AnlageTests
    {
        // Hebel (abbiegen) für den Weg von Einfahrt 3 zu den Bahnhöfen 0, 1, 2
        internal static readonly int[][] RouteAb3 = { new[] { 10 }, new[] { 0, 2, 3, 7 }, new[] { 0, 2, 3, 4 } };

        [Fact]
        public void ZugVonDerEinfahrtErreichtSeinenBahnhof()
        {
            using (var sp = new Spiel())
            {
                Lok lok = sp.starte();
                Assert.Equal(3, lok.Start);
                sp.hebel(RouteAb3[lok.Zielbahnhof]);

                Assert.True(sp.fahre(() => sp.regie.zuege == 1, lok));
                Assert.Empty(sp.regie.Loks);
                Assert.Equal(1, sp.regie.AnzahlLokFahrten[lok.Zielbahnhof, 3, 0]);
                Assert.Equal(Lok.Bahnhof[lok.Zielbahnhof], sp.Weg.Last());
            }
        }

        [Theory]
        // W15 und W12 (automatisch) stumpf, W10 gerade, W14 (automatisch) spitz, W0, W2, W3, W4 spitz im Bogen, W7 spitz gerade
        [InlineData(3, 2, new[] { 0, 2, 3, 4 }, new[] { 38, 37, 3404, 3405, 30, 501, 502, 0, 101, 2, 1101, 6, 7, 8, 13, 1401, 1402, 15, 16, 17 })]
        // W3 gerade: derselbe Weg geht über Gleis 12
        [InlineData(3, 2, new[] { 0, 2, 4 }, new[] { 38, 37, 3404, 3405, 30, 501, 502, 0, 101, 2, 1101, 6, 7, 8, 12 })]
        // W16 (automatisch) und W11 stumpf von der Geraden, W10 spitz in den Bogen
        [InlineData(4, 0, new[] { 10 }, new[] { 3401, 3402, 3403, 3404, 31, 23 })]
        // W11, W8 und W6 spitz in den Bogen
        [InlineData(2, 0, new[] { 6, 8, 11 }, new[] { 3406, 3405, 3404, 3403, 32, 26, 19, 20, 21, 24, 25, 23 })]
        public void WeichenFuehrenDenZugWieDieHebelStehen(int einfahrt, int bahnhof, int[] abbiegen, int[] weg)
        {
            using (var sp = new Spiel())
            {
                Lok lok = sp.setze(new Lok(einfahrt, 5 + bahnhof, Color.Red));
                sp.hebel(abbiegen);
                sp.fahre(() => sp.regie.zuege == 1 || sp.Weg.Count >= weg.Length, lok);
                Assert.Equal(weg, sp.Weg.Take(weg.Length));
            }
        }

        [Theory]
        // W11 abbiegen, der Zug kommt auf der Geraden
        [InlineData(4, 0, new[] { 10, 11 }, 3402, 11)]
        // W10 gerade, der Zug kommt im Bogen
        [InlineData(2, 1, new[] { 0, 1, 2, 6, 7, 8, 11 }, 31, 10)]
        public void ZugHaeltVorFalschGestellterWeicheBisDerHebelUmgelegtIst(int einfahrt, int bahnhof, int[] abbiegen, int gleis, int weiche)
        {
            using (var sp = new Spiel())
            {
                Lok lok = sp.setze(new Lok(einfahrt, 5 + bahnhof, Color.Red));
                sp.hebel(abbiegen);
                Assert.True(sp.fahre(() => lok.aktuelleVelo == 0, lok));
                Assert.Equal(gleis, lok.abschnitt);
                Assert.Equal(weiche + 1, lok.nextWeiche.nummer);
                sp.fahre(() => false, lok, 20);
                Assert.Equal(0, lok.aktuelleVelo);
                Assert.Equal(Color.Aquamarine, sp.ws.Hebel[weiche].BackColor);

                Assert.True(sp.ws.Hebel[weiche].Enabled);
                sp.ws.Hebel[weiche].KontrolleOnClick(null, EventArgs.Empty);
                sp.fahre(() => false, lok, 3);
                Assert.Equal(lok.maxVelo, lok.aktuelleVelo);
                Assert.True(sp.fahre(() => lok.abschnitt != gleis, lok));
            }
        }

        [Theory]
        [InlineData(3404, false)]
        [InlineData(31, true)]
        public void UmkehrBleibtAufDenGleisen(int gleis, bool inKurve)
        {
            using (var sp = new Spiel())
            {
                Lok lok = sp.setze(new Lok(4, 5, Color.Red));
                sp.hebel(10);
                Assert.True(sp.fahre(() => lok.abschnitt == gleis && lok.anzahlGleise > 1 && (lok.Winkel % 90 != 0) == inKurve
                                           && Punkte.pAbstand(lok.Ende, lok.Abschnitt.Start) > 10, lok));
                bool vorwaerts = lok.vorwaerts;

                lok.dreheLok(sp.ws.Modell.gleis[lok.letzterAbschnitt], true);

                Assert.NotEqual(vorwaerts, lok.vorwaerts);
                sp.Weg.Clear();
                for (int t = 0; t < 60; t++)
                {
                    sp.regie.nextMove(true);
                    Assert.True(Spiel.aufGleis(lok), "Abschnitt " + lok.abschnitt + " " + lok.Position);
                    if (sp.Weg.Count == 0 || sp.Weg.Last() != lok.abschnitt) sp.Weg.Add(lok.abschnitt);
                }
                Assert.Contains(3403, sp.Weg);
                Assert.DoesNotContain(23, sp.Weg);
            }
        }

        [Fact]
        public void ZusammenstossEndetMitKollision()
        {
            using (var sp = new Spiel())
            {
                sp.setze(new Lok(2, 5, Color.Red));
                sp.setze(new Lok(4, 6, Color.Blue));
                sp.hebel();
                Assert.True(sp.fahre(() => sp.regie.Abbruch != Spielabbruch.keinAbbruch));
                Assert.Equal(Spielabbruch.Kollision, sp.regie.Abbruch);
            }
        }

        [Fact]
        public void SchraegeLinieSchneidetDenKreisMitSeinemRadius()
        {
            // Gerade unter 45° durch (0,0), Kreis um (10,10) mit Radius 5: Schnitt im Abstand 5 vor der Mitte
            PointF p = Punkte.SchnittpunktMitKreis(0, 0, 0.25 * Math.PI, 10, 10, 5);
            Assert.Equal(10 - 5 / Math.Sqrt(2), p.X, 3);
            Assert.Equal(10 - 5 / Math.Sqrt(2), p.Y, 3);
        }
    }
}

/*
 * Tests the Weichensteller game through a Spiel harness, which each test disposes with a using
 * block. Each test starts a game, changes the trains or the arrival count in sp.regie, then steps
 * the game until a condition holds. The assertions then check the switches, signals, score label,
 * timer and message box. The four scenarios are a routed arrival, a collision followed by a
 * restart, the end of the demo, and clicking a train to reverse it.
 */
using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Railway.Tests
{
    public class WeichenstellerTests
    {
        /// <summary>
        /// This is read again on every access, so the expected text comes from whichever language
        /// column is active when the assertion runs.
        /// </summary>
        static int s => Sprache.indexSprache;

        [Fact]
        public void HebelStelltDieWeicheUndDieAnkunftZaehlt()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                // For every switch index on the route to this train's destination, the switch must
                // turn off, its signal must agree, and its lever must have been moved exactly
                // once.
                Lok lok = sp.starteSpielMitRoute();
                foreach (int i in AnlageTests.RouteAb3[lok.Zielbahnhof])
                {
                    Assert.True(ws.Modell.Weichen[i].abbiegen);
                    Assert.True(ws.Signale[i].Abbiegen);
                    Assert.Equal(1, ws.Hebel[i].Umstellungen);
                }

                // The game keeps stepping until the first arrival is counted.
                sp.takte(() => sp.regie.zuege == 1);

                Assert.Equal(1, sp.regie.zuege);
                Assert.Equal(Sprache.tControl[s, 0] + ": 1", ws.lblScore.Text);
                Assert.True(ws.uhr.Enabled);
            }
        }

        [Fact]
        public void ZusammenstossBeendetDasSpielUndEinNeuesKannBeginnen()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.spiel();
                // Clearing the list leaves the two trains placed next as the only ones on the
                // layout.
                sp.regie.Loks.Clear();
                sp.setze(new Lok(2, 5, Color.Red));
                sp.setze(new Lok(4, 6, Color.Blue));
                sp.hebel();

                sp.takte(() => !ws.spielLaeuft);

                Assert.False(ws.spielLaeuft);
                Assert.False(ws.uhr.Enabled);
                Assert.Equal(Spielabbruch.Kollision, sp.regie.Abbruch);
                Assert.Contains(Sprache.tSpielendeKollision[s], ws.rtbMeldung.Text);

                // Starting again after a collision must reset the abort reason and the arrival
                // count, and hide the message box.
                sp.spiel();
                Assert.True(ws.uhr.Enabled);
                Assert.Equal(Spielabbruch.keinAbbruch, sp.regie.Abbruch);
                Assert.Equal(0, sp.regie.zuege);
                Assert.False(ws.rtbMeldung.Visible);
            }
        }

        [Fact]
        public void DemoEndetNachDerLetztenErlaubtenAnkunft()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.starteSpielMitRoute();
                // With the count one short of the limit, one arrival ends the demo. For example, a
                // limit of 5 starts the count at 4, and the next arrival makes it 5.
                sp.regie.zuege = Konstanten.LoksInDemo - 1;

                sp.takte(() => !ws.spielLaeuft);

                Assert.Equal(Konstanten.LoksInDemo, sp.regie.zuege);
                Assert.False(ws.uhr.Enabled);
                Assert.Contains(Sprache.tDemoEnde[s], ws.rtbMeldung.Text);
            }
        }

        [Fact]
        public void KlickDrehtDenZug()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.spiel();
                sp.regie.Loks.Clear();
                sp.hebel(10);

                // schon über mehrere Gleise gefahren: dreht sofort
                Lok lok = sp.setze(new Lok(4, 5, Color.Red));
                sp.fahre(() => lok.anzahlGleise == 2);
                ws.dreheLokBei(lok.Mitte);
                Assert.False(lok.vorwaerts);

                // gerade hinter dem Startpunkt: dreht, sobald er frei von der Weiche ist
                sp.regie.Loks.Clear();
                lok = sp.setze(new Lok(4, 5, Color.Red));
                sp.fahre(() => lok.anzahlGleise == 1);
                ws.dreheLokBei(lok.Mitte);
                // The turn is only requested here; the train keeps moving forward.
                Assert.True(lok.sollDrehen);
                Assert.True(lok.vorwaerts);
                // fahre must reach the turn within 50 steps, and the request flag is then cleared.
                Assert.True(sp.fahre(() => !lok.vorwaerts, max: 50));
                Assert.False(lok.sollDrehen);

                // noch auf dem Einfahrtsgleis: dreht nicht
                sp.regie.Loks.Clear();
                lok = sp.setze(new Lok(3, 5, Color.Red));
                ws.dreheLokBei(lok.Mitte);
                Assert.True(lok.vorwaerts);
                Assert.False(lok.sollDrehen);

                // der Sonderzug darf nicht drehen
                RoyalLok royal = (RoyalLok)sp.setze(new RoyalLok(2));
                ws.dreheLokBei(royal.Mitte);
                Assert.False(ws.spielLaeuft);
                Assert.Equal(Spielabbruch.RoyalRueckwaerts, sp.regie.Abbruch);
                Assert.Contains(Sprache.tSpielendeRTdrehen[s], ws.rtbMeldung.Text);
                Assert.Contains(Spiel.Schlagzeile(Sprache.tRTRichtungswechsel[s]), ws.rtbMeldung.Text);
            }
        }
    }
}

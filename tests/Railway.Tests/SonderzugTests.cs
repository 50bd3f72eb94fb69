using System;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Railway.Tests
{
    public class SonderzugTests
    {
        static int s => Sprache.indexSprache;

        static void friere(Lok lok)
        {
            lok.Startzeit = DateTime.Now.AddSeconds(-2);
            lok.Einfahrt = DateTime.Now.AddHours(1);
        }

        /// <summary>
        /// The royal train stops in the three stations, the last one being station 2; the town
        /// cheers on the first tick in each, then the clock goes on.
        /// </summary>
        static void besucheBahnhoefe(Spiel sp, RoyalLok royal, Action takt)
        {
            for (int station = 0; station < 3; station++)
            {
                sp.stelle(royal, station);
                sp.regie.nextMove(true);
                Spiel.ruhe();
                for (int t = 0; t < 3; t++) takt();
            }
        }

        [Fact]
        public void SzenarioZeigtSeinenDialogUndStartetDenKoenigszug()
        {
            using (var sp = new Spiel(false))
            {
                sp.regie.zuege = Konstanten.LoksVorRoyal;
                sp.regie.bRoyalSignal = true;

                frmRoyalTrain dialog = (frmRoyalTrain)Spiel.mitDialogen(() => sp.ws.starteSzenario()).Single();

                Assert.Equal(Sprache.tSonderzug[s, 0], dialog.lblSonder.Text);
                Assert.Equal("100" + Sprache.tZiel[s], dialog.lblZiel.Text);
                Assert.True(dialog.btnOK.Top > dialog.lblSonder.Bottom);
                Assert.False(sp.regie.bRoyalSignal);
                Assert.Equal(1, sp.regie.szenario);
                Assert.NotNull(sp.regie.rtSzenario);
                Assert.IsType<RoyalLok>(sp.regie.Loks.Single());
                Assert.True(sp.regie.bRoyalTrainFaehrt);
                Assert.True(sp.ws.uhr.Enabled);
            }
        }

        [Fact]
        public void DiplomatenFahrenZumLetztenBahnhofDesKoenigszugs()
        {
            using (var sp = new Spiel())
            {
                Regie regie = sp.regie;
                regie.szenario = 2;
                regie.prepareRoyalTrainStart(false);
                Spiel.ruhe();
                RoyalLok royal = (RoyalLok)regie.Loks.Single();
                regie.maxAnzahlZuege = 2;
                regie.prepareLokStart(true);
                Spiel.ruhe();
                GipfelLok gipfel = (GipfelLok)regie.Loks.Last();
                friere(gipfel);
                Assert.Equal(Color.White, gipfel.Farbe);
                Assert.Equal(-1, gipfel.ZielGleis);
                Assert.Equal(Color.White, gipfel.StrichFarbe);

                besucheBahnhoefe(sp, royal, () => regie.nextMove(true));

                Assert.DoesNotContain(royal, regie.Loks);
                Assert.Equal(1, regie.AnzahlLokFahrten[2, royal.Start, (int)frmStatistik.LokTyp.Royal]);
                Assert.Equal(Lok.Bahnhof[2], gipfel.ZielGleis);
                Assert.Equal(2, gipfel.Zielbahnhof);
                Assert.Equal(sp.ws.LokFarbe[2], gipfel.StrichFarbe);

                sp.stelle(gipfel, 2);
                regie.nextMove(true);
                Assert.Empty(regie.Loks);
                Assert.Equal(1, regie.AnzahlLokFahrten[2, gipfel.Start, (int)frmStatistik.LokTyp.Gipfel]);
                Assert.Equal(1, regie.anzahlGipfelLoksImZiel);
            }
        }

        [Fact]
        public void ErsterProtestlerImBahnhofLegtDenProtestlerbahnhofFest()
        {
            using (var sp = new Spiel())
            {
                Regie regie = sp.regie;
                regie.szenario = 3;
                Spiel.mitDialogen(() => regie.rtSzenario = new RoyalTrainSzenario(3));
                regie.maxAnzahlZuege = 20;
                while (regie.Loks.OfType<ProtestlerLok>().Count() < 2) { regie.prepareLokStart(true); Spiel.ruhe(); }
                regie.Loks.RemoveAll(l => !(l is ProtestlerLok));
                ProtestlerLok erster = (ProtestlerLok)regie.Loks[0], zweiter = (ProtestlerLok)regie.Loks[1];
                friere(zweiter);
                Assert.Equal(-1, regie.Protestlerbahnhof);

                sp.stelle(erster, 1);
                regie.nextMove(true);

                Assert.Equal(1, regie.Protestlerbahnhof);
                Assert.Equal(Lok.Bahnhof[1], zweiter.ZielGleis);
                Assert.Equal(sp.ws.LokFarbe[1], zweiter.StrichFarbe);
                Assert.Equal(1, regie.AnzahlLokFahrten[1, erster.Start, (int)frmStatistik.LokTyp.Protest]);
            }
        }

        [Theory]
        [InlineData(Spielabbruch.WrongTown)]
        [InlineData(Spielabbruch.ProtestlerUnterwegs)]
        public void FehlerAmTreffpunktBeendenDasSpiel(Spielabbruch grund)
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.spiel();
                sp.regie.Loks.Clear();
                sp.regie.szenario = 3;
                sp.regie.prepareRoyalTrainStart(false);
                Spiel.ruhe();
                RoyalLok royal = (RoyalLok)sp.regie.Loks.Single();
                if (grund == Spielabbruch.WrongTown)
                    sp.regie.Protestlerbahnhof = 0;
                else
                    friere(sp.setze(new ProtestlerLok((royal.Start + 1) % 5)));

                besucheBahnhoefe(sp, royal, () => { if (ws.spielLaeuft) ws.naechsterTakt(); });

                Assert.False(ws.spielLaeuft);
                Assert.Equal(grund, sp.regie.Abbruch);
                string text = grund == Spielabbruch.WrongTown ? Sprache.tRTwrongTown[s] : Sprache.tRTProtestler[s];
                Assert.Contains(Spiel.Schlagzeile(text), ws.rtbMeldung.Text);
            }
        }

        [Fact]
        public void HaltendeKoenigszugBeendetDasSpiel()
        {
            using (var sp = new Spiel())
            {
                Weichensteller ws = sp.ws;
                sp.spiel();
                sp.regie.Loks.Clear();
                sp.setze(new RoyalLok(4));
                sp.hebel(10, 11);

                sp.takte(() => !ws.spielLaeuft);

                Assert.Equal(Spielabbruch.RoyalStoppt, sp.regie.Abbruch);
                Assert.False(ws.uhr.Enabled);
                Assert.Contains(Sprache.tSpielendeRTstoppt[s].Trim(), ws.rtbMeldung.Text);
                Assert.Contains(Spiel.Schlagzeile(Sprache.tRTstoppt[s]), ws.rtbMeldung.Text);
            }
        }
    }
}

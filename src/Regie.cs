/*
 * Runs one round of a train game: it creates trains of four kinds (plain Lok, GipfelLok,
 * ProtestlerLok and RoyalLok), advances them each tick, removes those that reach their target, and
 * adds up statistics per target, start and kind. prepareLokStart and prepareRoyalTrainStart append
 * trains to the shared Loks list. Both pick a start track through ermittleStartgleis, which avoids
 * recently used tracks and positions the running RoyalLok would block. nextMove moves every train
 * through LokMotion, then walks the list backwards so entries can be removed in the loop, and
 * hands the RoyalLok to moveRoyalTrain. It then recomputes switch occupancy and lever state. The
 * phase counters live in fields shared by these methods and are reset by initialisieren or when a
 * phase completes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Collections.Generic;
using System.Threading;
using System.Media;
using System.Linq;

namespace Railway
{
    /// <summary>
    /// State is kept in fields rather than passed between methods, so call order matters: the
    /// prepare methods add trains, and nextMove advances them and may change szenario, Level,
    /// Abbruch and Kommentar.
    /// </summary>
    class Regie
    {
        /// <summary>
        /// Third index is the kind written on arrival: 0 plain Lok, 1 RoyalLok, 2 GipfelLok, 3
        /// ProtestlerLok. For plain trains the first index equals the colour index 0..2, which fits
        /// the first dimension of 3.
        /// </summary>
        public int[,,] AnzahlLokFahrten = new int[3, 5, 5]; // row: Zielbahnhof, column: Startbahnhof, 3.Dim: Zuegese Art
        /// <summary>
        /// Each arrival adds Fahrtzeit * maxVelo. For example, 300 ticks at maxVelo 4 adds 1200.
        /// </summary>
        public int[,,] Fahrtstrecke = new int[3, 5, 5]; //wie AnzahlLokFahrten
        /// <summary>
        /// Each arrival adds the train's Drehungen count.
        /// </summary>
        public int[,,] Uturn = new int[3, 5, 5]; //wie Fahrtstrecke
        /// <summary>
        /// Indexed [Zielbahnhof, Start]. Each arrival adds the number of trains that were already
        /// in Loks when that train was started.
        /// </summary>
        public int[,] Belegung = new int[3, 5];
        /// <summary>
        /// Counts arrivals, the RoyalLok included. prepareLokStart also uses it with Loks.Count to
        /// decide when start tracks become random.
        /// </summary>
        public int zuege;
        /// <summary>
        /// Set to szenario when a GipfelLok phase completes, to 5 when szenario 5 runs out of
        /// trains, and to 1 when the RoyalLok leaves and no special trains remain.
        /// </summary>
        public int Level; // 0= free play
        /// <summary>
        /// Counts GipfelLok arrivals in the current phase. When it equals
        /// Konstanten.AnzahlGipfelLoks[szenario], the phase ends.
        /// </summary>
        public int anzahlGipfelLoksImZiel;
        /// <summary>
        /// Snapshot of the RoyalLok's anzahlGleise taken at its first stop at a station. It is the
        /// base for detecting a later repeat visit.
        /// </summary>
        private int anzahlGleise;
        /// <summary>
        /// prepareLokStart handles 0, 2, 3, 4 and 5. Any other value, 1 included, starts no
        /// ordinary train there.
        /// </summary>
        public int szenario; // 0 = normal, 1 = VIP-Fahrt
        /// <summary>
        /// Filled in by nextMove from the first running ProtestlerLok. Later ProtestlerLoks get
        /// this station's track and colour, and a RoyalLok passing it sets bwrongTown.
        /// </summary>
        public int Protestlerbahnhof = -1; // noch nicht festgelegt
        private int anzahlGestarteteProtestlerLoks;
        private int anzahlGestarteteGipfelLoks;
        /// <summary>
        /// Incremented once per entry of the RoyalLok onto a station track. It raises the number of
        /// GipfelLoks allowed in szenario 4 and 5, and a value above 10 ends the game.
        /// </summary>
        public int anzahlRoyalDurchStation;
        public bool bRoyalSignal;
        public bool bRoyalTrainStarten;
        /// <summary>
        /// While true, ermittleStartgleis also checks the RoyalLok's position, and new GipfelLoks
        /// do not copy the last train's target.
        /// </summary>
        public bool bRoyalTrainFaehrt; //Spielfeld gesperrt für Royallok
        /// <summary>
        /// Cleared when the RoyalLok starts. It is set again when the RoyalLok leaves if any train
        /// whose type name is not exactly "Lok" is still running.
        /// </summary>
        public bool bSonderloksFahren;
        /// <summary>
        /// Only written in szenario 1, after the RoyalLok is removed. It becomes true when no train
        /// is left.
        /// </summary>
        public bool Pause5Sec;
        /// <summary>
        /// Time of the RoyalLok's first stop at a station not yet visited on this run.
        /// </summary>
        public DateTime HipHipHurra;
        /// <summary>
        /// Set when the RoyalLok stands in Protestlerbahnhof before its third station. Completing
        /// the run then sets Abbruch to WrongTown.
        /// </summary>
        private bool bwrongTown;
        private RoyalLok Royal;
        public RoyalTrainSzenario rtSzenario;
        /// <summary>
        /// One flag per station the RoyalLok has stopped at. moveRoyalTrain hands this same array
        /// object to the RoyalLok's inStation, so the RoyalLok sees every later change and reset.
        /// </summary>
        private bool[] bRoyalInStation = new bool[3] { false, false, false };
        public Spielabbruch Abbruch;
        public LokMotion Fahrt;
        private Anlage Modell;
        private Signal[] Signale;
        private Kontrolle[] Hebel;
        private Color[] LokFarbe;
        /// <summary>
        /// Holds every running train, the RoyalLok included, in start order. ermittleZiel relies on
        /// the last element being the newest train.
        /// </summary>
        public List<Lok> Loks = new List<Lok>();
        /// <summary>
        /// One entry per train started through prepareLokStart, holding Loks.Count at its start.
        /// The RoyalLok adds no entry.
        /// </summary>
        public List<int> AnzahlAktiveLoks = new List<int>();
        /// <summary>
        /// Used only when prepareLokStart is called with test true. A new train is refused once
        /// Loks.Count reaches this value.
        /// </summary>
        public int maxAnzahlZuege;
        private Random zufall = new Random();
        /// <summary>
        /// lastGleis and lastlastGleis hold the last two accepted start tracks. ermittleStartgleis
        /// never repeats lastGleis, and refuses track 2 if it was used two starts ago.
        /// </summary>
        private int lastGleis;
        private int lastlastGleis;
        /// <summary>
        /// Text for the player. A single space " " is used by moveRoyalTrain as an intermediate
        /// step before clearing.
        /// </summary>
        public string Kommentar = "";
        public SoundPlayer sound = new SoundPlayer();
        /// <summary>
        /// Keeps the passed arrays and gives LokMotion the same Anlage, Signal and Kontrolle
        /// objects, so both work on one shared layout. It then resets all game state.
        /// </summary>
        public Regie(Anlage Modell, Signal[] Signale, Kontrolle[] Hebel, Color[] LokFarbe)
        {
            this.Modell = Modell;
            this.Signale = Signale;
            this.Hebel = Hebel;
            this.LokFarbe = LokFarbe;
            lastGleis = lastlastGleis = Konstanten.startgleis;
            Fahrt = new LokMotion(Modell, Signale, Hebel);
            sound.LoadAsync();
            initialisieren();
        }
        /// <summary>
        /// Returns to free play: clears all trains, phase counters, Royal flags and statistics.
        /// zuege, bRoyalSignal, bSonderloksFahren, Pause5Sec and Kommentar keep their values.
        /// </summary>
        public void initialisieren()
        {
            szenario = 0;
            Level = 0;
            rtSzenario = null;
            maxAnzahlZuege = 0;
            AnzahlAktiveLoks.Clear();
            lastGleis = lastlastGleis = Konstanten.startgleis;
            Abbruch = Spielabbruch.keinAbbruch;
            bRoyalTrainStarten = false;
            bRoyalTrainFaehrt = false;
            bwrongTown = false;
            bRoyalInStation[0] = bRoyalInStation[1] = bRoyalInStation[2] = false;
            anzahlRoyalDurchStation = 0;
            Protestlerbahnhof = -1;
            anzahlGestarteteProtestlerLoks = 0;
            anzahlGipfelLoksImZiel = 0;
            anzahlGestarteteGipfelLoks = 0;
            Loks.Clear();
            for (int j = 0; j < 3; j++)
                for (int i = 0; i < 5; i++)
                {
                    Belegung[j, i] = 0;
                    for (int z = 0; z < 5; z++)
                    {
                        AnzahlLokFahrten[j, i, z] = 0;
                        Fahrtstrecke[j, i, z] = 0;
                        Uturn[j, i, z] = 0;
                    }
                }
        }
        /// <summary>
        /// Starts at most one train per call, its kind chosen by szenario. With test true and
        /// maxAnzahlZuege 4, no train is added while 4 are running; with test false there is no
        /// limit.
        /// </summary>
        public void prepareLokStart(bool test)
        {
            if (test && Loks.Count > (maxAnzahlZuege - 1)) return;
            // Colour index 0..2. In szenario 0 it also sets the speed offset and, through that,
            // the target station.
            int Farbe = zufall.Next(3);
            int startGleis = Konstanten.startgleis;
            // Trains use Konstanten.startgleis until running plus arrived trains reach 3. For
            // example, with 1 arrived and 1 running the sum is 2, so the fixed track is used. Only
            // random starts update the track history.
            if (Loks.Count + zuege >= 3)
            {
                startGleis = ermittleStartgleis();
            }
            Lok neueLok = null;
            // Once a special phase has started all its GipfelLoks and ProtestlerLoks and no train
            // is running, szenario drops to 0. This call then starts a plain train.
            if (szenario > 1 && Loks.Count == 0 &&
                anzahlGestarteteGipfelLoks == Konstanten.AnzahlGipfelLoks[szenario] &&
                anzahlGestarteteProtestlerLoks == Konstanten.AnzahlProtestLoks) // Reset Royal Spielstart
            {
                szenario = 0;
                rtSzenario = null;
                anzahlGestarteteGipfelLoks = 0;
                anzahlGestarteteProtestlerLoks = 0;
            }
            switch (szenario)
            {
                case 0: // std. Einstieg / Abbrecher
                    neueLok = new Lok(startGleis, Farbe + Konstanten.MinimalgeschwindigkeitLok, LokFarbe[Farbe]);
                    // The target is maxVelo minus the same constant that was added to Farbe in the
                    // constructor argument above.
                    neueLok.Zielbahnhof = neueLok.maxVelo - Konstanten.MinimalgeschwindigkeitLok;
                    erfasseStatistikdaten(neueLok);
                    break;
                case 2: // Gipfelphase
                    // szenario 2 starts only the first group of GipfelLoks. After that, calls
                    // start nothing until the reset block above applies.
                    if (anzahlGestarteteGipfelLoks < Konstanten.AnzahlGipfelLoksGruppe1)
                    {
                        neueLok = new GipfelLok(startGleis);
                        anzahlGestarteteGipfelLoks++;
                        erfasseStatistikdaten(neueLok);
                    }
                    break;
                case 4: // Royal intro
                    // The allowance grows with stations the RoyalLok has entered: group 1 at 0
                    // entries, groups 1+2 at 1 entry, and all three groups from 2 entries on.
                    int sollGLoks = 0;
                    if (anzahlRoyalDurchStation == 0)
                        sollGLoks = Konstanten.AnzahlGipfelLoksGruppe1;
                    else if (anzahlRoyalDurchStation == 1)
                        sollGLoks = Konstanten.AnzahlGipfelLoksGruppe1 + Konstanten.AnzahlGipfelLoksGruppe2;
                    else if (anzahlRoyalDurchStation > 1)
                        sollGLoks = Konstanten.AnzahlGipfelLoksGruppe1 + Konstanten.AnzahlGipfelLoksGruppe2 + Konstanten.AnzahlGipfelLoksGruppe3;
                    if (anzahlGestarteteGipfelLoks < sollGLoks)
                    {
                        neueLok = new GipfelLok(startGleis);
                        // While no RoyalLok runs, the new GipfelLok copies the last train's target
                        // and colour. This needs at least one train in Loks.
                        if (!bRoyalTrainFaehrt)
                            ermittleZiel(neueLok);
                        anzahlGestarteteGipfelLoks++;
                        erfasseStatistikdaten(neueLok);
                    }
                    break;
                case 3: // Protestlerphase
                    // ap counts special trains already started in this phase and indexes
                    // rtSzenario.istGipfelLok, which sets their order. For example, after 2
                    // ProtestlerLoks and 1 GipfelLok, entry 3 decides the fourth train. rtSzenario
                    // must be set in szenario 3 and 5.
                    int ap = anzahlGestarteteProtestlerLoks + anzahlGestarteteGipfelLoks;
                    if (ap < rtSzenario.istGipfelLok.Count)
                    {
                        if (!rtSzenario.istGipfelLok[ap])
                        {
                            neueLok = new ProtestlerLok(startGleis);
                            erfasseStatistikdaten(neueLok);
                            // A target is given only once Protestlerbahnhof is known. Until then
                            // the ProtestlerLok keeps whatever its constructor set.
                            if (Protestlerbahnhof > -1)
                            {
                                neueLok.ZielGleis = Lok.Bahnhof[Protestlerbahnhof];
                                neueLok.StrichFarbe = LokFarbe[Protestlerbahnhof];
                            }
                            anzahlGestarteteProtestlerLoks++;
                        }
                        else
                        {
                            neueLok = new GipfelLok(startGleis);
                            erfasseStatistikdaten(neueLok);
                            anzahlGestarteteGipfelLoks++;
                        }
                    }
                    break;
                case 5: // Royal
                    ap = anzahlGestarteteProtestlerLoks + anzahlGestarteteGipfelLoks;
                    // Applies once the istGipfelLok sequence is used up. It stays 0 until the
                    // RoyalLok has entered a station.
                    int sollGipfelloks = 0;
                    if (anzahlRoyalDurchStation == 1)
                        sollGipfelloks = Konstanten.AnzahlGipfelLoksGruppe1 + Konstanten.AnzahlGipfelLoksGruppe2;
                    else if (anzahlRoyalDurchStation > 1)
                        sollGipfelloks = Konstanten.AnzahlGipfelLoksGruppe1 + Konstanten.AnzahlGipfelLoksGruppe2 + Konstanten.AnzahlGipfelLoksGruppe3;
                    if (ap < rtSzenario.istGipfelLok.Count)
                    {
                        if (!rtSzenario.istGipfelLok[ap])  // naechste Lok ist ein Protestler
                        {
                            neueLok = new ProtestlerLok(startGleis);
                            erfasseStatistikdaten(neueLok);
                            if (Protestlerbahnhof > -1)
                            {
                                neueLok.ZielGleis = Lok.Bahnhof[Protestlerbahnhof];
                                neueLok.StrichFarbe = LokFarbe[Protestlerbahnhof];
                            }
                            else
                            {
                                // With no protest station chosen yet, the train has no target
                                // track and is drawn in its own colour.
                                neueLok.ZielGleis = -1;
                                neueLok.StrichFarbe = neueLok.Farbe;
                            }
                            anzahlGestarteteProtestlerLoks++;
                        }
                        else                               // es ist ein Gipfelstuermer
                        {
                            neueLok = new GipfelLok(startGleis);
                            if (!bRoyalTrainFaehrt)
                                ermittleZiel(neueLok);
                            anzahlGestarteteGipfelLoks++;
                            erfasseStatistikdaten(neueLok);
                        }
                    }
                    else if (anzahlGestarteteGipfelLoks < sollGipfelloks)
                    {
                        neueLok = new GipfelLok(startGleis);
                        if (!bRoyalTrainFaehrt)
                            ermittleZiel(neueLok);
                        anzahlGestarteteGipfelLoks++;
                        erfasseStatistikdaten(neueLok);
                    }
                    break;
            }
            // neueLok stays null when the current phase allows no further train. Nothing is placed
            // or announced then.
            if (neueLok != null)
            {
                neueLok.letzterAbschnitt = neueLok.abschnitt;
                // Trains on a random start track enter after Konstanten.VerzoegerungBeiEinfahrt
                // seconds, and trains on the fixed start track after 5 seconds.
                neueLok.Einfahrt = (startGleis != Konstanten.startgleis) ? DateTime.Now.AddSeconds(Konstanten.VerzoegerungBeiEinfahrt) : DateTime.Now.AddSeconds(5);
                neueLok.Abschnitt = Modell.gleis[neueLok.abschnitt];
                // Clockwise trains begin at their section's Start point, the others at its Ende
                // point.
                neueLok.Position = ((neueLok.clockwise)) ? neueLok.Abschnitt.Start : neueLok.Abschnitt.Ende;
                if (neueLok.Position == new Point(900, 499))
                    neueLok.Position = new Point(890, 499);
                neueLok.Startzeit = DateTime.Now;
                Loks.Add(neueLok);
                // The announcement is picked by language index and start track.
                playSound(Sprache.umsZug[Sprache.indexSprache, startGleis]);
            }
        }
        /// <summary>
        /// Called before Loks.Add, so Belegung excludes the new train itself. The first train of an
        /// empty field records 0.
        /// </summary>
        private void erfasseStatistikdaten(Lok neueLok)
        {
            neueLok.Belegung = Loks.Count;
            neueLok.Drehungen = 0;
            AnzahlAktiveLoks.Add(neueLok.Belegung);
        }
        /// <summary>
        /// Copies target track, line colour and target station from the newest train in Loks.
        /// </summary>
        private void ermittleZiel(Lok lok)
        {
            lok.ZielGleis = Loks[Loks.Count - 1].ZielGleis;
            lok.StrichFarbe = Loks[Loks.Count - 1].StrichFarbe;
            lok.Zielbahnhof = Loks[Loks.Count - 1].Zielbahnhof;
        }
        /// <summary>
        /// Repeats random draws until a track passes every check, and returns only then. The
        /// accepted track is pushed into lastGleis and lastlastGleis.
        /// </summary>
        private int ermittleStartgleis()
        {
            int startGleis = Konstanten.startgleis;
            bool FreierStart = true;
            do
            {
                // Draws a value from 0 to 4, one per start track. Start track n uses switch
                // Modell.Weichen[12 + n].
                startGleis = zufall.Next(5);
                FreierStart = true;
                // Startgleis belegt
                if (startGleis == lastGleis ||
                    (startGleis == 2 && lastlastGleis == 2))
                {
                    FreierStart = false; // betroffenes Lokstartgleis ist besetzt
                    // In a do-while, continue jumps to the condition. FreierStart is false there,
                    // so another track is drawn.
                    continue; // sprung zur Bedinung zurück
                }

                // Sonderzug faehrt
                else if (bRoyalTrainFaehrt && Royal != null)
                {
                    // Startweiche wird vom SZ befahren
                    if (Royal.nextWeiche == Modell.Weichen[12 + startGleis])
                    {
                        FreierStart = false;
                    }

                    // SZ ist ganz kurz und steht auf ein gleis, das dann Starten würde
                    else if (Royal.anzahlGleise < 2 && Royal.Startweiche == 14 && startGleis == 3)
                    {
                        FreierStart = false;
                    }
                    else if (Royal.anzahlGleise < 2 && Royal.Startweiche == 15 && startGleis == 2)
                    {
                        FreierStart = false;
                    }
                    // ohne die Blockade von Lokstarts wuerde der SZ genau auf diesen Abschnitten zum 180° drehen ansetzen.
                    // So bleibt die zweite Gleisreihe außen bis die nächste Lok in Bahnhof fährt frei.
                    else if (Royal.Position.Y > 495 && Royal.Position.X < 451 && Royal.Winkel == 180
                        && (startGleis == 0 || startGleis == 2 || startGleis == 3))
                    {
                        FreierStart = false;
                    }
                    else if (Royal.Position.Y > 495 && Royal.Position.X > 450
                        && Royal.Winkel == 180 && startGleis == 3)
                    {
                        FreierStart = false;
                    }
                    else if (Royal.Position.X > 810 && (startGleis == 1 || startGleis == 4))
                    {
                        FreierStart = false;
                    }
                    else if (Royal.Position.X > 660 && Royal.Position.Y == 235 && startGleis == 1)
                    {
                        FreierStart = false;
                    }
                    else if (Royal.Position.X > 600 && Royal.Position.Y == 411 && startGleis == 4)
                    {
                        FreierStart = false;
                    }
                    // wird sonst vor der Drehung die Lok im PF abschneiden
                    else if (Royal.Position.X < 200 && Royal.Position.Y > 150
                        && (Royal.Winkel >= 270 || Royal.Winkel == 0)
                        && (startGleis == 2 || startGleis == 3))
                    {
                        FreierStart = false;
                    }
                    else if (Royal.Position.X < 50 && Royal.Position.Y > 400
                        && Royal.Winkel == 90 && startGleis == 0)
                    {
                        FreierStart = false;
                    }

                    // wird bei hinter dem Hochdrehen die Lok im PF abschneiden
                    else if (Royal.Position.X < 330 && Royal.Position.Y < 250 && startGleis == 0)
                    {
                        FreierStart = false;
                    }
                    // SZ faehrt hinter den Loks im Bahnhof abschneiden
                    else if (Royal.Position.X > 167 && Royal.Position.X < 378 &&
                        Royal.Position.Y > 322 && Royal.Position.Y < 500 &&
                        (startGleis == 2 || startGleis == 3))
                    {
                        FreierStart = false;
                    }
                }

            } while (!FreierStart);
            // Only the accepted track enters the history. prepareRoyalTrainStart also calls this
            // method, so the RoyalLok's track counts too.
            lastlastGleis = lastGleis;
            lastGleis = startGleis;
            return startGleis;
        }
        /// <summary>
        /// Does nothing when test is true. Otherwise it adds one RoyalLok and clears
        /// bRoyalTrainStarten, so a single request yields one start.
        /// </summary>
        public void prepareRoyalTrainStart(bool test)
        {
            if (test) return;
            if (szenario > 3)
                Protestlerbahnhof = -1; // Neubestimmung im SZSzenario möglich
            bRoyalTrainFaehrt = true;
            bSonderloksFahren = false;
            int startGleis = ermittleStartgleis();
            Royal = new RoyalLok(startGleis);
            Royal.letzterAbschnitt = Royal.abschnitt;
            Royal.Einfahrt = DateTime.Now.AddSeconds(Konstanten.VerzoegerungBeiEinfahrt);
            Royal.Abschnitt = Modell.gleis[Royal.abschnitt];
            Royal.Position = ((Royal.clockwise)) ? Royal.Abschnitt.Start : Royal.Abschnitt.Ende;
            Royal.Startzeit = DateTime.Now;
            Loks.Add(Royal);
            bRoyalTrainStarten = false;
            playSound(Sprache.umsSonderZug[Sprache.indexSprache, startGleis]);
            Kommentar = Sprache.tRoyalZug[Sprache.indexSprache] + Konstanten.Einfahrt[Sprache.indexSprache, startGleis];
            // Keeps the text up to the last space plus one character. For example, "ab cd" has its
            // last space at index 2, so Substring(0, 4) gives "ab c".
            Kommentar = Kommentar.Substring(0, Kommentar.LastIndexOf(" ") + 2);
        }
        /// <summary>
        /// One game tick: move all trains, handle arrivals and the RoyalLok, then refresh switch
        /// and lever state.
        /// </summary>
        public void nextMove(bool test)
        {
            int t;
            // Abbruch comes from the movement step. Arrivals and the RoyalLok handling below may
            // overwrite it in the same tick.
            Abbruch = Fahrt.bewegeLoks(Loks, test, out t);

            // Walking from the end lets RemoveAt(i) drop the current train without skipping the
            // next one.
            for (int i = Loks.Count - 1; i > -1; i--)
            {
                Loks[i].Fahrtzeit++;
                // GetType().Name compares exact runtime type names, so a subclass of these types
                // would not match.
                if (Protestlerbahnhof == -1 && Loks[i].GetType().Name == "ProtestlerLok")
                {
                    ((ProtestlerLok)Loks[i]).ermittleZielbahnhof(Loks, LokFarbe);
                    // The first unset ProtestlerLok met in this backward pass fixes the protest
                    // station for all later ones.
                    Protestlerbahnhof = Loks[i].Zielbahnhof;
                }
                if (Loks[i].GetType().Name != "RoyalLok")
                {
                    if (Loks[i].LokImZiel())
                    {
                        zuege++;
                        // For example, with Konstanten.LoksVorRoyal 10, arrivals 10, 20 and so on
                        // raise bRoyalSignal. This method never clears it.
                        if (zuege % Konstanten.LoksVorRoyal == 0) bRoyalSignal = true;
                        // 0 stays for plain trains. Kind 1 is written only by moveRoyalTrain for
                        // the RoyalLok.
                        int lokType = 0;
                        if (Loks[i].GetType().Name == "GipfelLok")
                        {
                            lokType = 2;
                            Kommentar = "";
                        }
                        else if (Loks[i].GetType().Name == "ProtestlerLok")
                        {
                            lokType = 3;
                            // ProtestlerLoks are booked under the shared protest station when one
                            // is known.
                            if (Protestlerbahnhof > -1) Loks[i].Zielbahnhof = Protestlerbahnhof;
                        } 
                        AnzahlLokFahrten[Loks[i].Zielbahnhof, Loks[i].Start, lokType]++;
                        Fahrtstrecke[Loks[i].Zielbahnhof, Loks[i].Start, lokType] += Loks[i].Fahrtzeit * Loks[i].maxVelo;
                        Uturn[Loks[i].Zielbahnhof, Loks[i].Start, lokType] += Loks[i].Drehungen;
                        if (Loks[i].GetType().Name == "GipfelLok" )
                        {
                            anzahlGipfelLoksImZiel++;
                            // When the phase's last GipfelLok arrives, Level records the phase,
                            // szenario below 5 falls back to 0, and all phase counters restart.
                            if (anzahlGipfelLoksImZiel == Konstanten.AnzahlGipfelLoks[szenario])
                            {
                                Level = szenario;
                                if (szenario < 5)   szenario = 0; 
                                rtSzenario = null;
                                anzahlRoyalDurchStation = 0;
                                anzahlGestarteteGipfelLoks = 0;
                                anzahlGipfelLoksImZiel = 0;
                                anzahlGestarteteProtestlerLoks = 0;
                            }
                        }
                        // Statistics are booked before RemoveAt, while Loks[i] still refers to the
                        // arriving train.
                        Belegung[Loks[i].Zielbahnhof, Loks[i].Start] += Loks[i].Belegung;
                        Loks.RemoveAt(i);
                        // In szenario 5 the game ends as soon as the last train has left the
                        // field.
                        if (szenario == 5 && Loks.Count == 0)
                        {
                            Abbruch = Spielabbruch.Ende;
                        }
                    }
                }
                else // move Royaltrain
                {
                    moveRoyalTrain(i, test);
                }
            }
            // Occupancy is rebuilt from scratch each tick. A switch is occupied and locked only
            // while a train with speed above 0 stands on it.
            foreach (Weiche weiche in Modell.Weichen)
            {
                weiche.besetzt = false;
                weiche.gesperrt = false;
                foreach (Lok lok in Loks)
                {
                    if (lok.aktuelleVelo > 0 && weiche.LokaufWeiche(lok.Position, lok.Ende))
                    {
                        weiche.besetzt = true;
                        weiche.gesperrt = true;
                        break;
                    }
                }
                // Only switches numbered below 13 have levers, indexed nummer - 1, so switch 1
                // uses Hebel[0]. An occupied switch disables its lever.
                if (weiche.nummer < 13)
                {
                    if (weiche.besetzt)
                    {
                        Hebel[weiche.nummer - 1].Enabled = false;
                    }
                    else Hebel[weiche.nummer - 1].Enabled = true;
                }
            }
        }
        /// <summary>
        /// ZielGleis is reused to test each station. ZeitImBahnhof works as a signed timer: it
        /// counts up from 1 after a first stop and down from -1 after a repeat stop. At 20 or -20
        /// the RoyalLok resumes at maxVelo; 1 reaches 20 after 19 more ticks.
        /// </summary>
        private void moveRoyalTrain(int i, bool test)
        {
            if (((RoyalLok)Loks[i]).ZeitImBahnhof > 0) // start timer
                ((RoyalLok)Loks[i]).ZeitImBahnhof++;
            else if (((RoyalLok)Loks[i]).ZeitImBahnhof < 0) // start timer
                ((RoyalLok)Loks[i]).ZeitImBahnhof--;
            if (((RoyalLok)Loks[i]).ZeitImBahnhof == 20)  // timer: royaltrain ist im Bahnhof
            {
                // Values 1 and 2 out of 0..2 turn the RoyalLok back along its previous section, so
                // this happens in two of three stops.
                int r = new Random().Next(3);
                if (r > 0)
                {
                    Loks[i].vorwaerts = false;
                    Loks[i].dreheLok(Modell.gleis[Loks[i].letzterAbschnitt], test);
                }
                ((RoyalLok)Loks[i]).ZeitImBahnhof = 0;
                Loks[i].aktuelleVelo = Loks[i].maxVelo;
                Kommentar = "";
            }
            else if (((RoyalLok)Loks[i]).ZeitImBahnhof == -20)  // timer: royaltrain ist im Bahnhof
            {
                ((RoyalLok)Loks[i]).ZeitImBahnhof = 0;
                Loks[i].aktuelleVelo = Loks[i].maxVelo;
            }
            // Each station's track is tried in turn through ZielGleis and LokImZiel. If none
            // matches, ZielGleis ends on the last station tried.
            bool inStation = false;
            for (int j = 0; j < 3; j++)  // station = 0, 1, 2
            {
                Loks[i].ZielGleis = Lok.Bahnhof[j];
                if (Loks[i].LokImZiel()) // ZuggleisPunkte
                {
                    // istImBahnhof holds last tick's result, so the counter rises once per entry
                    // and not once per tick spent on the track.
                    if (!((RoyalLok)Loks[i]).istImBahnhof)
                        anzahlRoyalDurchStation++;
                    // First stop at this station on the current run: slow to 1, start the
                    // up-counting timer, greet and play the cheer.
                    if (!bRoyalInStation[j])
                    {
                        ((RoyalLok)Loks[i]).ZeitImBahnhof = 1;
                        Loks[i].aktuelleVelo = 1;
                        HipHipHurra = DateTime.Now;
                        Kommentar = Sprache.tGruss[Sprache.indexSprache];
                        playSound(Properties.Resources.ef_HipHurra);
                        // The repeat-visit branch fires only when anzahlGleise exceeds this
                        // snapshot by more than three. For example, a snapshot of 5 needs 9.
                        anzahlGleise = Loks[i].anzahlGleise;
                    }
                    else if (((RoyalLok)Loks[i]).ZeitImBahnhof == 0 && Loks[i].anzahlGleise > anzahlGleise + 3)
                    {
                        ((RoyalLok)Loks[i]).ZeitImBahnhof = -1;
                        Kommentar = Sprache.tNochEinmal[Sprache.indexSprache];
                    }
                    bRoyalInStation[j] = true;
                    ((RoyalLok)Loks[i]).inStation = bRoyalInStation;

                    // drei station ereicht und state reset.
                    if (((RoyalLok)Loks[i]).erreichteStations == 3)
                    {
                        // neuesZiel is the current section number minus one. Its position in
                        // Lok.Bahnhof becomes the RoyalLok's Zielbahnhof.
                        int neuesZiel = Loks[i].Abschnitt.nummer - 1;
                        Loks[i].Zielbahnhof = Array.IndexOf(Lok.Bahnhof, neuesZiel);
                        if (bwrongTown) Abbruch = Spielabbruch.WrongTown;
                        // The loop stops at the first ProtestlerLok, so GipfelLoks after it in the
                        // list are not updated in this pass.
                        foreach (Lok lok in Loks)
                        {
                            if (lok.GetType().Name == "ProtestlerLok")
                            {
                                Abbruch = Spielabbruch.ProtestlerUnterwegs;
                                break;
                            }
                            if (lok.GetType().Name == "GipfelLok")
                            {
                                lok.Zielbahnhof = Loks[i].Zielbahnhof;
                            }
                        }
                        // Booking and removal wait until the timer passes 3. Until then each tick
                        // repeats the checks above.
                        if (((RoyalLok)Loks[i]).ZeitImBahnhof > 3)
                        {
                            zuege++;
                            ((RoyalLok)Loks[i]).ZeitImBahnhof = 0;
                            Belegung[Loks[i].Zielbahnhof, Loks[i].Start] += Loks[i].Belegung;
                            // The RoyalLok is booked under kind 1.
                            AnzahlLokFahrten[Loks[i].Zielbahnhof, Loks[i].Start, 1]++;
                            Fahrtstrecke[Loks[i].Zielbahnhof, Loks[i].Start, 1] += Loks[i].Fahrtzeit * Loks[i].maxVelo;
                            Uturn[Loks[i].Zielbahnhof, Loks[i].Start, 1] += Loks[i].Drehungen;
                            // All remaining GipfelLoks are redirected to the RoyalLok's final
                            // station and take that station's colour.
                            foreach (Lok lok in Loks)
                            {
                                if (lok.GetType().Name == "GipfelLok")
                                {
                                    lok.ZielGleis = neuesZiel;
                                    lok.StrichFarbe = LokFarbe[Array.IndexOf(Lok.Bahnhof, neuesZiel)];
                                    lok.Zielbahnhof = Loks[i].Zielbahnhof;
                                }
                            }
                            Loks.RemoveAt(i);
                            if (szenario == 5 && Loks.Count == 0)
                            {
                                Abbruch = Spielabbruch.Ende;
                                Level = 5;
                            }
                            if (szenario == 1)
                            {
                                // In szenario 1 this blocks the calling thread for 3 seconds
                                // before checking whether the field is empty.
                                Thread.Sleep(3000);
                                Pause5Sec = Loks.Count == 0;
                            }
                            bRoyalTrainStarten = false;
                            bRoyalTrainFaehrt = false;
                            // Any train whose type name is not exactly "Lok" counts as special.
                            foreach (Lok lok in Loks)
                            {
                                if (lok.GetType().Name != "Lok")
                                {
                                    bSonderloksFahren = true;
                                    break;
                                }
                            }
                            // With no special trains left, play returns to the plain scenario at
                            // Level 1.
                            if (!bSonderloksFahren)
                            {
                                szenario = 0;
                                rtSzenario = null;
                                Level = 1;
                            }
                            // This clears the same array the RoyalLok referenced through
                            // inStation.
                            bRoyalInStation[0] = bRoyalInStation[1] = bRoyalInStation[2] = false;
                        }
                    }
                    else
                    {
                        // Reached when the RoyalLok stands in a station before completing three.
                        // Standing in the protest station marks the run as wrong.
                        if (Protestlerbahnhof > -1 && Protestlerbahnhof == j)
                            bwrongTown = true;
                        if (anzahlRoyalDurchStation > 10) // Royal kann durch Falschfahrt nicht zum 11. Bahnhof
                            Abbruch = Spielabbruch.RoyalKommtNichtAn;
                    }
                    inStation = true;
                    break;
                }
            }
            if (bRoyalTrainFaehrt && Loks[i].GetType().Name == "RoyalLok")
                ((RoyalLok)Loks[i]).istImBahnhof = inStation;
            if (Loks.Count > 0)
                foreach (Lok royal in Loks)
                {
                    if (royal.GetType().Name == "RoyalLok")
                    {
                        if (Kommentar == " ") Kommentar = "";
                        // Once the RoyalLok moves off at speed, a non-empty Kommentar becomes " ",
                        // and on the next tick " " becomes "". The text therefore clears over two
                        // ticks.
                        if (((RoyalLok)Loks[i]).ZeitImBahnhof == 0 && Loks[i].aktuelleVelo > 1
                            && Loks[i].anzahlGleise > 0 && Kommentar != "")
                            Kommentar = " ";
                        break;
                    }
                }
        }
        /// <summary>
        /// Ende plays the long clip and every other reason the short one, chosen for language index
        /// 0, 1 or 2.
        /// </summary>
        public void speakGameOver(Spielabbruch abbruch)
        {
            Stream stream = null;
            if (abbruch == Spielabbruch.Ende)
            {
                switch (Sprache.indexSprache)
                {
                    case 0: stream = Properties.Resources.df_GameOver; break;
                    case 1: stream = Properties.Resources.ef_GameOver; break;
                    case 2: stream = Properties.Resources.fg_GameOver; break;
                }
            }
            else
            {
                switch (Sprache.indexSprache)
                {
                    case 0: stream = Properties.Resources.df_GOkurz; break;
                    case 1: stream = Properties.Resources.ef_GOkurz; break;
                    case 2: stream = Properties.Resources.fg_GOkurz; break;
                }
            }
            playSound(stream);
        }
        public void playSound(Stream stream)
        {
            // Rewinding lets the same resource stream be replayed from its start on later calls.
            stream.Position = 0;
            sound.Stream = null;
            sound.Stream = stream;
            sound.Play();
        }
    }
}

/*
 * Holds the fixed data and live state of one switch. The constructor turns a zero-based index nr
 * into nummer = nr + 1 and marks indices below 12 as manual. initialisiereWeiche then loads the
 * two points, the directions and two gleis indices for that index from a hard-coded table. During
 * play LokMotion reads and writes abbiegen, standard, gesperrt and Einfahrt to route each lok.
 * LokaufWeiche reports whether a lok end sits on the switch.
 */
using System.Drawing;

namespace Railway
{
    class Weiche
    {

        // Die einheitliche Breite eines Abschnitts
        // Die Punkte, die als Beginn(Ende) definiert sind, 
        // liegen im Abstand von breite vom Abschnitt entfernt.
        const int breite = 30;


        /// <summary>
        /// LokMotion treats nummer &lt; 13 as manual and indexes Signale and Hebel with nummer - 1,
        /// so nr 0 gives nummer 1 and maps to Signale[0].
        /// </summary>
        public int nummer;      // die Kennung als Nummer
        /// <summary>
        /// The test nr &lt; 12 is the same split as nummer &lt; 13, so typ agrees with the numeric
        /// test LokMotion uses.
        /// </summary>
        public string typ;      // "manuell" oder "rfw"

        // Anfang und Ende der Weiche: drittes Gleis
        public Point Beginn;
        /// <summary>
        /// In every table case Beginn and Ende lie 30 pixels (breite) apart along one axis; for
        /// example, case 0 runs from (204,123) to (234,123).
        /// </summary>
        public Point Ende;

        // Wichtiges für die Berechnung des nächsten Zuges
        public Fahrtrichtung Einfahrt;
        /// <summary>
        /// Cases 3, 4, 6, 8 and 9 pair a diagonal Einfahrt with a straight Ausfahrt; in all other
        /// cases the two are equal.
        /// </summary>
        public Fahrtrichtung Ausfahrt;
        public Fahrtrichtung Biegung;

        public bool besetzt;        // der nächste Zug muss warten, bis die Weiche frei ist
        /// <summary>
        /// LokMotion sets this when a lok that has not yet changed sections nears its start
        /// switch's Beginn, and clears it on that lok's first section change.
        /// </summary>
        public bool gesperrt;       // nur im Betrieb bei RFW: die Weiche soll gestellt werden
                                    // aber der Zug ist noch davor
        public bool standard;       // wesentlich für die langen RFW-Wege: soll der Zug noch in
                                    // die Weiche einfahren (Fall standard) oder über die Weiche
                                    // hinaus aus Sicht der alten Stellung fahren ?
        public bool abbiegen;       // der nächste Zug soll abbiegen

        /// <summary>
        /// An index into Modell.gleis. Manual switches take gleis[kurve] when abbiegen is set; rfw
        /// switches take it when standard is set. Case 14 takes its value from breite, so it is 30.
        /// </summary>
        public int kurve;           // der Beginn des 3. Gleises als Kurve
        /// <summary>
        /// Also a Modell.gleis index, and some switches share one: cases 0 and 1 both use 102,
        /// cases 2 and 6 use 1102, and cases 3 and 8 use 12.
        /// </summary>
        public int gerade;          // der Beginn des 3. Gleises als Gerade

        // -------------------------------------------------------------------------------
        public Weiche(int nr)
        {
            nummer = nr + 1;
            typ = (nr < 12) ? "manuell" : "rfw";
            initialisiereWeiche(nr);
            // It is set only here, so calling initialisiereWeiche again on a live switch keeps its
            // lock state.
            gesperrt = false;

        }
        // -------------------------------------------------------------------------------
        public void initialisiereWeiche(int nr)
        {
            // It is reset first so that any case that omits it ends true; only cases 12, 13 and 15
            // set it false, which sends a lok crossing those switches to gerade.
            standard = true;

            //Gleis number of Kurve, line_number of straight path
            switch (nr)
            {
                // An index outside 0 to 16 changes only standard, leaving a new switch's points at
                // (0,0), its flags false and kurve and gerade at 0.
                default:
                    break;
                case 0:  Beginn = new Point( 204 , 123);
                    Ende = new Point( 234 , 123 );
                    Einfahrt = Fahrtrichtung.rechts;
                    Ausfahrt = Fahrtrichtung.rechts;
                    Biegung = Fahrtrichtung.UntenRechts;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 2;
                    gerade = 102;
                    break;
                case 1: Beginn = new Point( 648 , 123 );
                    Ende = new Point( 618 , 123 );
                    Einfahrt = Fahrtrichtung.links;
                    Ausfahrt = Fahrtrichtung.links;
                    Biegung = Fahrtrichtung.UntenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 3;
                    gerade = 102;
                    break;
                case 2: Beginn = new Point( 248 , 191 );
                    Ende = new Point( 248 , 221 );
                    Einfahrt = Fahrtrichtung.unten;
                    Ausfahrt = Fahrtrichtung.unten;
                    Biegung = Fahrtrichtung.UntenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 6;
                    gerade = 1102;
                    break;
                case 3: Beginn = new Point( 376 , 279 );
                    Ende = new Point( 376 , 309 );
                    Einfahrt = Fahrtrichtung.UntenRechts;
                    Ausfahrt = Fahrtrichtung.unten;
                    Biegung = Fahrtrichtung.UntenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 13;
                    gerade = 12;
                    break;
                case 4: Beginn = new Point( 605 , 279 );
                    Ende = new Point( 605 , 249 );
                    Einfahrt = Fahrtrichtung.ObenLinks;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenRechts;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 16;
                    gerade = 9;
                    break;
                case 5: Beginn = new Point( 855 , 279 );
                    Ende = new Point( 855 , 249 );
                    Einfahrt = Fahrtrichtung.oben;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 18;
                    gerade = 1001;
                    break;
                case 6: Beginn = new Point( 248 , 367 );
                    Ende = new Point( 248 , 337 );
                    Einfahrt = Fahrtrichtung.ObenRechts;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 21;
                    gerade = 1102;
                    break;
                case 7: Beginn = new Point( 437 , 323 );
                    Ende = new Point( 467 , 323 );
                    Einfahrt = Fahrtrichtung.rechts;
                    Ausfahrt = Fahrtrichtung.rechts;
                    Biegung = Fahrtrichtung.UntenRechts;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 22;
                    gerade = 1402;
                    break;
                case 8: Beginn = new Point( 376 , 455 );
                    Ende = new Point( 376 , 425 );
                    Einfahrt = Fahrtrichtung.ObenLinks;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 26;
                    gerade = 12;
                    break;
                case 9: Beginn = new Point( 855 , 455 );
                    Ende = new Point( 855 , 425 );
                    Einfahrt = Fahrtrichtung.ObenLinks;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 29;
                    gerade = 1003;
                    break;
                case 10: Beginn = new Point( 173 , 499 );
                    Ende = new Point( 143 , 499 );
                    Einfahrt = Fahrtrichtung.links;
                    Ausfahrt = Fahrtrichtung.links;
                    Biegung = Fahrtrichtung.ObenRechts;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 31;
                    gerade = 3405;
                    break;
                case 11: Beginn = new Point( 332 , 499 );
                    Ende = new Point( 362 , 499 );
                    Einfahrt = Fahrtrichtung.rechts;
                    Ausfahrt = Fahrtrichtung.rechts;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    abbiegen = false;
                    kurve = 32;
                    gerade = 3402;
                    break;
                // This is the first rfw entry (nummer 13); standard false routes a crossing lok to
                // gleis 501 rather than 35.
                case 12: Beginn = new Point( 44 , 332 );
                    Ende = new Point( 44 , 362 );
                    Einfahrt = Fahrtrichtung.unten;
                    Ausfahrt = Fahrtrichtung.unten;
                    Biegung = Fahrtrichtung.UntenRechts;
                    besetzt = false;
                    standard = false;
                    abbiegen = false;
                    kurve = 35;
                    gerade = 501;
                    break;
                case 13: Beginn = new Point( 855 , 358 );
                    Ende = new Point( 855 , 328 );
                    Einfahrt = Fahrtrichtung.oben;
                    Ausfahrt = Fahrtrichtung.oben;
                    Biegung = Fahrtrichtung.ObenRechts;
                    besetzt = false;
                    standard = false;
                    abbiegen = false;
                    kurve = 36;
                    gerade = 1002;
                    break;
                // Cases 14 and 16 start with abbiegen equal to standard, which is the value
                // LokMotion restores once a lok has left its start switch.
                case 14: Beginn = new Point( 89 , 499 );
                    Ende = new Point( 59 , 499 );
                    Einfahrt = Fahrtrichtung.links;
                    Ausfahrt = Fahrtrichtung.links;
                    Biegung = Fahrtrichtung.ObenRechts;
                    besetzt = false;
                    standard = true;
                    abbiegen = true;
                    kurve = breite;
                    gerade = 3406;
                    break;
                case 15: Beginn = new Point( 250 , 499 );
                    Ende = new Point( 280 , 499 );
                    Einfahrt = Fahrtrichtung.rechts;
                    Ausfahrt = Fahrtrichtung.rechts;
                    Biegung = Fahrtrichtung.UntenRechts;
                    besetzt = false;
                    standard = false;
                    abbiegen = false;
                    kurve = 37;
                    gerade = 3403;
                    break;
                case 16: Beginn = new Point( 811 , 499 );
                    Ende = new Point( 841 , 499 );
                    Einfahrt = Fahrtrichtung.rechts;
                    Ausfahrt = Fahrtrichtung.rechts;
                    Biegung = Fahrtrichtung.ObenLinks;
                    besetzt = false;
                    standard = true;
                    abbiegen = true;
                    kurve = 33;
                    gerade = 3401;
                    break;
            }

        }
        // -------------------------------------------------------------------------------
        public bool LokaufWeiche(Point beginnLok, Point endeLok)
        {
            // Ist die Lok auf der Weiche ?
            bool lokaufweiche = false;
            // An end counts only when it is strictly within breite of both Beginn and Ende. For
            // case 0, the midpoint (219,123) is 15 from each point and counts, but Beginn itself
            // is 30 from Ende and does not.
            if (Punkte.pAbstand(beginnLok, this.Beginn) < breite && Punkte.pAbstand(beginnLok, this.Ende) < breite)
                lokaufweiche = true;
            // The other end is tested the same way, and either end alone is enough; a miss here
            // never clears a hit from the first test.
            if (Punkte.pAbstand(endeLok, this.Beginn) < breite && Punkte.pAbstand(endeLok, this.Ende) < breite)
                lokaufweiche = true;
            return lokaufweiche;
        }
        
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Railway
{
    /// <summary>
    /// Moves all locomotives one tick at a time. It first tests every pair for collision, then
    /// advances each locomotive and writes its state to the log.
    /// </summary>
    class LokMotion
    {
        Anlage Modell;
        Signal[] Signale;
        Kontrolle[] Hebel;
        public LokMotion(Anlage Modell, Signal[] Signale, Kontrolle[] Hebel)
        {
            this.Modell = Modell;
            this.Signale = Signale;
            this.Hebel = Hebel;
        }
        /// <summary>
        /// Returns keinAbbruch, Kollision on the first colliding pair, or RoyalStoppt when the
        /// royal locomotive comes to a halt. gleis is always 0.
        /// </summary>
        public Spielabbruch bewegeLoks(List<Lok> Loks, bool test, out int gleis)
        {
            Spielabbruch abbruch = Spielabbruch.keinAbbruch;
            gleis = 0;  //dummy
            
            // Fewer than two locomotives cannot collide, so the pair test is skipped.
            if (Loks.Count > 1)
            {
                List<Point> PunkteIDS = new List<Point>();
                List<Point> PunkteJDS = new List<Point>();
                
                //Doppelschleife für Kollisionstest: alle Loks gegen alle anderen Loks vergleichen
                for (int i = 0; i < Loks.Count-1; i++)  //der erste Index darf bis zum letzten Element -1 laufen
                {
                    //für die ID-Schleife werden die 4 Ecken des Abschnittes in ein Array geladen
                    if (Loks[i].Abschnitt.Strecke != GleisRichtung.Kurve)
                        PunkteIDS = Loks[i].bestimmeBereich();
                    // Starting j at i+1 tests each unordered pair exactly once.
                    for (int j = i+1; j < Loks.Count; j++)  //der zweite Index darf bis zum letzten Element laufen
                    {
                        // Fahren beide los ?, sie befinden sich zwar im gleichen Gleis,
                        // aber nur jeweils eine Lok fährt los -> jede einzeln innerhalb des Abschnittes
                        if (Loks[j].aktuelleVelo == 0 && Loks[j].Abschnitt.nummer != Loks[i].Abschnitt.nummer)
                        {
                            // A stopped locomotive on a different section is not tested. Two
                            // locomotives on the same section are still compared even when
                            // stopped.
                            continue;
                        }
                        if (Loks[i].aktuelleVelo == 0 && Loks[j].Abschnitt.nummer != Loks[i].Abschnitt.nummer)
                        {
                            continue;
                        }
                        // das Gleiche für die DS-Schleife
                        if (Loks[j].Abschnitt.Strecke != GleisRichtung.Kurve)
                            PunkteJDS = Loks[j].bestimmeBereich();

                        // die Abstände der Loken untereinander ist mindestens breite-4 (lok)+breite-4 (Luecke) = BGrenze
                        if (Punkte.pAbstand(Loks[i].Position, Loks[j].Position) + Punkte.pAbstand(Loks[i].Position, Loks[j].Ende) < Loks[i].Laenge+4 ||
                            Punkte.pAbstand(Loks[i].Position, Loks[j].Position) + Punkte.pAbstand(Loks[j].Position, Loks[i].Ende) < Loks[i].Laenge+4 || 
                            (Loks[i].abschnitt == Loks[j].abschnitt && Punkte.pAbstand(Loks[i].Mitte, Loks[j].Mitte) < Loks[i].Laenge) ||
                            (Loks[i].Abschnitt.Strecke != GleisRichtung.Kurve && Loks[j].Abschnitt.Strecke != GleisRichtung.Kurve &&
                            (PunkteIDS.Contains(Loks[j].Position) || PunkteIDS.Contains(Loks[j].Ende) ||
                             PunkteJDS.Contains(Loks[i].Position) || PunkteJDS.Contains(Loks[i].Ende) )) ||
                            (Loks[i].Abschnitt.Strecke != GleisRichtung.Kurve && Loks[j].Abschnitt.Strecke == GleisRichtung.Kurve && Punkte.Schnitt(Loks[i].Position, Loks[i].Ende, Loks[j].Position, Loks[j].Ende)) ||
                            (Loks[i].Abschnitt.Strecke == GleisRichtung.Kurve && Loks[j].Abschnitt.Strecke != GleisRichtung.Kurve && Punkte.Schnitt(Loks[j].Position, Loks[j].Ende, Loks[i].Position, Loks[i].Ende)) ||
                            Punkte.eAbstand(Loks[i].Mitte, Loks[j].Mitte) < 16
                            )
                        {
                            // beide Loks werden gedreht: in der Kurve um 90°, im geraden Gleis auf 45°
                            if (Loks[i].Abschnitt.Strecke == GleisRichtung.Kurve)
                            {
                                // In a curve the angle turns by 90 degrees, or by doubling minus
                                // 90 when counter-clockwise. On straight track it is set to plus
                                // or minus 45 degrees, which tilts the drawing to show the crash.
                                if (Loks[i].clockwise)
                                    Loks[i].Winkel = Loks[i].Winkel - 90;
                                else
                                    Loks[i].Winkel = 2 * Loks[i].Winkel - 90;
                            }
                            else
                            {
                                Loks[i].Winkel = (Loks[i].clockwise) ? 45 : -45;
                            }
                            if (Loks[j].Abschnitt.Strecke == GleisRichtung.Kurve)
                            {
                                if (Loks[j].clockwise)
                                    Loks[j].Winkel = Loks[j].Winkel - 90;
                                else
                                    Loks[j].Winkel = 2 * Loks[j].Winkel - 90;
                            }
                            else
                            {
                                Loks[j].Winkel = (Loks[j].clockwise) ? 45 : -45;
                            }

                            abbruch = Spielabbruch.Kollision;

                            // ist die Kollision oder zu nahe Ankommen im Bahnhof ?
                            // wir müssen die Bahnhofsabschnitte hier handeln
                            KollisionImBahnhof(Loks[i], Loks[j]);

                            // The method returns on the first collision, so no locomotive moves in
                            // this tick and the other pairs go untested.
                            return abbruch;
                        }
                    }
                }        
            }
            // Version 2.0.1c:
            // jetzt versuchen wir alle Züge vorwärts zu bewegen
            // Version 2.0.3: 
            //   Von hinten nach vorn bewegen, beim letzten Zug kann das kürzer ausfallen als
            //   bei 1.Zug, dessen Zeitpunkt vorverlegt wird
            for(int i = Loks.Count -1 ; i>-1; i--)
            {
                // Locomotives are moved from the last to the first.
                TimeSpan dauer = DateTime.Now - Loks[i].Startzeit;
                Loks[i].Laufzeit = (long)dauer.TotalMilliseconds;
                // The wait is 5 seconds for Startweiche 15 and 10 seconds for the others. Between
                // 0.7 s and the wait limit the locomotive stays put unless vorEinfahrt has been
                // cleared.
                int warteZeit = (Loks[i].Startweiche == 15) ? 5 : Konstanten.VerzoegerungBeiEinfahrt;
                if (Loks[i].Laufzeit > 700 && Loks[i].Laufzeit < 1000*warteZeit)
                {
                    // Version 2.0.5: Lok etwas 'früher' starten ?
                    if (Loks[i].vorEinfahrt)
                    {
                        // vorEinfahrt is cleared only while the current time is still before
                        // Einfahrt.
                        if (DateTime.Now.Ticks - Loks[i].Einfahrt.Ticks < 0)
                        {
                            Loks[i].vorEinfahrt = false;
                        }
                    }
                    if (!Loks[i].vorEinfahrt)   // engl. vor = deu. bevor, nicht deu. vor  
                        continue;   // weiter in der for-Schleife
                }

 
                // Beginn des Ausfahrt-Gleises ?
                // dann sind aktiv die Weichen-Strecken-Abschnitte mit Nummern 14 - 16
                if (Loks[i].anzahlGleise == 0 && Punkte.pAbstand(Loks[i].Position, Modell.Weichen[Loks[i].Startweiche].Beginn) < 60 + Loks[i].maxVelo
                    && !Modell.Weichen[Loks[i].Startweiche].gesperrt)
                {
                    // Near its start switch a waiting locomotive locks the switch, sets it against
                    // standard for departure, and runs at full speed.
                    Modell.Weichen[Loks[i].Startweiche].abbiegen = !Modell.Weichen[Loks[i].Startweiche].standard;
                    Modell.Weichen[Loks[i].Startweiche].gesperrt = true;
                    Loks[i].aktuelleVelo = Loks[i].maxVelo;
                }
                // Zug fährt zum ersten Mal los
                if (Loks[i].anzahlGleise == 1)
                {
                    // Abbiegen nur im letzten Stellteil der Weiche
                    if (Loks[i].vorStartweiche)
                    {
                        Loks[i].vorStartweiche = false;
                        // On the first section after the start, the switch is released and set
                        // back to standard.
                        Modell.Weichen[Loks[i].Startweiche].gesperrt = false;
                        Modell.Weichen[Loks[i].Startweiche].abbiegen = Modell.Weichen[Loks[i].Startweiche].standard;
                    }
                    else 
                    // Version 2.0.3: spät auf der Weiche tendiert die Lok zum Drehen; das kann aber erst
                    // stattfinden, wenn die Lok die Kurve verlassen hat, sonst fährt sie auf der Weiche vor und zurück
                    // es geht weiter, wenn der letzte Abschnitt des angefangenen Gleises erreicht wird 
                    // Version 2.0.4: Drehen direkt nach der Weiche verhindern, geht mit Kollision nicht mehr ! 
                    if (Loks[i].sollDrehen && Punkte.pAbstand(Loks[i].Position, Modell.Weichen[Loks[i].Startweiche].Beginn) > 23)
                    {
                        // The turn is delayed until the locomotive is more than 23 pixels past the
                        // switch, so it does not shuttle back and forth on the switch.
                        Loks[i].sollDrehen = false;
                        Loks[i].dreheLok(Modell.gleis[Loks[i].letzterAbschnitt], test);
                    }
                }
                if (Loks[i].aktuelleVelo == 0)
                {
                    // anderen Weichenstellung als zuvor fordert auch bei RFW das eigene Stellen der Weiche
                    if (Loks[i].nextWeiche.nummer < 13)
                    {
                        // Only manual switches, with nummer 1 to 12, have a signal and a lever. At
                        // standstill the switch takes its setting from the signal, and the lever
                        // turns Aquamarine.
                        Loks[i].nextWeiche.abbiegen = Signale[Loks[i].nextWeiche.nummer - 1].Abbiegen;
                        Hebel[Loks[i].nextWeiche.nummer - 1].BackColor = Color.Aquamarine;
                    }

                    // Version 1.5.1 Phase links ausschalten wenn Lok hält
                    if (!(Loks[i].nextWeiche.besetzt) && Loks[i].nextWeiche.abbiegen && Loks[i].Winkel % 90 != 0 ||
                                             !(Loks[i].nextWeiche.abbiegen) && Loks[i].Winkel % 90 == 0)
                    {
                        Loks[i].aktuelleVelo = Loks[i].maxVelo;
                        if (Loks[i].nextWeiche.nummer < 13)
                        {
                            Hebel[Loks[i].nextWeiche.nummer - 1].BackColor = Color.Blue;
                        }
                    }
                }
                else
                {
                    // anderenfalls wird die Lok weiterbewegt
                    berechneLokPosition(Loks[i]);
                    // hält die Königslok? dann wird das Spielende gemeldet
                    if (Loks[i].aktuelleVelo == 0 && Loks[i].GetType() == typeof(RoyalLok))
                    {
                        abbruch = Spielabbruch.RoyalStoppt;
                    }
                }

                // The log line is written only when both neighbouring switches are known and the
                // log file could be opened. It is flushed each time so the log survives a crash.
                if (Loks[i].aktuelleVelo > -1 && Loks[i].lastWeiche != null && Loks[i].nextWeiche != null
                    && LokMotion.protokoll != null)
                {
                    LokMotion.protokoll.WriteLine(i + ", " + Loks[i].aktuelleVelo + ", "
                                + Loks[i].Position.X + ", " + Loks[i].Position.Y + ", "
                                + Loks[i].Ende.X + ", " + Loks[i].Ende.Y + ", " 
                                + Loks[i].abschnitt + ", " 
                                + Loks[i].letzterAbschnitt + ", " + Loks[i].Abschnitt.Strecke.ToString().Substring(0, 3)
                                + ", " + Loks[i].lastWeiche.nummer + ", "
                                + Loks[i].nextWeiche.nummer + ", " + Loks[i].localClockwise + ", "
                                + Loks[i].DeltaWinkel + ","
                                + Loks[i].Farbe.ToString()
                                );
                    LokMotion.protokoll.Flush();
                }
            }
            return abbruch;
        }


        // Positionsberechnung für die Loks
        private void berechneLokPosition(Lok Lok)
        {
            int istPosition = 0;
            // Abstände im Gleis berechnen
            int vonAnfang = Punkte.pAbstand(Lok.Position, (Lok.clockwise) ? Lok.Abschnitt.Ende : Lok.Abschnitt.Start);
            // theoretischer Abstand zur Weiche
            int abstandWeiche = (Lok.Winkel % 90 == 0) ? 44 : 44 + 12;
            Point altePos = Lok.Position;
            // in Kurven von 90°/2 Grad anderenfalls 45 Grad
            if (Lok.Abschnitt.Strecke == GleisRichtung.Kurve)// ist die Lok in einer Kurve ?
            {
                if (Lok.Winkel % 90 == 0)     // Beginn Kurve
                {
                    Lok.WinkelInKurve = Lok.Winkel % 360;
                }

                Lok.Winkel = Lok.Winkel + Lok.DeltaWinkel;
                // In a curve the position is the curve point indexed by the angle travelled,
                // counted in DeltaWinkel steps. Adding 9 and taking modulo 9 keeps negative
                // results in 0 to 8; for example, -2 becomes 7.
                istPosition = ((Lok.Winkel - Lok.WinkelInKurve) % 90) / Lok.DeltaWinkel;
                istPosition = (istPosition+9) % 9;
                
                // Version 1.5: Fehlerkorrektur: eine Lok ist doch etwas zu lang
                if (vonAnfang < Lok.aktuelleVelo+3)
                {
                    Lok.Position = (Lok.clockwise) ? Lok.Abschnitt.Ende : Lok.Abschnitt.Start; 
                }
                else
                    Lok.Position = (Lok.clockwise) ? Lok.Abschnitt.KurvenPunkte[0, istPosition] : 
                                                     Lok.Abschnitt.KurvenPunkte[1, istPosition];
            }
            else
            {
            
                // in geraden Gleisen sowohl horizontal als auch vertikal
                // vom Knotenpunkt einer Kurve oder einer Weiche kommend
                Lok.Position = Punkte.add(Lok.Position, Lok.aktuelleVelo, Lok.DeltaRichtung);

                // Version 1.5: Fehlerkorrektur:
                if (Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Start) < 3)
                {
                    Lok.Position = Lok.Abschnitt.Start;
                }
                else if (Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Ende) < 3)
                {
                    Lok.Position = Lok.Abschnitt.Ende;
                }
            }


        // -------------------------------------
        // aktueller Abschnitt: Gleisbestimmung
        // -------------------------------------
            Lok.gleiswechsel = false;
            int entfernungStart = Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Start);
            int entfernungEnde = Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Ende);
            // Passing either end by at least the track length means the locomotive has left this
            // section.
            if (entfernungStart >= Lok.Abschnitt.gleislaenge || entfernungEnde >= Lok.Abschnitt.gleislaenge)
            {
                Lok.anzahlGleise++;
                Lok.gleiswechsel = true;
                Lok.letzterAbschnitt = Lok.abschnitt;
                GleisRichtung letzteRichtung = Lok.Abschnitt.Strecke;
                bool localClockwise = Lok.clockwise;
                // The angle is normalised to 0 to 359. For example, -45 becomes 315.
                Lok.Winkel = (Lok.Winkel + 360) % 360;
    
                // das neue Gleis bestimmen
                if (Lok.nextWeiche != null && Lok.Richtung == Lok.nextWeiche.Einfahrt)
                {
                    // A manual switch follows abbiegen. An rfw switch follows standard, so the
                    // curve is taken when standard is true.
                    if (Lok.nextWeiche.nummer < 13)   // manuelle Weiche
                    {
                        Lok.Abschnitt = (Lok.nextWeiche.abbiegen) ?
                            Modell.gleis[Lok.nextWeiche.kurve] : Modell.gleis[Lok.nextWeiche.gerade];
                    }
                    else    // rfw
                    {
                        Lok.Abschnitt = (Lok.nextWeiche.standard) ?
                            Modell.gleis[Lok.nextWeiche.kurve] : Modell.gleis[Lok.nextWeiche.gerade];

                    }
                }
                else    // an einer Kurve
                {
                    Lok.Abschnitt = (Lok.clockwise) ? Modell.gleis[Lok.Abschnitt.Nachbar_Ende.Value] :
                        Modell.gleis[Lok.Abschnitt.Nachbar_Start.Value];
                }
 

                entfernungStart = Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Start);
                entfernungEnde = Punkte.pAbstand(Lok.Position, Lok.Abschnitt.Ende);
                // The direction on the new section is clockwise when the locomotive is closer to
                // its start.
                Lok.clockwise = entfernungStart <= entfernungEnde;
                // Version 1.2: die Lok wird vor der Rechnung gedreht
                // die Richtung in Kurven ergibt sich aus dem Winkel

                if (Lok.Abschnitt.Strecke != GleisRichtung.Kurve)
                {
                    // The casts truncate the cosine and sine, so only exact multiples of 90 give a
                    // unit step. At 45 degrees both parts truncate to 0.
                    Lok.DeltaRichtung = new Point((int)Math.Cos(Lok.Winkel * Math.PI / 180),
                                                  -(int)Math.Sin(Lok.Winkel * Math.PI / 180));
                }
                else
                {
                    Lok.bestimmeWinkelrichtung();
                    Lok.WinkelInKurve = Lok.Winkel;
                }

                Lok.bestimmeNeueFahrtrichtung();
                Lok.bestimmeUebergang(letzteRichtung, localClockwise);
                if (Lok.Abschnitt.Strecke == GleisRichtung.Kurve)
                {
                    Lok.Position = (Lok.clockwise) ? Lok.Abschnitt.Start : Lok.Abschnitt.Ende;
                }
                else if (Lok.Abschnitt.Strecke == GleisRichtung.Horizontal)
                {
                    // On straight track, the position is recomputed from the old position so the
                    // step length stays equal to the speed across the section change.
                    Lok.Position = new Point(altePos.X + Lok.DeltaRichtung.X * Lok.aktuelleVelo, Lok.Position.Y);
                }
                else if (Lok.Abschnitt.Strecke == GleisRichtung.Vertikal)
                {
                    Lok.Position = new Point(Lok.Position.X, altePos.Y + Lok.DeltaRichtung.Y * Lok.aktuelleVelo);
                }
                if (Lok.DrehtAufKurvenbeginn)
                {
                    Lok.DrehtAufKurvenbeginn = false;
                    // A locomotive that turned at the start of a curve is pushed forward one
                    // length.
                    Lok.Position = Punkte.add(Lok.Position, Lok.Laenge, Lok.DeltaRichtung);
                }

            }

            // vorausfahrenden Weichenabschnitt bestimmen
            Lok.abschnitt = Lok.Abschnitt.nummer - 1;
            if (Lok.clockwise)
            {   //next : Ausgangsweiche im Uhrzeigersinn
                // nextWeiche and lastWeiche are taken from the section ends in the direction of
                // travel, and become null where there is no switch.
                Lok.nextWeiche = Lok.Abschnitt.Weiche_Ende;
                Lok.lastWeiche = Lok.Abschnitt.Weiche_Start;
            }
            else
            {   //next : Ausgangsweiche gegen den Uhrzeigersinn           
                Lok.nextWeiche = Lok.Abschnitt.Weiche_Start;
                Lok.lastWeiche = Lok.Abschnitt.Weiche_Ende;
            }

            // -----------------------------------------------------
            // Warnung, wenn Lok an die falsche Weiche fährt
            // -----------------------------------------------------
            int abstandWeicheIst = 0;
            if (Lok.nextWeiche != null)
            {
                abstandWeicheIst = Punkte.pAbstand(Lok.nextWeiche.Beginn, Lok.Position);
                // Einfahrt muss in Ausfahrtsrichtung sein
                if (Lok.nextWeiche.Einfahrt != Lok.Richtung)
                {
                    // The locomotive is halted in a band one length wide before the stopping
                    // distance when it approaches a switch against its entry direction and the
                    // point is set against the branch it comes from (abbiegen on a straight, or
                    // not abbiegen on a curve). Double smoke then starts.
                    if (Lok.nextWeiche.abbiegen && Lok.Abschnitt.Typ == Bogen.ohne ||
                        !(Lok.nextWeiche.abbiegen) && Lok.Abschnitt.Typ != Bogen.ohne)
                    {
                        if (abstandWeicheIst < abstandWeiche && abstandWeicheIst > abstandWeiche - Lok.Laenge)
                        {
                            Lok.aktuelleVelo = 0;
                            Lok.doppelrauch = true;
                            // nextRauch is set one step ahead, so the smoke jumps on the very next
                            // moving step.
                            Lok.nextRauch = Lok.anzahlSteps + 1;    // beginnt also unten innerhalb des Stepping
                            Lok.nextDoppelRauch = Lok.anzahlSteps + 4 ;    // hat die doppelte Frequenz des normalen Rauchs
                        }
                    }
                }
            }
            // =================================================
            // Phasensteuerung und Versetzung, wenn frequenz erreicht ist
            if (Lok.aktuelleVelo > 0)
            {
                // anzahlSteps counts moving ticks only. The smoke phase is therefore frozen while
                // the locomotive stands.
                Lok.anzahlSteps++;

                // wenn Zeit ist, versetzen
                if (Lok.nextRauch == Lok.anzahlSteps)
                {
                    // der einzige Zweck von nextRauch ist die Entscheidung zu treffen, ob bzw. wann versetzt werden soll
                    // nextRauch bestimmt also den Zeitpunkt, an dem die Rauchsäule versetzt gemalt werden soll
                    // anzahlSteps ist die Summe aller per Schritt zurückgelegten Wege in Pixel; er ist relativ
                    // Schritte von je einem Pixel sind im clock-tick = 50 ms möglich
                    Lok.nextRauch = Lok.nextRauch + Lok.dampf.frequenz;
                    // Phasen sind "Zwischenporträts": hier sind es Phasen von 0 : 12.5 : 25 : 37.5 : 50 ausgefüllte Kreise
                    Lok.dampf.Phase = (Lok.dampf.Phase + 1) % 5;
                    // Versetzung: wenn die Lok vorwärts fährt ist in der Mitte der Lok das Rauchzentrum
                    // rückwärts fährt sie mit dem Schornstein raus
                    Lok.dampf.Position = (Lok.vorwaerts) ? Lok.Mitte : Lok.Ende;
                }
                // Version 1.5.1 doppelRauch 
                if(Lok.doppelrauch && Lok.nextDoppelRauch == Lok.anzahlSteps)
                {
                    Lok.doppel.Phase = (Lok.doppel.Phase + 1) % 5;
                    Lok.doppel.Position = (Lok.vorwaerts) ? Lok.Mitte : Lok.Ende;
                }
            }
        }
        /// <summary>
        /// When two locomotives collide in the same station, the one further from the station
        /// centre is moved to the nearer station end. Each check needs an exact match on the track
        /// coordinate.
        /// </summary>
        private void KollisionImBahnhof(Lok lok0, Lok lok1)
        {
            // Bahnhof Zeche
            const int ZeY = 363;
            const int ZeX = 128;
            const int ZeL = 79;
            bool lok0ImBahnhof = (lok0.Mitte.X == ZeX && lok0.Mitte.Y > ZeY && lok0.Mitte.Y < ZeY + ZeL);
            bool lok1ImBahnhof = (lok1.Mitte.X == ZeX && lok1.Mitte.Y > ZeY && lok1.Mitte.Y < ZeY + ZeL);
            if (lok0ImBahnhof)
            {
                if (lok1ImBahnhof)
                {
                    int dist1 = Math.Abs(ZeY + ZeL / 2 - lok0.Mitte.Y);
                    int dist2 = Math.Abs(ZeY + ZeL / 2 - lok1.Mitte.Y);
                    if (dist1 > dist2)
                    {
                        if (lok0.Mitte.Y <= ZeY + ZeL / 2)
                            lok0.Position = new Point(ZeX, ZeY);
                        else
                            lok0.Position = new Point(ZeX, ZeY + ZeL);
                    }
                    else
                    {
                        if (lok1.Mitte.Y <= ZeY + ZeL / 2)
                            lok1.Position = new Point(ZeX, ZeY);
                        else
                            lok1.Position = new Point(ZeX, ZeY + ZeL);
                    }
                }
            }
            // Bahnhof Kasseneck
            const int KeX = 548;
            const int KeY = 411;
            const int KeL = 105;
            // In the Kasseneck and Pocahontas stations the track is horizontal. Moving to the far
            // end adds 15 pixels.
            lok0ImBahnhof = (lok0.Mitte.Y == KeY && lok0.Mitte.X > KeX && lok0.Mitte.X < KeX + KeL);
            lok1ImBahnhof = (lok1.Mitte.Y == KeY && lok1.Mitte.X > KeX && lok1.Mitte.X < KeX + KeL);
            if (lok0ImBahnhof)
            {
                if (lok1ImBahnhof)
                {
                    int dist1 = Math.Abs(KeX + KeL / 2 - lok0.Mitte.X);
                    int dist2 = Math.Abs(KeX + KeL / 2 - lok1.Mitte.X);
                    if (dist1 > dist2)
                    {
                        if (lok0.Mitte.X <= KeX + KeL / 2)
                            lok0.Position = new Point(KeX, KeY);
                        else
                            lok0.Position = new Point(KeX + KeL + 15, KeY);
                    }
                    else
                    {
                        if (lok1.Mitte.X <= KeX + KeL / 2)
                            lok1.Position = new Point(KeX, KeY);
                        else
                            lok1.Position = new Point(KeX + KeL + 15, KeY);
                    }
                }
            }
            // Bahnhof Pocahontas
            const int PoX = 676;
            const int PoY = 235;
            const int PoL = 105;
            lok0ImBahnhof = (lok0.Mitte.Y == PoY && lok0.Mitte.X > PoX && lok0.Mitte.X < PoX + PoL);
            lok1ImBahnhof = (lok1.Mitte.Y == PoY && lok1.Mitte.X > PoX && lok1.Mitte.X < PoX + PoL);
            if (lok0ImBahnhof)
            {
                if (lok1ImBahnhof)
                {
                    int dist1 = Math.Abs(PoX + PoL / 2 - lok0.Mitte.X);
                    int dist2 = Math.Abs(PoX + PoL / 2 - lok1.Mitte.X);
                    if (dist1 > dist2)
                    {
                        if (lok0.Mitte.X <= PoX + PoL / 2)
                            lok0.Position = new Point(PoX, PoY);
                        else
                            lok0.Position = new Point(PoX + PoL + 15, PoY);
                    }
                    else
                    {
                        if (lok1.Mitte.X <= PoX + PoL / 2)
                            lok1.Position = new Point(PoX, PoY);
                        else
                            lok1.Position = new Point(PoX + PoL + 15, PoY);
                    }
                }
            }
        }
        // Version 2.1.1 -- log-Fälle protokollieren
        //                  Protokoll in das Klassenobjekt auslagern
        static public StreamWriter protokoll = new Protokoll().protokoll;
    }
}

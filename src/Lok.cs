/*
 * Models one locomotive on the track layout: its front point with derived rear and centre, heading
 * angle and unit step, the section it occupies, and the switches behind and ahead of it. The
 * Position and Richtung setters keep the derived geometry in step, so Winkel has to hold the new
 * heading before Position is assigned. bestimmeUebergang, bestimmeWinkelrichtung and
 * bestimmeNeueFahrtrichtung update turn state as it enters a section. dreheLok reverses it in
 * place and hands over to dreheBeiGleiswechsel when the old rear lies off the current section.
 * zeichneLok renders it each frame with GDI+ transforms and advances its two smoke puffs, and
 * LokImZiel tests arrival at a station's stop points.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace Railway
{
    /// <summary>
    /// Angles are in degrees, counterclockwise from the +x axis on screen: the Position setter puts
    /// the rear below the front at 90, and the Richtung setter maps oben to 90 and unten to 270.
    /// </summary>
    class Lok
    {

        /// <summary>
        /// gleis picks one of five hard-coded start setups, 0 to 4; any other value leaves section,
        /// switch, direction and step at their defaults. maxVelo also picks the target track, so it
        /// must lie between Konstanten.MinimalgeschwindigkeitLok and that minimum plus 2, or the
        /// Bahnhof lookup throws. Position is not set here, so Ende and Mitte stay at (0,0) until
        /// it is.
        /// </summary>
        public Lok(int gleis, int maxVelo, Color Farbe)
        {
            vorEinfahrt = true;
            vorStartweiche = true;
            this.Farbe = Farbe;
            StrichFarbe = Farbe;
            this.maxVelo = maxVelo;
            Winkel = 0;
            anzahlGleise = 0;
            anzahlSteps = 0;
            nextRauch = 4;
            nextDoppelRauch = 8;
            doppelrauch = true;
            clockwise = true;
            vorwaerts = true;
            gleiswechsel = false;
            DrehtAufKurvenbeginn = false;
            sollDrehen = false;
            lastWeiche = null;
            nextWeiche = null;

            // Example: maxVelo equal to the minimum speed gives index 0 and ZielGleis =
            // Bahnhof[0]. The static constructor has filled Bahnhof before any instance is built.
            ZielGleis = Bahnhof[maxVelo - Konstanten.MinimalgeschwindigkeitLok];
            Zielbahnhof = -1;
            counter = 0;
            Start = gleis;

            switch (gleis)
            {
                case 0:
                    abschnitt = 35;
                    Startweiche = 12;
                    // For this diagonal the setter sets DeltaRichtung to (-1,-1) and leaves Winkel
                    // alone; the assignments below then override both, so the step becomes
                    // straight up. Each case relies on assigning Richtung before DeltaRichtung and
                    // Winkel.
                    Richtung = Fahrtrichtung.ObenLinks;
                    letzteRichtung = Fahrtrichtung.rechts;
                    clockwise = false;
                    Winkel = 0;
                    DeltaRichtung = new Point(0, -1);  // hoch
                    DeltaWinkel = 10;

                    break;
                case 1:
                    abschnitt = 36;
                    Startweiche = 13;
                    Richtung = Fahrtrichtung.UntenLinks;
                    letzteRichtung = Fahrtrichtung.links;
                    clockwise = false;
                    Winkel = 180;
                    DeltaRichtung = new Point(0, 1);  // runter
                    DeltaWinkel = 10;
                    break;
                case 2:
                    abschnitt = 3406;
                    Startweiche = 14;
                    Richtung = Fahrtrichtung.rechts;
                    letzteRichtung = Fahrtrichtung.rechts;
                    clockwise = true;
                    Winkel = 0;
                    DeltaRichtung = new Point(1, 0);  // rechts
                    DeltaWinkel = 10;
                    break;
                case 3:
                    // Only this start setup begins with anzahlGleise at -1 instead of 0.
                    anzahlGleise = -1;
                    abschnitt = 38;
                    Startweiche = 15;
                    Richtung = Fahrtrichtung.oben;
                    letzteRichtung = Fahrtrichtung.oben;
                    clockwise = true;
                    Winkel = 90;
                    DeltaRichtung = new Point(0, -1);  // hoch
                    DeltaWinkel = 10;
                    break;
                case 4:
                    abschnitt = 3401;
                    Startweiche = 16;
                    Richtung = Fahrtrichtung.links;
                    letzteRichtung = Fahrtrichtung.links;
                    clockwise = false;
                    Winkel = 180;
                    DeltaRichtung = new Point(-1, 0);  // links
                    DeltaWinkel = -10;
                    break;
            }
            // Speed starts at the maximum; dreheLok resets it to maxVelo the same way.
            aktuelleVelo = maxVelo;
        }

        /// <summary>
        /// Setting the front point recomputes the rear Ende as Laenge units back along Winkel, and
        /// Mitte as the integer midpoint of front and rear. The y term is added because screen y
        /// grows downward: with Winkel 90 the rear lands Laenge pixels below the front, with Winkel
        /// 0 Laenge pixels to its left. The cos and sin products are truncated to int.
        /// </summary>
        public Point Position
        {
            set
            {
                position = value;
                Ende.X = position.X - (int)(Laenge * Math.Cos(Winkel * Math.PI / 180));
                Ende.Y = position.Y + (int)(Laenge * Math.Sin(Winkel * Math.PI / 180));
                Mitte.X = (position.X + Ende.X) / 2;
                Mitte.Y = (position.Y + Ende.Y) / 2;
            }
            get
            {
                return position;
            }
        }

        /// <summary>
        /// The four straight directions set both the unit step and the matching Winkel (rechts 0,
        /// oben 90, links 180, unten 270). The four diagonals set only DeltaRichtung and keep
        /// Winkel, because inside a curve the angle is stepped separately by DeltaWinkel. Any other
        /// value only stores richtung.
        /// </summary>
        public Fahrtrichtung Richtung
        {
            set
            {
                richtung = value;
                if (richtung == Fahrtrichtung.links)
                {
                    DeltaRichtung = new Point(-1, 0);
                    Winkel = 180;
                }
                else if (richtung == Fahrtrichtung.rechts)
                {
                    DeltaRichtung = new Point(1, 0);
                    Winkel = 0;
                }
                else if (richtung == Fahrtrichtung.unten)
                {
                    DeltaRichtung = new Point(0, 1);
                    Winkel = 270;
                }
                else if (richtung == Fahrtrichtung.oben)
                {
                    DeltaRichtung = new Point(0, -1);
                    Winkel = 90;
                }
                else if (richtung == Fahrtrichtung.UntenLinks)
                {
                    DeltaRichtung = new Point(1, 1);
                }
                else if (richtung == Fahrtrichtung.UntenRechts)
                {
                    DeltaRichtung = new Point(-1, 1);
                }
                else if (richtung == Fahrtrichtung.ObenLinks)
                {
                    DeltaRichtung = new Point(-1, -1);
                }
                else if (richtung == Fahrtrichtung.ObenRechts)
                {
                    DeltaRichtung = new Point(1, -1);
                }
            }
            get
            {
                return richtung;
            }
        }

        /// <summary>
        /// Arrived means the current section's nummer is one above ZielGleis and the front or the
        /// rear lies between the two stop points of that station. The stop row is found by locating
        /// ZielGleis in Bahnhof, so ZielGleis must still be one of its values; otherwise IndexOf
        /// gives -1 and the Haltepunkt access throws.
        /// </summary>
        public bool LokImZiel()
        {
            if (Abschnitt.nummer == ZielGleis + 1)
            {
                if (Punkte.liegtZwischen(Haltepunkt[Array.IndexOf(Bahnhof, ZielGleis), 0],
                                        Haltepunkt[Array.IndexOf(Bahnhof, ZielGleis), 1], Position))
                {
                    return true;
                }
                else if (Punkte.liegtZwischen(Haltepunkt[Array.IndexOf(Bahnhof, ZielGleis), 0],
                                        Haltepunkt[Array.IndexOf(Bahnhof, ZielGleis), 1], Ende))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the sign of the per-step angle change for the curve type. For ObenRechts a
        /// heading of exactly 0 (mod 360) gives -10 and any other heading +10; the other three
        /// types test against 0 or 180 in the same way. Non-curve types leave DeltaWinkel
        /// unchanged.
        /// </summary>
        public void bestimmeWinkelrichtung()
        {
            switch (Abschnitt.Typ)
            {
                case Bogen.ObenRechts:
                    DeltaWinkel = (Winkel % 360 == 0 ? -10 : 10);
                    break;
                case Bogen.ObenLinks:
                    DeltaWinkel = (Winkel % 360 == 180 ? 10 : -10);
                    break;
                case Bogen.UntenLinks:
                    DeltaWinkel = (Winkel % 360 == 180 ? -10 : 10);
                    break;
                case Bogen.UntenRechts:
                    DeltaWinkel = (Winkel % 360 == 0 ? 10 : -10);
                    break;
            }
        }

        /// <summary>
        /// Sets the diagonal unit step from the curve type alone; the localClockwise argument does
        /// not change the result, and non-curve types keep the current DeltaRichtung.
        /// </summary>
        public void bestimmeZuwachs(bool localClockwise)
        {
            switch (Abschnitt.Typ)
            {
                case Bogen.ObenRechts:
                    DeltaRichtung = new Point(-1, -1);
                    break;
                case Bogen.ObenLinks:
                    DeltaRichtung = new Point(-1, 1);
                    break;
                case Bogen.UntenLinks:
                    DeltaRichtung = new Point(1, 1);
                    break;
                case Bogen.UntenRechts:
                    DeltaRichtung = new Point(1, -1);
                    break;
            }
        }

        /// <summary>
        /// Stores the current direction in letzteRichtung first, so it survives the change. On a
        /// curve the new diagonal depends on the axis heading and the turn sign: heading 90 with
        /// DeltaWinkel 10 gives ObenLinks, with -10 ObenRechts. A curve heading that is not a
        /// multiple of 90 matches no case and leaves Richtung as it was.
        /// </summary>
        public void bestimmeNeueFahrtrichtung()
        {
            bool DeltaW = (DeltaWinkel == 10);
            letzteRichtung = Richtung;
            if (Abschnitt.Strecke == GleisRichtung.Kurve)
            {
                switch (Winkel % 360)
                {
                    case 0:
                        Richtung = (DeltaW ? Fahrtrichtung.ObenLinks : Fahrtrichtung.UntenRechts);
                        break;
                    case 90:
                        Richtung = (DeltaW ? Fahrtrichtung.ObenLinks : Fahrtrichtung.ObenRechts);
                        break;
                    case 180:
                        Richtung = (DeltaW ? Fahrtrichtung.UntenLinks : Fahrtrichtung.ObenRechts);
                        break;
                    case 270:
                        Richtung = (DeltaW ? Fahrtrichtung.UntenLinks : Fahrtrichtung.UntenRechts);
                        break;
                }
            }
            else
            {
                // Integer division turns the heading into a quadrant index, e.g. 180 / 90 = 2 and
                // 130 / 90 = 1. The cast therefore requires the enum's values 0 to 3 to be the
                // directions for 0, 90, 180 and 270 degrees in that order.
                Richtung = (Fahrtrichtung)(Winkel % 360 / 90);
            }
        }

        /// <summary>
        /// True when the given point is closer than one loco length to this loco's centre, measured
        /// with Punkte.pAbstand.
        /// </summary>
        public bool enthaelt(Point mitte)
        {
            return (Punkte.pAbstand(mitte, Mitte) < Laenge);
        }

        /// <summary>
        /// Lists Laenge points from the front backwards along DeltaRichtung, point n being Position
        /// minus n steps. Front (100,50) with step (1,0) gives (100,50), (99,50) and so on. On a
        /// curve the list stays empty.
        /// </summary>
        public List<Point> bestimmeBereich()
        {
            List<Point> Loklinie = new List<Point>();
            if (Abschnitt.Strecke != GleisRichtung.Kurve)
            {
                for (int n = 0; n < Laenge; n++)
                {
                    Loklinie.Add(new Point(Position.X - n * DeltaRichtung.X, Position.Y - n * DeltaRichtung.Y));
                }
            }
            return Loklinie;
        }

        /// <summary>
        /// Draws the body in a local frame: the Graphics origin is moved near the front and rotated
        /// by the negated heading, because RotateTransform turns clockwise on screen while Winkel
        /// grows counterclockwise. Curve frames and straight frames use different outlines. The
        /// transform is reset before the smoke is drawn, and every pen, brush and path made here is
        /// disposed at the end.
        /// </summary>
        public void zeichneLok(Graphics g)
        {
            // Erzeugen der benötigten Pens und Brushes
            Pen FarbPen = new Pen(Farbe, 2);
            Pen StrichFarbPen = new Pen(StrichFarbe, 2);
            Pen FrontPen = new Pen(Farbe, 3);
            SolidBrush ConnectorBrush = new SolidBrush(Color.Gray);
            SolidBrush SchornsteinBrush = new SolidBrush(Color.Black);
            // The three gradient brushes differ only in their vertical start offset, so each
            // highlight lines up with its outline; the triangular blend fades to the second colour
            // at the midpoint and back.
            LinearGradientBrush FrontBrush = new LinearGradientBrush(new Point(-7, -1), new Point(-7, 15), Color.Black, Color.Silver);
            LinearGradientBrush FrontBrush2 = new LinearGradientBrush(new Point(-7, -2), new Point(-7, 14), Color.Silver, Color.Black);
            LinearGradientBrush FrontBrush3 = new LinearGradientBrush(new Point(-7, -5), new Point(-7, 11), Color.Black, Color.Silver);

            FrontBrush.SetBlendTriangularShape(0.5f, 1f);
            FrontBrush2.SetBlendTriangularShape(0.5f, 1f);
            FrontBrush3.SetBlendTriangularShape(0.5f, 1f);
            GraphicsPath FrontArea;
            GraphicsPath ConnectorArea;
            int NachVorne;
            // Normalises the heading on the loco itself, so drawing also changes Winkel; e.g. -10
            // becomes 350.
            Winkel = (Winkel + 360) % 360;
            int dreheLoko = -Winkel;

            // counter counts frames drawn since the heading last sat on an axis, and it restarts
            // at every axis heading.
            if (Winkel % 90 == 0)
            {
                counter = 0;
            }

            // Curve drawing runs while the heading lies between axes or the section is a curve,
            // which includes the first curve frame while Winkel is still on an axis.
            if (Winkel % 90 != 0 || Abschnitt.Strecke == GleisRichtung.Kurve)
            {
                counter++;
                localClockwise = checkOrientierung();
                bestimmeZuwachs(localClockwise);
                // Sideways offset in pixels for the first frames: counter 1 gives 4-1-1 = 2,
                // counter 2 gives 4-2-0 = 2 because 1/2 is 0 in integer division, counter 3 gives
                // 1, and 4 onward gives 0. counter is at least 1 here, so the division never hits
                // zero.
                NachVorne = (counter < 4 ? 4 - counter - 1 / counter : 0);
                // The first two frames blend the drawn rotation toward the curve. DeltaWinkel / 10
                // is +1 or -1, so Wechsel tilts the body 14 degrees, or Punkte.Winkel20, into or
                // against the turn. From the third frame on the tilt is 14: Winkel 30, DeltaWinkel
                // 10 gives -30 + 14 = -16. Any other Wechsel keeps the plain -Winkel.
                if (counter == 1)
                {
                    if (Wechsel == Uebergang.GeradeInKreis)
                    {
                        dreheLoko = -Winkel;
                    }
                    else if (Wechsel == Uebergang.KreisEindrehend)
                    {
                        dreheLoko = -Winkel + DeltaWinkel / 10 * 14;
                    }
                    else if (Wechsel == Uebergang.KreisWegdrehend)
                    {
                        dreheLoko = -Winkel - DeltaWinkel / 10 * 14;
                    }

                }
                else if (counter == 2)
                {

                    if (Wechsel == Uebergang.GeradeInKreis)
                    {
                        dreheLoko = -Winkel + DeltaWinkel / 10 * Punkte.Winkel20;
                    }
                    else if (Wechsel == Uebergang.KreisEindrehend)
                    {
                        dreheLoko = -Winkel + DeltaWinkel / 10 * 14;
                    }
                    else if (Wechsel == Uebergang.KreisWegdrehend)
                    {
                        dreheLoko = -Winkel;
                    }
                }
                else if (counter > 2)
                {
                    dreheLoko = -Winkel + DeltaWinkel / 10 * 14;
                }

                // The offset NachVorne times (DeltaRichtung.Y, -DeltaRichtung.X) is perpendicular
                // to the step vector; step (1,1) with NachVorne 2 moves the origin by (2,-2).
                if (vorwaerts)
                {
                    g.TranslateTransform(Position.X + NachVorne * DeltaRichtung.Y, Position.Y - NachVorne * DeltaRichtung.X);
                    g.RotateTransform(dreheLoko);
                    // localClockwise picks one of two mirrored outlines. One uses the vertical
                    // band -9..5 with the chimney at y -4, the other -5..9 with it at y 0,
                    // shifting the body four pixels in the local frame.
                    if (localClockwise)
                    {
                        FrontArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -9),
                                                             new Point(0, -9), 
                                                             new Point(0, 5),
                                                             new Point(6 - Laenge, 5)}
                                                             , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});


                        ConnectorArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -9),
                                    new Point(-Laenge, -9), 
                                    new Point(-Laenge, 5),
                                    new Point(6 - Laenge, 5)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});
                        g.FillPath(FrontBrush2, FrontArea);
                        g.DrawLine(StrichFarbPen, new Point(6 - Laenge, -9), new Point(6 - Laenge, 4));
                        g.FillEllipse(SchornsteinBrush, -8, -4, 4, 4);
                    }
                    else
                    {
                        FrontArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -5),
                                                             new Point(0, -5), 
                                                             new Point(0, 9),
                                                             new Point(6 - Laenge, 9)}
                                                             , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});


                        ConnectorArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -5),
                                    new Point(-Laenge, -5), 
                                    new Point(-Laenge, 9),
                                    new Point(6 - Laenge, 9)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});
                        g.FillPath(FrontBrush3, FrontArea);
                        g.DrawLine(StrichFarbPen, new Point(8 - Laenge, 9), new Point(8 - Laenge, -4));
                        g.FillEllipse(SchornsteinBrush, -8, 0, 4, 4);

                    }
                }
                else
                {
                    // Reversed, the frame gets an extra 180 degrees and the body is drawn along
                    // positive x, so the chimney sits Laenge - 8 from the origin. The sideways
                    // shift is 3 - NachVorne, taken with the opposite sign to the forward case.
                    if (localClockwise)
                    {
                        g.TranslateTransform(Position.X - (3 - NachVorne) * DeltaRichtung.Y,
                                             Position.Y + (3 - NachVorne) * DeltaRichtung.X);
                        g.RotateTransform(-Winkel + 180);

                        FrontArea = new GraphicsPath(new Point[]{new Point(6, -9),
                                                             new Point(Laenge, -9), 
                                                             new Point(Laenge, 5),
                                                             new Point(6, 5)}
                                                             , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});


                        ConnectorArea = new GraphicsPath(new Point[]{new Point(6, -9),
                                    new Point(0, -9), 
                                    new Point(0, 5),
                                    new Point(6, 5)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});

                        g.FillPath(FrontBrush2, FrontArea);

                        g.DrawLine(StrichFarbPen, new Point(6, -8), new Point(6, 4));
                        g.FillEllipse(SchornsteinBrush, Laenge - 8, -4, 4, 4);
                    }
                    else
                    {
                        g.TranslateTransform(Position.X - (3 - NachVorne) * DeltaRichtung.Y,
                                             Position.Y + (3 - NachVorne) * DeltaRichtung.X);
                        g.RotateTransform(-Winkel + 180);

                        FrontArea = new GraphicsPath(new Point[]{new Point(6, -5),
                                                             new Point(Laenge, -5), 
                                                             new Point(Laenge, 9),
                                                             new Point(6, 9)}
                                                             , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});


                        ConnectorArea = new GraphicsPath(new Point[]{new Point(6, -5),
                                    new Point(0, -5), 
                                    new Point(0, 9),
                                    new Point(6, 9)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});

                        g.FillPath(FrontBrush3, FrontArea);

                        g.DrawLine(StrichFarbPen, new Point(8, 8), new Point(8, -4));
                        g.FillEllipse(SchornsteinBrush, Laenge - 8, 0, 4, 4);
                    }
                }

                // Both curve cases end with the same order: grey connector fill, then the front
                // frame, then the connector frame, so later strokes sit on top.
                g.FillPath(ConnectorBrush, ConnectorArea);
                g.DrawPath(FrontPen, FrontArea);
                g.DrawPath(FarbPen, ConnectorArea);
            }
            else
            {
                // On a straight with an axis heading the body is a fixed 16 by 14 front box plus a
                // rear connector. Forward, the origin sits 6 pixels beside the front. Reversed, it
                // is also moved Laenge steps back along DeltaRichtung and turned 180 degrees, so
                // the same shapes fall at the other end.
                if (vorwaerts)
                {
                    g.TranslateTransform(Position.X + 6 * DeltaRichtung.Y, Position.Y - 6 * DeltaRichtung.X);
                    g.RotateTransform(-Winkel);
                }
                else
                {
                    g.TranslateTransform(Position.X - 6 * DeltaRichtung.Y - Laenge * DeltaRichtung.X, Position.Y + 6 * DeltaRichtung.X - Laenge * DeltaRichtung.Y);
                    g.RotateTransform(-Winkel + 180);
                }

                FrontArea = new GraphicsPath(new Point[]{new Point(-16, -1),
                                                             new Point(0, -1), 
                                                             new Point(0, 13),
                                                             new Point(-16, 13)}
                                                             , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});

                // The connector band is -1..14 when moving forward with a heading below 180, or
                // backward with 180 or more; otherwise it is -2..13. The front box is the same in
                // both cases.
                if ((vorwaerts && Winkel < 180) || (!vorwaerts && Winkel >= 180))
                {
                    ConnectorArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -1),
                                    new Point(-Laenge, -1), 
                                    new Point(-Laenge, 14),
                                    new Point(6 - Laenge, 14)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});
                }
                else
                {
                    ConnectorArea = new GraphicsPath(new Point[]{new Point(6 - Laenge, -2),
                                    new Point(-Laenge, -2), 
                                    new Point(-Laenge, 13),
                                    new Point(6 - Laenge, 13)}
                                    , new byte[]{(byte)PathPointType.Start, (byte)PathPointType.Line, (byte)PathPointType.Line,
                                                                               (byte)PathPointType.Line});
                }

                g.FillPath(FrontBrush, FrontArea);
                g.FillPath(ConnectorBrush, ConnectorArea);

                g.DrawPath(FrontPen, FrontArea);
                g.DrawPath(FarbPen, ConnectorArea);
                g.DrawLine(StrichFarbPen, new Point(6 - Laenge, 0), new Point(6 - Laenge, 13));
                g.FillEllipse(SchornsteinBrush, -8, 4, 4, 4);
            }

            // Resetting here keeps the smoke in screen coordinates and leaves g untransformed
            // after this call.
            g.ResetTransform();
            // A puff is drawn only while its Phase is above zero. zeichneRauch advances Phase, so
            // a puff shows for phases 1 to 4 and stops once it wraps to 0.
            if (dampf.Phase > 0)
            {
                zeichneRauch(g, dampf);
            }
            if (doppel.Phase > 0)
            {
                zeichneRauch(g, doppel);
            }
            FarbPen.Dispose();
            FrontPen.Dispose();
            StrichFarbPen.Dispose();
            SchornsteinBrush.Dispose();
            ConnectorBrush.Dispose();
            FrontBrush.Dispose();
            FrontBrush3.Dispose();
            FrontBrush2.Dispose();
            ConnectorArea.Dispose();
            FrontArea.Dispose();
        }

        /// <summary>
        /// Draws one puff as a circle of diameter groesse centred on its position plus four
        /// half-size circles around it. With groesse 10 the centre circle spans X-5..X+5, and the
        /// others are 5 wide with left edges at X-2, X-6, X-2 and X+1 after integer division. Phase
        /// then advances by one modulo 5.
        /// </summary>
        private void zeichneRauch(Graphics g, Rauch rDampf)
        {
            SolidBrush myBrush = new SolidBrush(rDampf.farbe);

            g.FillEllipse(myBrush, rDampf.Position.X - rDampf.groesse / 2, rDampf.Position.Y - rDampf.groesse / 2,
                        rDampf.groesse, rDampf.groesse);
            g.FillEllipse(myBrush, rDampf.Position.X - rDampf.groesse / 5, rDampf.Position.Y - 3 * rDampf.groesse / 5,
                        rDampf.groesse / 2, rDampf.groesse / 2);
            g.FillEllipse(myBrush, rDampf.Position.X - 3 * rDampf.groesse / 5, rDampf.Position.Y - rDampf.groesse / 5,
                        rDampf.groesse / 2, rDampf.groesse / 2);
            g.FillEllipse(myBrush, rDampf.Position.X - rDampf.groesse / 5, rDampf.Position.Y + rDampf.groesse / 5,
                        rDampf.groesse / 2, rDampf.groesse / 2);
            g.FillEllipse(myBrush, rDampf.Position.X + rDampf.groesse / 10, rDampf.Position.Y - rDampf.groesse / 5,
                        rDampf.groesse / 2, rDampf.groesse / 2);
            rDampf.Phase = (rDampf.Phase + 1) % 5;
            // When the second puff completes its cycle, doppelrauch is cleared; the main puff has
            // no such flag here.
            if (rDampf == doppel)
            {
                if (rDampf.Phase == 0)
                {
                    doppelrauch = false;
                }
            }
            myBrush.Dispose();
        }

        /// <summary>
        /// Reads the curve's turn sense from the current direction. ObenLinks and UntenLinks curves
        /// count as clockwise only for ObenRechts, and ObenRechts and UntenRechts curves only for
        /// UntenRechts. Non-curve types give false.
        /// </summary>
        private bool checkOrientierung()
        {
            bool locClockwise = true;
            switch (Abschnitt.Typ)
            {
                case Bogen.ObenLinks:
                    locClockwise = (Richtung == Fahrtrichtung.ObenRechts);
                    break;
                case Bogen.ObenRechts:
                    locClockwise = (Richtung == Fahrtrichtung.UntenRechts);
                    break;
                case Bogen.UntenLinks:
                    locClockwise = (Richtung == Fahrtrichtung.ObenRechts);
                    break;
                case Bogen.UntenRechts:
                    locClockwise = (Richtung == Fahrtrichtung.UntenRechts);
                    break;
                default:
                    locClockwise = false;
                    break;
            }
            return locClockwise;
        }

        /// <summary>
        /// Tests whether the rear Ende lies on the current section by summing its distances to the
        /// section's start and end. On a straight the sum must equal gleislaenge exactly, which
        /// holds only on the segment; on a curve up to 6 extra units are allowed. Start (0,0), end
        /// (100,0), length 100 and rear (40,0) give 40 + 60 = 100, so the rear is on the track.
        /// </summary>
        public bool komplettAufGleis(GleisRichtung GR)
        {
            bool aufGleis = false;
            if (GR == GleisRichtung.Kurve)
            {
                if (Punkte.pAbstand(Ende, Abschnitt.Start) + Punkte.pAbstand(Ende, Abschnitt.Ende) <= Abschnitt.gleislaenge + 6)
                {
                    aufGleis = true;
                }
            }
            else
            {
                if (Punkte.pAbstand(Ende, Abschnitt.Start) + Punkte.pAbstand(Ende, Abschnitt.Ende) == Abschnitt.gleislaenge)
                {
                    aufGleis = true;
                }
            }
            return aufGleis;
        }

        /// <summary>
        /// Reverses the loco where it stands: the direction flags, step vector, turn sign and
        /// heading flip, speed returns to maxVelo, and Drehungen is counted. Ende still holds the
        /// old rear at this point, because only the Position setter recomputes it, so the on-track
        /// test and the nearest-point search below work from the old rear.
        /// </summary>
        public void dreheLok(Streckenabschnitt letzterStreckenabschnitt, bool test)
        {
            vorwaerts = !vorwaerts;
            clockwise = !clockwise;
            DeltaRichtung.X = -DeltaRichtung.X;     // um 180° drehen
            DeltaRichtung.Y = -DeltaRichtung.Y;     // um 180° drehen
            DeltaWinkel = -DeltaWinkel;

            Winkel = (Winkel + 180) % 360;
            aktuelleVelo = maxVelo;
            Drehungen++;

            // If the old rear is not fully on the current section, dreheBeiGleiswechsel does the
            // rest, and nothing below runs, including the switch swap.
            bool aufGleis = komplettAufGleis(Abschnitt.Strecke);

            if (!aufGleis)
            {
                dreheBeiGleiswechsel(letzterStreckenabschnitt);
            }
            else
            {
                int reihe = 0;
                int punkt = 0;
                int minAbstand;

                // The KurvenPunkte row is chosen by the already flipped clockwise flag: row 0 for
                // clockwise, row 1 otherwise.
                if (Abschnitt.Strecke == GleisRichtung.Kurve)
                {
                    reihe = (clockwise ? 0 : 1);
                    minAbstand = Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, 0]);
                    // This walks the 9 curve points while they get closer to the old rear and
                    // stops at the first one that gets farther away. punkt is then the nearest
                    // point on that monotone stretch, and the new front is placed there.
                    for (int j = 1; j < 9; j++)
                    {
                        // Example: distances 20, 14, 9 and then 11 stop at j = 3, leaving punkt 2.
                        if (Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, j]) > minAbstand) break;
                        minAbstand = Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, j]);
                        punkt = j;
                    }
                    // Adds nine angle steps with the new sign. WinkelInKurve 180 with DeltaWinkel
                    // 10 becomes 270, and punkt 2 then yields a heading of (270 + 20 + 360) % 360
                    // = 290.
                    WinkelInKurve = WinkelInKurve + 9 * DeltaWinkel;
                    // A heading still on an axis moves back one step off the axis, and
                    // DrehtAufKurvenbeginn records that this case occurred.
                    if (Winkel % 90 == 0)
                    {
                        Winkel = Winkel - DeltaWinkel;
                        DrehtAufKurvenbeginn = true;
                    }
                    else
                    {
                        Winkel = (WinkelInKurve + punkt * DeltaWinkel + 360) % 360;
                    }
                    Position = Abschnitt.KurvenPunkte[reihe, punkt];
                }
                // For an axis heading the old rear becomes the new front. Position receives a copy
                // of Ende, and the setter then computes the new rear from the reversed heading.
                if (Winkel % 90 == 0)
                {
                    Position = Ende;
                }
                // The old direction is kept before reversing, and the last and next switches trade
                // places because the track ahead was the track behind.
                letzteRichtung = Richtung;
                Richtung = dreheFahrtrichtung(Richtung);
                Weiche zwischen = nextWeiche;
                nextWeiche = lastWeiche;
                lastWeiche = zwischen;
            }

        }

        /// <summary>
        /// Completes a reversal whose old rear lies on the previous section. It moves the loco back
        /// onto letzterStreckenabschnitt and updates abschnitt and letzterAbschnitt to match.
        /// dreheLok has already flipped the heading, step vector, turn sign and clockwise flag
        /// before this runs. Two straights, a current curve after a straight, and a previous curve
        /// each take their own branch.
        /// </summary>
        public void dreheBeiGleiswechsel(Streckenabschnitt letzterStreckenabschnitt)
        {
            GleisRichtung AktGR = Abschnitt.Strecke;
            GleisRichtung letztGR = letzterStreckenabschnitt.Strecke;
            // DrehRichtung wird zwischengelagert, denn er wird nach der Drehung umgekehrt. 
            Fahrtrichtung fRichtung = letzteRichtung;
            int minAbstand = 0;

            int reihe = 0;
            int punkt = 0;

            if (AktGR != GleisRichtung.Kurve && letztGR != GleisRichtung.Kurve)
            {
                // bei geraden Abschnitten reicht es, die Lok zu drehen und den nächst tieferen Abschnitt (wg. Belegung) auf den 
                // aktuellen (also den gerade alten) zu setzen.
                Position = Ende;
                // abschnitt is not changed in this branch; only letzterAbschnitt receives its
                // value.
                Abschnitt = letzterStreckenabschnitt;
                letzterAbschnitt = abschnitt;
                Richtung = dreheFahrtrichtung(Richtung);
            }
            else if (AktGR == GleisRichtung.Kurve && letztGR != GleisRichtung.Kurve)
            {
                // ausgehend von einem Bogen wird an einem geraden Abschnitt gedreht:
                // Position muss auf den letztenAbschnitt umgerechnet werden.
                if (letztGR == GleisRichtung.Horizontal)
                {
                    // A horizontal previous section keeps the old rear's x and takes the section's
                    // y, so the front is projected onto that track line. A vertical one keeps y
                    // and takes the section's x. Winkel is already reversed, so the setter builds
                    // the new rear from the reversed heading.
                    Position = new Point(Ende.X, letzterStreckenabschnitt.Start.Y);
                }
                else
                {
                    Position = new Point(letzterStreckenabschnitt.Start.X, Ende.Y);
                }

                // Abschnitt muss letzter Abschnitt sein, da sonst der Bogen nicht korrekt abgefahren wird.
                Abschnitt = letzterStreckenabschnitt;
                // Vorüberlegung: klar ist, welche Belegung der letzteAbschnitt hatte (= abschnitt), es kann aber durchaus 
                // noch einen anderen darunter geben, der jetzt wirklich noch befahren wird. 
                // Damit bei einem Rückwärtsbogen die Drehung auf dem letzten Abschnitt stattfindet,
                // muss man den vorletzten Abschnitt nehmen: 
                letzterAbschnitt = abschnitt;
                // abschnitt is kept one below the section's nummer, the same offset LokImZiel uses
                // between ZielGleis and nummer.
                abschnitt = Abschnitt.nummer - 1;
                // Both directions reverse: the current one becomes the last, and the reverse of
                // the saved previous direction becomes the new one.
                letzteRichtung = dreheFahrtrichtung(Richtung);
                Richtung = dreheFahrtrichtung(fRichtung);
                // The next switch is whichever end switch of the section was not the last one
                // passed.
                nextWeiche = (lastWeiche == Abschnitt.Weiche_Start ? Abschnitt.Weiche_Ende : Abschnitt.Weiche_Start);
                // clockwise is true when the front is right of the rear on a horizontal section,
                // or above it on a vertical one; front (120,50) with rear (90,50) gives true.
                clockwise = (Abschnitt.Strecke == GleisRichtung.Horizontal && Position.X > Ende.X || Abschnitt.Strecke == GleisRichtung.Vertikal && Position.Y < Ende.Y);
            }
            else if (letztGR == GleisRichtung.Kurve)
            {
                // ein Bogen liegt letzterAbschnitt auf einem geriden Gleis
                Abschnitt = letzterStreckenabschnitt;
                // Clockwise here means the front is nearer the curve's start than its end. Row 0
                // of KurvenPunkte is then used, and the nearest-point walk is the one dreheLok
                // uses.
                clockwise = (Punkte.pAbstand(Position, Abschnitt.Start) < Punkte.pAbstand(Position, Abschnitt.Ende));

                reihe = (clockwise ? 0 : 1);
                minAbstand = Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, 0]);
                for (int j = 1; j < 9; j++)
                {
                    if (Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, j]) > minAbstand) break;
                    minAbstand = Punkte.pAbstand(Ende, Abschnitt.KurvenPunkte[reihe, j]);
                    punkt = j;
                }
                Position = Abschnitt.KurvenPunkte[reihe, punkt];

                // Reversing on a curve turns the in-curve angle by 180 degrees; coming from a
                // straight, the current heading is taken over.
                WinkelInKurve = (AktGR == GleisRichtung.Kurve ? (WinkelInKurve + 180) % 360 : Winkel % 360);
                DeltaWinkel = (clockwise ? -10 : 10);
                // Example: WinkelInKurve 90, punkt 3, clockwise (DeltaWinkel -10) gives (90 - 30 +
                // 360) % 360 = 60.
                Winkel = (WinkelInKurve + punkt * DeltaWinkel + 360) % 360;

                letzterAbschnitt = abschnitt;
                abschnitt = Abschnitt.nummer - 1;
                letzteRichtung = dreheFahrtrichtung(Richtung);
                Richtung = dreheFahrtrichtung(fRichtung);
                nextWeiche = (lastWeiche == Abschnitt.Weiche_Start ? Abschnitt.Weiche_Ende : Abschnitt.Weiche_Start);
            }

        }

        /// <summary>
        /// Maps each of the eight directions to its opposite, e.g. UntenLinks to ObenRechts; a
        /// value outside those eight yields rechts.
        /// </summary>
        public Fahrtrichtung dreheFahrtrichtung(Fahrtrichtung FR)
        {
            Fahrtrichtung newFR = Fahrtrichtung.rechts;
            if (FR == Fahrtrichtung.links)
            {
                newFR = Fahrtrichtung.rechts;
            }
            else if (FR == Fahrtrichtung.rechts)
            {
                newFR = Fahrtrichtung.links;
            }
            else if (FR == Fahrtrichtung.oben)
            {
                newFR = Fahrtrichtung.unten;
            }
            else if (FR == Fahrtrichtung.unten)
            {
                newFR = Fahrtrichtung.oben;

            }
            else if (FR == Fahrtrichtung.UntenLinks)
            {
                newFR = Fahrtrichtung.ObenRechts;
            }
            else if (FR == Fahrtrichtung.UntenRechts)
            {
                newFR = Fahrtrichtung.ObenLinks;

            }
            else if (FR == Fahrtrichtung.ObenLinks)
            {
                newFR = Fahrtrichtung.UntenRechts;
            }
            else if (FR == Fahrtrichtung.ObenRechts)
            {
                newFR = Fahrtrichtung.UntenLinks;
            }
            return newFR;
        }

        /// <summary>
        /// Classifies the change from section type GR to the current Abschnitt's type: straight
        /// into curve, curve into straight, straight into straight, or curve into curve. For curve
        /// into curve, clock equal to clockwise gives KreisEindrehend and a mismatch
        /// KreisWegdrehend. zeichneLok reads Wechsel to tilt the body during the first two curve
        /// frames.
        /// </summary>
        public void bestimmeUebergang(GleisRichtung GR, bool clock)
        {
            if ((GR != GleisRichtung.Kurve) && (Abschnitt.Strecke == GleisRichtung.Kurve))
            {
                Wechsel = Uebergang.GeradeInKreis;
            }
            else if ((GR == GleisRichtung.Kurve) && (Abschnitt.Strecke != GleisRichtung.Kurve))
            {
                Wechsel = Uebergang.KreisInGerade;
            }
            else if ((GR == GleisRichtung.Kurve) && (Abschnitt.Strecke == GleisRichtung.Kurve))
            {
                if (clock == clockwise)
                {
                    Wechsel = Uebergang.KreisEindrehend;
                }
                else
                {
                    Wechsel = Uebergang.KreisWegdrehend;
                }
            }
            else
            {
                Wechsel = Uebergang.GeradeInGerade;
            }
        }

        /// <summary>
        /// Fills the shared station tables once, before any instance exists, so the constructor's
        /// Bahnhof lookup finds them. Row i of Haltepunkt holds the two stop points for Bahnhof[i];
        /// LokImZiel relies on that alignment, so both arrays must change together.
        /// </summary>
        static Lok()
        {

            Bahnhof = new int[] { 23, 28, 17 };
            Haltepunkt = new Point[3, 2] { { new Point(128, 390), new Point(128, 415) },
                                            { new Point(575, 411), new Point(625, 411) },
                                            { new Point(703, 235), new Point(754, 235) }
                                        };
        }

        private Point position;
        /// <summary>
        /// Rear point; written by the Position setter, and readable and writable directly.
        /// </summary>
        public Point Ende;
        /// <summary>
        /// Midpoint of front and rear, also set by the Position setter; enthaelt measures from it.
        /// </summary>
        public Point Mitte;
        public readonly int Laenge = Konstanten.LaengeLok;
        /// <summary>
        /// Unit step per move; every value assigned in this class has components of -1, 0 or 1.
        /// </summary>
        public Point DeltaRichtung;
        /// <summary>
        /// Heading in degrees. zeichneLok normalises it to 0..359, but other updates here can leave
        /// it outside that range for a while, e.g. 0 minus 10.
        /// </summary>
        public int Winkel;
        public int WinkelInKurve;
        /// <summary>
        /// Per-step angle change, +10 or -10 in every value assigned here; reversal negates it.
        /// </summary>
        public int DeltaWinkel;
        public int Startweiche;
        public Point[,] KurvenPunkte = new Point[2, 9];
        public static readonly int[] Bahnhof;
        public static readonly Point[,] Haltepunkt;
        public int Zielbahnhof;
        public int ZielGleis;
        public int Start;
        public int Belegung;
        public int Drehungen;
        public int Fahrtzeit;
        /// <summary>
        /// Section index, kept one below Abschnitt.nummer by the reversal code.
        /// </summary>
        public int abschnitt;
        public int letzterAbschnitt;
        public Streckenabschnitt Abschnitt;
        public Uebergang Wechsel;
        public int anzahlGleise;
        public int anzahlSteps;
        public int nextRauch;
        public int nextDoppelRauch;
        public bool doppelrauch;
        /// <summary>
        /// Two smoke puffs; zeichneLok draws each while its Phase is above zero.
        /// </summary>
        public Rauch dampf = new Rauch(30);
        public Rauch doppel = new Rauch(2);
        /// <summary>
        /// Flipped on each reversal; dreheBeiGleiswechsel recomputes it from the front and rear
        /// positions.
        /// </summary>
        public bool clockwise;
        /// <summary>
        /// Set by zeichneLok on each curve frame from checkOrientierung, to choose the mirrored
        /// outline.
        /// </summary>
        public bool localClockwise;
        public bool gleiswechsel;
        public bool vorwaerts;
        public bool DrehtAufKurvenbeginn;
        public bool sollDrehen;
        private Fahrtrichtung richtung;
        public Fahrtrichtung letzteRichtung;
        public int maxVelo;
        public int aktuelleVelo;
        /// <summary>
        /// lastWeiche and nextWeiche trade places when dreheLok reverses on the same section.
        /// </summary>
        public Weiche lastWeiche;
        public Weiche nextWeiche;
        public DateTime Einfahrt;
        public bool vorEinfahrt;
        public bool vorStartweiche;
        public Color Farbe;
        public Color StrichFarbe;
        public DateTime Startzeit;
        /// <summary>
        /// Frames drawn since the heading last sat on an axis; zeichneLok uses it for the entry
        /// tilt and the sideways offset.
        /// </summary>
        public int counter;
        public long Laufzeit;
    }
}

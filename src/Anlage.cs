using System.Collections.Generic;
using System.Drawing;

namespace Railway
{
    /// <summary>
    /// The track layout: the sections, keyed so that gleis[k].nummer == k + 1, and the 17 points.
    /// </summary>
    class Anlage
    {
        public Dictionary<int, Streckenabschnitt> gleis = new Dictionary<int, Streckenabschnitt>();
        public Weiche[] Weichen = new Weiche[17];
        const int ohne = -1;

        public Anlage()
        {
            for (int i = 0; i < Weichen.Length; i++) Weichen[i] = new Weiche(i);
            // Die Kurvenpunkte jedes Bogens entstehen aus den Standardkurvenpunkten.
            Punkte.berechneStandardKurvenpunkte();

            // Bögen: Schlüssel, Typ, Mittelpunkt, Weiche am Start / Ende, Nachbar am Start / Ende
            Kurve(0, Bogen.ObenLinks, 88, 167, ohne, ohne, 502, 101);
            Kurve(4, Bogen.ObenRechts, 811, 167, ohne, ohne, 103, 1001);
            Kurve(2, Bogen.ObenRechts, 204, 167, 0, ohne, 101, 1101);
            Kurve(3, Bogen.ObenLinks, 649, 167, ohne, 1, 9, 103);
            Kurve(18, Bogen.ObenRechts, 811, 279, ohne, 5, 17, 1002);
            Kurve(36, Bogen.ObenLinks, 899, 358, 13, ohne, 1003, null);
            Kurve(6, Bogen.UntenLinks, 292, 191, ohne, 2, 7, 1101);
            Kurve(8, Bogen.ObenRechts, 332, 279, ohne, 3, 7, 12);
            Kurve(13, Bogen.UntenLinks, 420, 279, ohne, 3, 1401, 8);
            Kurve(15, Bogen.UntenRechts, 561, 279, 4, ohne, 9, 1402);
            Kurve(16, Bogen.ObenLinks, 649, 279, 4, ohne, 15, 17);
            Kurve(22, Bogen.ObenRechts, 437, 367, 7, ohne, 1401, 27);
            Kurve(27, Bogen.UntenLinks, 525, 367, ohne, ohne, 28, 22);
            Kurve(29, Bogen.ObenRechts, 811, 455, ohne, 9, 28, 33);
            Kurve(33, Bogen.UntenRechts, 811, 455, 9, 16, 1003, 3402);
            Kurve(32, Bogen.UntenRechts, 332, 455, 8, 11, 12, 3403);
            Kurve(26, Bogen.ObenRechts, 332, 455, ohne, 8, 19, 32);
            Kurve(20, Bogen.UntenLinks, 292, 367, ohne, 6, 19, 1102);
            Kurve(21, Bogen.ObenRechts, 204, 367, ohne, 6, 24, 20);
            Kurve(25, Bogen.ObenLinks, 172, 367, ohne, ohne, 23, 24);
            Kurve(31, Bogen.UntenLinks, 172, 455, 10, ohne, 3404, 23);
            Kurve(30, Bogen.UntenLinks, 88, 455, 14, ohne, 3405, 501);
            Kurve(37, Bogen.ObenRechts, 250, 543, 15, ohne, 3404, 38);
            Kurve(35, Bogen.UntenRechts, 0, 332, 12, ohne, 502, null);

            // Geraden: Schlüssel, Richtung, Start, Ende, Weiche am Start / Ende, Nachbar am Start / Ende
            Gerade(101, GleisRichtung.Horizontal, 88, 123, 204, 123, ohne, 0, 0, 102);
            Gerade(102, GleisRichtung.Horizontal, 204, 123, 649, 123, 0, 1, 101, 103);
            Gerade(103, GleisRichtung.Horizontal, 649, 123, 811, 123, 1, ohne, 102, 4);
            Gerade(9, GleisRichtung.Vertikal, 605, 279, 605, 167, 4, ohne, 15, 3);
            Gerade(1001, GleisRichtung.Vertikal, 855, 279, 855, 167, 5, ohne, 1002, 4);
            Gerade(1002, GleisRichtung.Vertikal, 855, 358, 855, 279, 13, 5, 1003, 1001);
            Gerade(1003, GleisRichtung.Vertikal, 855, 455, 855, 358, 9, 13, 33, 1002);
            Gerade(17, GleisRichtung.Horizontal, 649, 235, 811, 235, ohne, ohne, 16, 18);
            Gerade(1101, GleisRichtung.Vertikal, 248, 191, 248, 167, 2, ohne, 1102, 2);
            Gerade(1102, GleisRichtung.Vertikal, 248, 367, 248, 191, 6, 2, 20, 1101);
            Gerade(7, GleisRichtung.Horizontal, 292, 235, 332, 235, ohne, ohne, 6, 8);
            Gerade(12, GleisRichtung.Vertikal, 376, 455, 376, 279, 8, 3, 32, 8);
            Gerade(1401, GleisRichtung.Horizontal, 420, 323, 437, 323, ohne, 7, 13, 1402);
            Gerade(1402, GleisRichtung.Horizontal, 437, 323, 561, 323, 7, ohne, 1401, 15);
            Gerade(28, GleisRichtung.Horizontal, 525, 411, 811, 411, ohne, ohne, 27, 29);
            Gerade(19, GleisRichtung.Horizontal, 292, 411, 332, 411, ohne, ohne, 20, 26);
            Gerade(24, GleisRichtung.Horizontal, 172, 323, 204, 323, ohne, ohne, 25, 21);
            Gerade(23, GleisRichtung.Vertikal, 128, 455, 128, 367, ohne, ohne, 31, 25);
            Gerade(3401, GleisRichtung.Horizontal, 811, 499, 900, 499, 16, ohne, 3402, null);
            Gerade(3402, GleisRichtung.Horizontal, 332, 499, 811, 499, 11, 16, 3403, 33);
            Gerade(3403, GleisRichtung.Horizontal, 250, 499, 332, 499, 15, 11, 3404, 3402);
            Gerade(3404, GleisRichtung.Horizontal, 172, 499, 250, 499, 10, 15, 3405, 3403);
            Gerade(3405, GleisRichtung.Horizontal, 88, 499, 172, 499, 14, 10, 30, 3404);
            Gerade(3406, GleisRichtung.Horizontal, 0, 499, 88, 499, ohne, 14, null, 3405);
            Gerade(38, GleisRichtung.Vertikal, 294, 600, 294, 543, ohne, ohne, null, 37);
            Gerade(501, GleisRichtung.Vertikal, 44, 455, 44, 332, ohne, 12, 30, 502);
            Gerade(502, GleisRichtung.Vertikal, 44, 332, 44, 167, 12, ohne, 501, 0);
        }

        private void Kurve(int k, Bogen typ, int mx, int my, int weicheStart, int weicheEnde, int? nachbarStart, int? nachbarEnde)
        {
            Point[,] vorlage = null;
            switch (typ)
            {
                case Bogen.ObenRechts: vorlage = Punkte.StandardKurvenpunkteOR; break;
                case Bogen.ObenLinks: vorlage = Punkte.StandardKurvenpunkteOL; break;
                case Bogen.UntenLinks: vorlage = Punkte.StandardKurvenpunkteUL; break;
                case Bogen.UntenRechts: vorlage = Punkte.StandardKurvenpunkteUR; break;
            }
            Streckenabschnitt s = neuerAbschnitt(k, GleisRichtung.Kurve, weicheStart, weicheEnde, nachbarStart, nachbarEnde);
            s.Typ = typ;
            s.Mittelpunkt = new Point(mx, my);
            for (int r = 0; r < 2; r++)
                for (int i = 0; i < 9; i++)
                    s.KurvenPunkte[r, i] = new Point(mx + vorlage[r, i].X, my + vorlage[r, i].Y);
            // Row 0 begins at Start, row 1 at Ende; both ends lie Kurvenradius from the centre.
            s.Start = s.KurvenPunkte[0, 0];
            s.Ende = s.KurvenPunkte[1, 0];
            s.gleislaenge = Punkte.pAbstand(s.Start, s.Ende);
        }

        private void Gerade(int k, GleisRichtung richtung, int x1, int y1, int x2, int y2, int weicheStart, int weicheEnde, int? nachbarStart, int? nachbarEnde)
        {
            Streckenabschnitt s = neuerAbschnitt(k, richtung, weicheStart, weicheEnde, nachbarStart, nachbarEnde);
            s.Typ = Bogen.ohne;
            s.Start = new Point(x1, y1);
            s.Ende = new Point(x2, y2);
            s.gleislaenge = Punkte.pAbstand(s.Start, s.Ende);
        }

        private Streckenabschnitt neuerAbschnitt(int k, GleisRichtung richtung, int weicheStart, int weicheEnde, int? nachbarStart, int? nachbarEnde)
        {
            Streckenabschnitt s = new Streckenabschnitt();
            s.nummer = k + 1;
            s.Strecke = richtung;
            s.Weiche_Start = (weicheStart == ohne) ? null : Weichen[weicheStart];
            s.Weiche_Ende = (weicheEnde == ohne) ? null : Weichen[weicheEnde];
            s.Nachbar_Start = nachbarStart;
            s.Nachbar_Ende = nachbarEnde;
            gleis[k] = s;
            return s;
        }
    }
}

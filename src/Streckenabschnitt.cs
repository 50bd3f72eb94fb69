using System.Drawing;

namespace Railway
{
    /// <summary>
    /// One section of track. "clockwise" runs from Start to Ende: on a horizontal section Start is
    /// the left end, on a vertical one the bottom end. A curve is a quarter circle of radius
    /// Kurvenradius around Mittelpunkt, Typ its quadrant; row 0 of KurvenPunkte runs from Start to
    /// Ende, row 1 back.
    /// </summary>
    class Streckenabschnitt
    {
        public int nummer;
        public GleisRichtung Strecke;
        public Bogen Typ;
        public Point Start;
        public Point Ende;
        public Point Mittelpunkt;
        public int gleislaenge;
        public Point[,] KurvenPunkte = new Point[2, 9];
        public Weiche Weiche_Start;
        public Weiche Weiche_Ende;
        public int? Nachbar_Start;
        public int? Nachbar_Ende;
    }
}

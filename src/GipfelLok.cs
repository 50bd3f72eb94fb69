using System.Drawing;

namespace Railway
{
    /// <summary>
    /// The diplomats' train: white, speed level 6. It has no station until the royal train has
    /// made its last stop; Regie then gives it ZielGleis, Zielbahnhof and StrichFarbe.
    /// </summary>
    class GipfelLok : Lok
    {
        public GipfelLok(int startgleis) : base(startgleis, 6, Color.White)
        {
            // noch kein Ziel: wie ein Protestler ohne Bahnhof
            ZielGleis = -1;
            StrichFarbe = Farbe;
        }
    }
}

using System.Drawing;

namespace Railway
{
    /// <summary>
    /// Smoke puff with five phases. Phase 0 keeps diameter 0 and a default colour, so it draws
    /// nothing.
    /// </summary>
    class Rauch
    {
        const int minimumDurchmesser = 12;  // malen füllt links/rechts /oben/unten
        public Point Position;          //  + 1 Pixel
        public int frequenz;            // Anzahl der Pixel, bevor Phase getauscht wird
        public Color farbe;             // siehe Rauchfarben
        public int groesse;             // siehe durchmesser
        public int[] durchmesser = new int[5];  // über 5 Phasen mit steigendem Durchmesser
        public Color[] Rauchfarben = new Color[5];  // der Durchmesser ist das Maß, die Farbe darf als Dampf/Rauch unterschiedlich dargestellt werden
        private int phase;

        public Rauch(int frequenz)
        {
            this.frequenz = frequenz;
            for(int i = 0; i < 4; i++)
            {
                // Phases 1 to 4 get diameters 12, 14, 16, 18. Alpha falls from 250 to 205 while
                // the grey brightens from 100 to 250.
                durchmesser[i+1] = minimumDurchmesser + 2 * i;
                Rauchfarben[i+1] = Color.FromArgb(250 - 15 * i , 100 + 50*i, 100 + 50* i ,100 + 50 * i);
            }
        }
        public int Phase
        {
            get
            { return phase; }
            set
            {
                // Setting Phase updates the size and colour together. A value outside 0 to 4
                // throws.
                groesse = durchmesser[value]; farbe = Rauchfarben[value]; phase = value;
            }
        }
    }
}

/*
 * A Lok that passes 7 and Sienna to the base constructor and also tracks station visits. The
 * inStation setter replaces the flag array and recounts erreichteStations, so the count stays in
 * step only when flags are assigned through it.
 */
using System.Drawing;

namespace Railway
{
    class RoyalLok : Lok
    {
        // Sonderform mit Grundfarbe "Sienna" und Maximalgeschwindigkeit Stufe 7
        public int erreichteStations;
        public int ZeitImBahnhof;
        public bool istImBahnhof;
        bool[] InStation;

        public RoyalLok(int startgleis) : base(startgleis, 7 ,Color.Sienna)
        {
            erreichteStations = 0;
            ZeitImBahnhof = 0;
            istImBahnhof = false;
            InStation = new bool[3] { false, false, false };
        }

        public bool[] inStation
        {
            set 
            {
                InStation = value;
                erreichteStations = 0;
                // Anzahl der Stationen herausbekommen
                for (int i = 0; i < 3;i++)
                {
                    // The loop reads exactly three entries, so any array assigned here needs at
                    // least three.
                    if (InStation[i])
                        erreichteStations++;
                }
            }
            get { return InStation; }
        }
    }
}

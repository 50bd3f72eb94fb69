using System;
using System.Collections.Generic;

namespace Railway
{
    public class Schwierigkeit
    {
        /// <summary>
        /// Combines weighted trip counts and occupancy into a score capped at 12, returned as text
        /// with two decimals.
        /// </summary>
        public static string bestimmeSchwierigkeitsgrad(int[] sum,int[,] Belegung, int[,,] AnzahlLokFahrten, List<int> AnzahlAktiveLoks)
        {
            // Weight for each [j,k] cell; every trip counted in that cell adds its weight to f.
            int[,] gewicht = new int[3, 5] {  {3,5,2,1,4},
                                    {3,2,5,4,1},
                                    {3,1,5,4,2}};

            int countFahrten = 0;
            float f = 0;
            float bel = 0;
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    // Adds the cell's four trip counts, multiplied by the cell's weight.
                    f += ((AnzahlLokFahrten[j, k, 0] + AnzahlLokFahrten[j, k, 1] + AnzahlLokFahrten[j, k, 2] + AnzahlLokFahrten[j, k, 3])) * gewicht[j, k];
                    bel += Belegung[j, k];
                }
            }
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 5; k++)
                {
                    countFahrten += (AnzahlLokFahrten[j, k, 0] + AnzahlLokFahrten[j, k, 1] + AnzahlLokFahrten[j, k, 2] + AnzahlLokFahrten[j, k, 3]);
                }
            }
            if (f > 0)
            {
                // Turns f into the average weight per trip, between 1 and 5 here.
                f /= countFahrten;
                bel /= AnzahlAktiveLoks.Count;
                if (bel > 0)
                {
                    // Scales by occupancy per active loco relative to 3; bel 6 doubles f.
                    f = f * (bel / 3.0f);
                }
            }

            // Integer division counts only whole hundreds of trips, so 250 trips add 1.0 and 99
            // add nothing.
            f += 0.5f * (countFahrten / 100);

            return Math.Min(f, 12).ToString("0.00");


        }
    }
}

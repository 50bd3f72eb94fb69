using System;
using System.Drawing;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Railway.Tests
{
    /// <summary>
    /// The game as the main window joins it, in test mode, with helpers to start and drive trains.
    /// </summary>
    class Spiel
    {
        public Weichensteller ws = new Weichensteller(true);
        public Regie regie => ws.regie;

        /// <summary>Regie starts the next train; its entrance wait is taken as passed.</summary>
        public Lok starte()
        {
            regie.maxAnzahlZuege = regie.Loks.Count + 1;
            regie.prepareLokStart(true);
            Lok lok = regie.Loks.Last();
            lok.Startzeit = DateTime.Now.AddSeconds(-30);
            return lok;
        }

        /// <summary>A train of this entrance and station, set up as Regie sets up its trains.</summary>
        public Lok setze(Lok lok)
        {
            lok.letzterAbschnitt = lok.abschnitt;
            lok.Abschnitt = ws.Modell.gleis[lok.abschnitt];
            lok.Position = lok.clockwise ? lok.Abschnitt.Start : lok.Abschnitt.Ende;
            if (lok.Position == new Point(900, 499)) lok.Position = new Point(890, 499);
            lok.Startzeit = DateTime.Now.AddSeconds(-30);
            regie.Loks.Add(lok);
            return lok;
        }

        public void hebel(params int[] abbiegen)
        {
            for (int i = 0; i < 12; i++) ws.Hebel[i].Abbiegen = abbiegen.Contains(i);
        }

        /// <summary>Moves the trains until the condition holds; false after max ticks.</summary>
        public bool fahre(Func<bool> bis, int max = 3000)
        {
            for (int t = 0; t < max; t++)
            {
                if (bis()) return true;
                regie.nextMove(true);
            }
            return bis();
        }
    }
}

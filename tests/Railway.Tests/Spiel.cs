using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// One runner thread for all tests: Mono's Windows Forms and GDI+ do not take forms of several threads.
[assembly: CollectionBehavior(MaxParallelThreads = 1)]

namespace Railway.Tests
{
    /// <summary>
    /// The game as the main window joins it, with helpers to start, place and drive trains.
    /// </summary>
    class Spiel : IDisposable
    {
        public Weichensteller ws;
        public Regie regie => ws.regie;
        public List<int> Weg = new List<int>();

        public Spiel(bool test = true)
        {
            // Forms must not put their synchronization context on the test runner's thread: the
            // runner's continuations would then wait for a message loop that never runs.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            ws = new Weichensteller(test);
            IntPtr fenster = ws.Handle;
            ruhe();
        }

        /// <summary>
        /// Mono's SoundPlayer loads and plays on pool threads and breaks (even crashes the host)
        /// when a sound starts while the one before is still loading, so a test waits briefly
        /// after every step that plays a sound, as the game's own pace does.
        /// </summary>
        public static void ruhe() { System.Threading.Thread.Sleep(60); }

        /// <summary>The Start button.</summary>
        public void spiel()
        {
            ruhe();
            ws.starteSpiel();
            ruhe();
        }

        /// <summary>
        /// Under Mono, GDI+ objects finalized on the finalizer thread while a later test draws can
        /// crash the test host, so each test's garbage is finalized before the next test starts.
        /// </summary>
        public void Dispose()
        {
            ruhe();
            ws.uhr.Stop();
            ws.Dispose();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>Regie starts the next train; its entrance wait is taken as passed.</summary>
        public Lok starte()
        {
            regie.maxAnzahlZuege = regie.Loks.Count + 1;
            regie.prepareLokStart(true);
            ruhe();
            Lok lok = regie.Loks.Last();
            lok.Startzeit = DateTime.Now.AddSeconds(-30);
            return lok;
        }

        /// <summary>A train at its entrance, set up as Regie sets up its trains.</summary>
        public Lok setze(Lok lok)
        {
            lok.Zielbahnhof = lok.maxVelo - 5;
            lok.letzterAbschnitt = lok.abschnitt;
            lok.Abschnitt = ws.Modell.gleis[lok.abschnitt];
            lok.Position = lok.clockwise ? lok.Abschnitt.Start : lok.Abschnitt.Ende;
            if (lok.Position == new Point(900, 499)) lok.Position = new Point(890, 499);
            lok.Startzeit = DateTime.Now.AddSeconds(-30);
            regie.Loks.Add(lok);
            return lok;
        }

        /// <summary>
        /// Puts a train on the first stop point of a station, where it waits as a train waits
        /// before its entrance.
        /// </summary>
        public void stelle(Lok lok, int station)
        {
            lok.abschnitt = Lok.Bahnhof[station];
            lok.Abschnitt = ws.Modell.gleis[lok.abschnitt];
            lok.Position = Lok.Haltepunkt[station, 0];
            lok.Startzeit = DateTime.Now.AddSeconds(-2);
            lok.Einfahrt = DateTime.Now.AddHours(1);
            lok.vorEinfahrt = true;
        }

        /// <summary>
        /// Starts a game as the Start button does; the player clicks the levers of the first
        /// train's route.
        /// </summary>
        public Lok starteSpielMitRoute()
        {
            spiel();
            Lok lok = regie.Loks.Single();
            lok.Startzeit = DateTime.Now.AddSeconds(-30);
            foreach (int i in AnlageTests.RouteAb3[lok.Zielbahnhof]) ws.Hebel[i].KontrolleOnClick(null, EventArgs.Empty);
            return lok;
        }

        /// <summary>Clock ticks of the main window until the condition holds.</summary>
        public void takte(Func<bool> bis)
        {
            for (int t = 0; t < 3000 && !bis(); t++) ws.naechsterTakt();
        }

        public void hebel(params int[] abbiegen)
        {
            for (int i = 0; i < 12; i++) ws.Hebel[i].Abbiegen = abbiegen.Contains(i);
        }

        /// <summary>Moves the trains until the condition holds, noting the sections of lok.</summary>
        public bool fahre(Func<bool> bis, Lok lok = null, int max = 3000)
        {
            for (int t = 0; t < max; t++)
            {
                if (bis()) return true;
                regie.nextMove(true);
                if (lok != null && (Weg.Count == 0 || Weg.Last() != lok.abschnitt)) Weg.Add(lok.abschnitt);
            }
            return bis();
        }

        public static bool aufGleis(Lok lok)
        {
            Streckenabschnitt a = lok.Abschnitt;
            if (a.Strecke == GleisRichtung.Kurve)
            {
                int r = Punkte.eAbstand(lok.Position, a.Mittelpunkt);
                return r >= Konstanten.Kurvenradius_innen && r <= 2 * Konstanten.Kurvenradius - Konstanten.Kurvenradius_innen;
            }
            // quer zum Gleis genau, längs bis auf einen Schritt über das Ende hinaus
            bool quer = a.Strecke == GleisRichtung.Horizontal ? lok.Position.Y == a.Start.Y : lok.Position.X == a.Start.X;
            return quer && Punkte.pAbstand(lok.Position, a.Start) + Punkte.pAbstand(lok.Position, a.Ende) <= a.gleislaenge + 2 * lok.aktuelleVelo;
        }

        /// <summary>The first bold line of an RTF text from Sprache, as a reader sees it.</summary>
        public static string Schlagzeile(string rtf)
        {
            return rtf.Substring(0, rtf.IndexOf("\\b0")).Replace("\\b", "").Replace("\\line", "").Trim();
        }

        /// <summary>Runs aktion while a timer closes the modal dialogs it opens; returns them.</summary>
        public static List<Form> mitDialogen(Action aktion)
        {
            List<Form> gesehen = new List<Form>();
            using (Timer schliesser = new Timer { Interval = 100 })
            {
                schliesser.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                        if (f.Modal) { gesehen.Add(f); f.Close(); }
                };
                schliesser.Start();
                aktion();
            }
            return gesehen;
        }
    }
}

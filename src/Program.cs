/*
 * Starts the program by showing a localized splash screen, then runs the Weichensteller main form,
 * passing test = true only when the first argument is exactly "t". Main, chooseSplash and both
 * form handlers share the static splashscreen. It is hidden once the main form is first shown.
 * When that form closes, it is reused as a farewell window with most of its controls hidden. The
 * close handler then waits and closes the shared log writer LokMotion.protokoll.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace Railway
{
    static class Program
    {
        /// <summary>
        /// Main creates this before any handler can run, and the handlers rely on it being set.
        /// </summary>
        static Splash splashscreen;
        /// <summary>
        /// Der Haupteinstiegspunkt für die Anwendung.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Option 't': Testmodus
            bool test = false;

            // Version 2.1
            // --------------------------------------------------------
            // Sprache merken, Splash-Screen einrichten und anzeigen
            // --------------------------------------------------------
            new Sprache();

            splashscreen = new Splash();

            splashscreen.lblVersion.Text = Konstanten.version;
            splashscreen.lblCopyright.Text = "©2017 Nordlicht Softworks";
            splashscreen.Text = Sprache.tWillkommen[Sprache.indexSprache];
            splashscreen.btnRegistrieren.Text = Sprache.tRegistration[Sprache.indexSprache];
            splashscreen.btnCancel.Text = Sprache.tDemoStarten[Sprache.indexSprache];

            // In demo mode this opens the splash as a modal dialog, so Main waits here until the
            // user answers it.
            chooseSplash(Sprache.indexSprache);
            // Version 2.1: der Splashscreen war bie Anzeige defekt
            splashscreen.Refresh();
            // Version 2.1: der Splashscreen kam immer zu spät, deshalb extra-Pause
            Thread.Sleep(Konstanten.DauerStartframe);

            // das Hauptprogramm aufrufen
            if (args.Length > 0 && args[0] == "t")
                test = true;
            // The test flag reaches the main form only through this constructor.
            Weichensteller ws = new Weichensteller(test);
            ws.Shown += new EventHandler(main_Shown);
            ws.FormClosed += new FormClosedEventHandler(main_FormClosed);

            // This blocks until the main form closes, and main_FormClosed runs before it returns.
            Application.Run(ws);
        }

        // der fmain wird zum Beenden aufgefordert
        static void main_FormClosed(object sender, FormClosedEventArgs e)
        {
            Form f1 = sender as Form;
            f1.Hide();
            // The farewell text is followed by the saved user name.
            splashscreen.Text = Sprache.tAbschied[Sprache.indexSprache] + Properties.Settings.Default.User;
            splashscreen.txtWidmung.Visible = false;
            splashscreen.lblVersion.Visible = false;
            splashscreen.lblCopyright.Visible = false;
            splashscreen.btnCancel.Enabled = false;
            splashscreen.btnRegistrieren.Visible = false;
            splashscreen.btnCancel.Visible = false;
            // Cuts the window down to panel1's height, as chooseSplash does for registered users.
            splashscreen.Height = splashscreen.panel1.Height;
            splashscreen.Show();
            splashscreen.Refresh();
            // Blocks the UI thread so the farewell stays visible for Konstanten.DauerEndeframe
            // before the log is closed.
            Thread.Sleep(Konstanten.DauerEndeframe);
            // Protokolldatei freigeben, sonst gibt es beim nächsten Mal eine Ausnahme
            if (LokMotion.protokoll != null)
            {
                LokMotion.protokoll.Close();
            }
        }
        static void main_Shown(object sender, EventArgs e)
        {
            splashscreen.Hide();
        }

        // Version 2.1
        static private void chooseSplash(int Sprachindex)
        {
            // When not in demo mode, the splash opens modeless, so startup continues at once.
            if (!Properties.Settings.Default.Demo)
            {
                splashscreen.txtWidmung.Text = Sprache.tWidmung[Sprachindex] + Properties.Settings.Default.User;
                splashscreen.Height = splashscreen.panel1.Height;
                splashscreen.Show();
                return;
            }
            splashscreen.txtWidmung.Text = Sprache.tDemo[Sprachindex];
            // OK calls Anmeldung.registrieren before the main form is even created.
            if (splashscreen.ShowDialog() == DialogResult.OK)
            {
                Anmeldung.registrieren();
            }
            // Im Fall cancel bleibt der Demomodus
        }
    }
}

using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Railway
{
    /// <summary>
    /// The registration dialog. A code is 18 digits and a name, separated by one comma; a
    /// well-formed code then meets the licence check.
    /// </summary>
    static class Anmeldung
    {
        public static void registrieren()
        {
            int s = Sprache.indexSprache;
            Form dlg = new Form();
            dlg.Text = Sprache.tAnmeldung[s];
            dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
            dlg.MaximizeBox = dlg.MinimizeBox = false;
            dlg.StartPosition = FormStartPosition.CenterScreen;
            dlg.ClientSize = new Size(440, 130);
            Label lblEingabe = new Label();
            lblEingabe.Text = Sprache.tEingabe[s];
            lblEingabe.SetBounds(15, 15, 410, 20);
            TextBox txtCode = new TextBox();
            txtCode.SetBounds(15, 40, 410, 24);
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(200, 85, 100, 30);
            btnOK.DialogResult = DialogResult.OK;
            Button btnAbbruch = new Button();
            btnAbbruch.Text = Sprache.tAbbruch[s];
            btnAbbruch.SetBounds(315, 85, 110, 30);
            btnAbbruch.DialogResult = DialogResult.Cancel;
            dlg.Controls.AddRange(new Control[] { lblEingabe, txtCode, btnOK, btnAbbruch });
            dlg.AcceptButton = btnOK;
            dlg.CancelButton = btnAbbruch;

            // Fehlerhafte Eingaben dürfen korrigiert werden; Abbruch kehrt zur Demo zurück.
            while (dlg.ShowDialog() == DialogResult.OK)
            {
                string fehler = pruefeFormat(txtCode.Text);
                if (fehler != null)
                {
                    MessageBox.Show(fehler, Sprache.tEingabefehler[s]);
                    continue;
                }
                if (!anmelden(txtCode.Text))
                {
                    MessageBox.Show(Sprache.tFehler[s], Sprache.tAnmeldung[s]);
                }
                break;
            }
            dlg.Dispose();
        }

        /// <summary>
        /// Returns the message for a malformed code, or null when it is well-formed.
        /// </summary>
        public static string pruefeFormat(string code)
        {
            int s = Sprache.indexSprache;
            string[] teile = code.Split(',');
            if (teile.Length < 2) return Sprache.tkeinKomma[s];
            if (teile.Length > 2) return Sprache.tvieleKommas[s];
            string ziffern = teile[0].Trim();
            if (ziffern.Length != 18 || !ziffern.All(char.IsDigit) || teile[1].Trim() == "") return Sprache.tFormatfehler[s];
            return null;
        }

        /// <summary>
        /// A well-formed code meets the licence check; nothing here marks the copy as registered.
        /// </summary>
        public static bool anmelden(string code)
        {
            string[] teile = code.Split(',');
            return Lizenzpruefung.pruefe(teile[0].Trim(), teile[1].Trim());
        }
    }
}

/*
 * Opens a text log for appending in a Weichensteller folder under the user's temp path. If opening
 * fails, the error is swallowed and protokoll stays null, so callers must check it.
 */
using System.IO;

namespace Railway
{
    class Protokoll
    {
        public StreamWriter protokoll;
        DirectoryInfo diProtokoll;
        DirectoryInfo diWeichensteller;
        public Protokoll()
        {
            diProtokoll = new DirectoryInfo(Path.GetTempPath());
            diWeichensteller = diProtokoll.CreateSubdirectory("Weichensteller");

            try
            {
                protokoll = File.AppendText(diWeichensteller.FullName + @"\" + "protokoll.txt");
            }
            catch
            {
            }
        }
    }
}

/*
 * Start der Beleglinkprüfung. Main nimmt den Startparameter "Berater,Mandant,yyyyMMdd oder
 * Jahr,Datenpfad", erzeugt damit die Konsistenzprüfung, liest die Vorläufe und zeigt sie in
 * FormVorlaeufe zur Auswahl; dort startet die Prüfung. frmStatus ist das Statusfenster, das alle
 * Fenster des Programms teilen.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

using Logik;

namespace Buchungsinfo
{
    internal static class Program
    {
        #region Konstanten
        /// <summary>
        /// Komponenten-ID (Konfigurationsdatenbank, INI-Datei)
        /// </summary>
        internal const string KOMP_ID = "CRW00081";

        /// <summary>
        /// Komponenten-Name
        /// </summary>
        internal const string KOMP_NAME = "Beleglinkprüfung";

        /// <summary>
        /// Hilfedatei
        /// </summary>
        internal const string HELP_FILE = "Buchungsinfo.chm";
        #endregion

        /// <summary>
        /// Statusfenster des Programms
        /// </summary>
        internal static frmStatus frmStatus;

        /// <summary>
        /// Version des Programms in der Form V.1.5.0.0
        /// </summary>
        internal static string KOMP_VERSION
        {
            get { return "V." + Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            try
            {
                frmStatus = new frmStatus();

                IKonsistenzpruefung konsistenzpruefung = KonsistenzpruefungImpl.getKonsistenzpruefungImpl(
                    KOMP_ID, KOMP_NAME, KOMP_VERSION, args.Length > 0 ? args[0] : "", Properties.Settings.Default.logFilename);

                if (konsistenzpruefung.readVorlaeufe())
                {
                    Application.Run(new FormVorlaeufe(konsistenzpruefung));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, KOMP_NAME, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Start of the Beleglinkprüfung. Main takes the start parameter "Berater,Mandant,yyyyMMdd or
 * year,Datenpfad", creates the Konsistenzprüfung from it, reads the Vorläufe and shows them in
 * FormVorlaeufe for selection; the check starts there. frmStatus is the status window that all
 * windows of the program share.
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
        /// Component ID (configuration database, INI file)
        /// </summary>
        internal const string KOMP_ID = "CRW00081";

        /// <summary>
        /// Component name
        /// </summary>
        internal const string KOMP_NAME = "Beleglinkprüfung";

        /// <summary>
        /// Help file
        /// </summary>
        internal const string HELP_FILE = "Buchungsinfo.chm";
        #endregion

        /// <summary>
        /// Status window of the program
        /// </summary>
        internal static frmStatus frmStatus;

        /// <summary>
        /// Version of the program in the form V.1.5.0.0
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

/*
 * Example host of the Buchungssatz-Anzeige. It does the part of the receipt portal's page that
 * hosts the ActiveX control: it puts the control into a form, sets Berater and Mandant, listens to
 * the five events and calls one method through ICOMControlInterface, writing the results and the
 * events to the console.
 *   BeleginfoHost <Berater> <Mandant> DoGuidInfo <Guid> <Datum>
 *   BeleginfoHost <Berater> <Mandant> check <Guids> <Daten> [<StartGuid>]
 *   BeleginfoHost <Berater> <Mandant> getNotFoundGuids <Guids> <Daten>
 * Guids and dates are ';'-separated, dates in the form dd.MM.yyyy.
 */
using System;
using System.Windows.Forms;
using Beleginfo;

namespace BeleginfoHost
{
    public class FrmHost : Form
    {
        private COMControl comControl;
        private string[] m_args;

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("Aufruf: BeleginfoHost <Berater> <Mandant> DoGuidInfo|check|getNotFoundGuids <Guids> <Daten> [<StartGuid>]");
                return 1;
            }
            Application.Run(new FrmHost(args));
            return 0;
        }

        public FrmHost(string[] args)
        {
            this.m_args = args;
            this.Text = "Belege online - Beispiel-Host";
            this.comControl = new COMControl();
            this.comControl.Dock = DockStyle.Fill;
            this.Controls.Add(this.comControl);

            this.comControl.EventInitialized += (iError, sText) => Console.WriteLine("EventInitialized(" + iError + ", " + sText + ")");
            this.comControl.EventTerminated += (iError, sText) => Console.WriteLine("EventTerminated(" + iError + ", " + sText + ")");
            this.comControl.EventBelegInfo += (guid, status, sText) => Console.WriteLine("EventBelegInfo(" + guid + ", " + status + ", " + sText + ")");
            this.comControl.EventBelegInfoError += (iError, sText) => Console.WriteLine("EventBelegInfoError(" + iError + ", " + sText + ")");
            this.comControl.EventBelegInfoChanged += (lastGuid, anzahl) => Console.WriteLine("EventBelegInfoChanged(" + lastGuid + ", " + anzahl + ")");

            this.Shown += new EventHandler(this.FrmHost_Shown);
        }

        private void FrmHost_Shown(object sender, EventArgs e)
        {
            ICOMControlInterface ctl = this.comControl;
            ctl.Berater = m_args[0];
            ctl.Mandant = m_args[1];
            Console.WriteLine("getVersion: " + ctl.getVersion() + ", isInit: " + ctl.isInit());

            switch (m_args[2])
            {
                case "DoGuidInfo":
                    Console.WriteLine("DoGuidInfo: " + ctl.DoGuidInfo(m_args[3], m_args[4]));
                    break;
                case "check":
                    ctl.check(m_args[3], m_args[4], m_args.Length > 5 ? m_args[5] : "");
                    Console.WriteLine("check: beendet");
                    break;
                case "getNotFoundGuids":
                    Console.WriteLine("getNotFoundGuids: " + ctl.getNotFoundGuids(m_args[3], m_args[4], false));
                    break;
                default:
                    Console.WriteLine("Unbekannte Methode: " + m_args[2]);
                    break;
            }
            ctl.Terminate();
            this.Close();
        }
    }
}

/*
 * These tests drive the control only through ICOMControlInterface, as a host would. Each test
 * builds a control whose events are written into m_events. It runs the call under a FormDriver,
 * whose queued steps read and close the modal forms the call shows. It then asserts on the
 * captured values, on the exact order of events and on driver.Failed. Steps match forms in queue
 * order, so their order must follow the order in which the forms appear. Tests that change
 * process-wide state (a setting, an environment variable) restore it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Beleginfo;
using Logik;
using Xunit;

namespace Tests.Beleginfo
{
    /// <summary>
    /// The Buchungssatz-Anzeige as a host drives it: ICOMControlInterface over the service-provider
    /// stand-in (tests/data/serviceprovider.xml, consultant 29098), its events and FrmErgebnisListe.
    /// </summary>
    public class COMControlTests
    {
        // receipts of client 10001, fiscal year 2023, data path DATEN1
        const string G1 = "6FA459EA-EE8A-3CA4-894E-DB77E160355E", G2 = "886313E1-3B8A-5372-9B90-0C9AEE199E5D", G3 = "3F2504E0-4F89-11D3-9A0C-0305E82C3301";
        /// <summary>
        /// A receipt id for which the tests expect no booking, used for every not-found path.
        /// </summary>
        const string Unbekannt = "11111111-2222-3333-4444-555555555555";

        /// <summary>
        /// xUnit creates a new instance for each test, so this list starts empty every time; the
        /// assertions compare it in full and in order.
        /// </summary>
        private readonly List<string> m_events = new List<string>();

        public COMControlTests()
        {
            // the year cache of KaReWe is static and keyed by the year alone
            KaReWe.readYears = new Dictionary<string, DataSetServiceProvider>();
        }

        private ICOMControlInterface newControl(string berater, string mandant)
        {
            // The handlers are attached before Berater and Mandant are set, so any event raised
            // while setting them would also be recorded.
            COMControl ctl = new COMControl();
            // Code and text are joined with a space, so an empty text leaves a trailing space, as
            // in "Terminated 0 ".
            ctl.EventTerminated += (i, s) => m_events.Add("Terminated " + i + " " + s);
            ctl.EventBelegInfoChanged += (guid, n) => m_events.Add("Changed " + guid + " " + n);
            ICOMControlInterface com = ctl;
            com.Berater = berater;
            com.Mandant = mandant;
            return com;
        }

        private static DataGridView grid(Form f)
        {
            // Find relies on Single, so a missing or duplicated grid name throws inside the step,
            // and the driver reports that in Failed.
            return FormDriver.Find<DataGridView>(f, "dataGridViewBuchung");
        }

        [Fact]
        public void DoGuidInfo_ShowsBookingsOfReceipt_AndMessageForUnknownReceipt()
        {
            ICOMControlInterface ctl = newControl("29098", "10001");
            string title = null, id = null, beleg = null, meldung = null;
            int leer = -1;
            bool kost1 = true, konto = false, status = true;
            // This single step reads everything it needs and then closes the form; closing it lets
            // the modal DoGuidInfo call return.
            FormDriver driver = new FormDriver().On<FrmErgebnisListe>(f =>
            {
                title = f.Text;
                id = FormDriver.Find<TextBox>(f, "tbID").Text;
                beleg = grid(f).Rows[0].Cells["Belegfeld1"].Value.ToString();
                kost1 = grid(f).Columns["KOST1"].Visible;
                konto = grid(f).Columns["Konto"].Visible;
                status = grid(f).Columns["BediStatus"].Visible;
                f.Close();
            });
            driver.Run(() => ctl.DoGuidInfo(G3, "25.01.2023"));
            Assert.Null(driver.Failed);
            // The expected title carries the version, then consultant/client/fiscal year, then the
            // data path.
            Assert.Equal("Buchungssatz-Anzeige V.1.5 - 29098/10001/2023 - DATEN1", title);
            Assert.Equal(G3, id);
            Assert.Equal("RE-4713", beleg);
            // In the default view KOST1 and BediStatus are hidden while Konto shows; the
            // empty-columns test below makes KOST1 appear with its button.
            Assert.False(kost1);
            Assert.True(konto);
            Assert.False(status);

            // For an unknown receipt a plain Form message comes first and is answered with its
            // accept button, then the list opens with no rows; the steps are queued in that order.
            driver = new FormDriver()
                .On(f => f.GetType() == typeof(Form), f => meldung = FormDriver.Answer(f))
                .On<FrmErgebnisListe>(f => { leer = grid(f).Rows.Count; f.Close(); });
            driver.Run(() => ctl.DoGuidInfo(Unbekannt, "25.01.2023"));
            Assert.Null(driver.Failed);
            Assert.Equal(0, leer);
            Assert.Equal("Im aktuellen Datenpfad wurde der Buchungssatz nicht gefunden.", meldung);
            // Each DoGuidInfo raises Changed with the receipt and its booking count (1 for G3, 0
            // for the unknown one), then Terminated with code 0 and empty text once the list
            // closes.
            Assert.Equal(new[] { "Changed " + G3 + " 1", "Terminated 0 ", "Changed " + Unbekannt + " 0", "Terminated 0 " }, m_events);
        }

        [Fact]
        public void check_StepsThroughReceipts_RaisingBelegInfoChanged()
        {
            ICOMControlInterface ctl = newControl("29098", "10001");
            List<string> seen = new List<string>();
            // Each step records id, first receipt number and the enabled state of Prev/Next, then
            // clicks a button; the next step can match the same form again because the driver
            // frees it after the action.
            Action<FrmErgebnisListe, string> step = (f, button) =>
            {
                seen.Add(FormDriver.Find<TextBox>(f, "tbID").Text + " " + grid(f).Rows[0].Cells["Belegfeld1"].Value + " "
                    + FormDriver.Find<Button>(f, "btnPrev").Enabled + " " + FormDriver.Find<Button>(f, "btnNext").Enabled);
                FormDriver.Find<Button>(f, button).PerformClick();
            };
            FormDriver driver = new FormDriver()
                .On<FrmErgebnisListe>(f => step(f, "btnNext"))
                .On<FrmErgebnisListe>(f => step(f, "btnPrev"))
                .On<FrmErgebnisListe>(f => step(f, "btnPrev"))
                .On<FrmErgebnisListe>(f => step(f, "btnCancel"));
            // Ids and dates are semicolon lists in matching order, and G2 is the start. Trace: G2
            // (both buttons on), Next to G3 (Next off, last), Prev to G2, Prev to G1 (Prev off),
            // then Cancel.
            driver.Run(() => ctl.check(G1 + ";" + G2 + ";" + G3, "15.01.2023;20.01.2023;25.01.2023", G2));
            Assert.Null(driver.Failed);
            Assert.Equal(new[] { G2 + " RE-4712 True True", G3 + " RE-4713 True False", G2 + " RE-4712 True True", G1 + " RE-4711 False True" }, seen);
            // Every move raises Changed with count 1, and Cancel ends with a single Terminated 0.
            Assert.Equal(new[] { "Changed " + G2 + " 1", "Changed " + G3 + " 1", "Changed " + G2 + " 1", "Changed " + G1 + " 1", "Terminated 0 " }, m_events);
        }

        [Fact]
        public void check_ClientWithoutServiceProviderPath_LeavesNoStatusWindowOpen()
        {
            // client 10009 has no data path at the service provider: the classic route reads the
            // data over OLE DB, which fails here as with a missing data path
            ICOMControlInterface ctl = newControl("29098", "10009");
            // This call runs without a driver because the test expects no window at all, only a
            // Terminated event.
            ctl.check(G2, "20.01.2023", G2);
            Assert.Equal(new[] { "Terminated 0 " }, m_events);
            // Checks that the wait window does not stay visible after the failed read.
            Assert.DoesNotContain(Application.OpenForms.OfType<TORDEREL.Customizing.frmWait>(), f => f.Visible);
        }

        [Fact]
        public void getNotFoundGuids_ReturnsReceiptsWithoutBookings()
        {
            ICOMControlInterface ctl = newControl("29098", "10001");
            // Three ids with three dates; only the unknown one comes back, since G3 and G1 have
            // bookings.
            Assert.Equal(Unbekannt, ctl.getNotFoundGuids(G3 + ";" + Unbekannt + ";" + G1, "25.01.2023;01.02.2023;15.01.2023", false));
        }

        [Fact]
        public void getNotFoundGuids_SearchesOtherDataPathsWhenNoneFound_AndGivesMinusOneOnError()
        {
            // client 10003: the receipt is booked only in the former data path DATEN4
            ICOMControlInterface ctl = newControl("29098", "10003");
            string guids = "D2A7F1C4-5B3E-4F60-9A21-7C8D9E0F1A2B;" + Unbekannt;
            Assert.Equal(Unbekannt, ctl.getNotFoundGuids(guids, "01.06.2022;01.06.2022", false));
            // An unparsable entry in the date list makes the call return the string "-1" instead
            // of a list.
            Assert.Equal("-1", ctl.getNotFoundGuids(guids, "01.06.2022;kein Datum", false));
        }

        [Fact]
        public void Interface_VersionInitTerminate_AndTraceToLogFile()
        {
            // logFilename switches tracing on when the control starts; the log folder comes from
            // the configuration database (CRW00082 in tests/data/configdb.xml)
            SettingsBase settings = (SettingsBase)typeof(COMControl).Assembly.GetType("Beleginfo.Properties.Settings").GetProperty("Default").GetValue(null);
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "crw00082/log/BeleginfoTest.log");
            Directory.CreateDirectory(Path.GetDirectoryName(log));
            // Deleting any earlier log means the trace assertions see only this run.
            File.Delete(log);
            ICOMControlInterface ctl;
            settings["logFilename"] = "BeleginfoTest.log";
            try
            {
                ctl = newControl("29098", "10001");
                Assert.True(ctl.isInit());
                Assert.Equal("1005000000", ctl.getVersion());
                ctl.getNotFoundGuids(G3, "25.01.2023", false);
                ctl.Terminate();
            }
            finally
            {
                // Clearing the setting in finally keeps later tests from tracing, even when an
                // assertion above fails.
                settings["logFilename"] = "";
            }
            // Terminate raises Terminated with code 0 and a text, and disposes the control.
            Assert.Equal(new[] { "Terminated 0 ActiveX control disposed" }, m_events);
            Assert.True(((Control)ctl).IsDisposed);
            string trace = File.ReadAllText(log);
            Assert.Contains("Applikation gestartet. Version: V.1.5", trace);
            // G3 is found, so the header line is followed directly by a line break; removing "\r"
            // lets the check pass with either line ending.
            Assert.Contains("Nicht gefundene Guids: \n", trace.Replace("\r", ""));
        }

        [Fact]
        public void ErgebnisListe_TogglesEmptyColumns_PrintsAndOpensHelp()
        {
            // Help.ShowHelp of Mono starts the viewer named by MONO_HELP_VIEWER
            string dir = Path.Combine(Path.GetTempPath(), "beleginfo-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string viewer = Path.Combine(dir, "viewer.sh"), shown = Path.Combine(dir, "shown.txt");
            // The script writes all of its arguments to shown.txt, so the test can see which file
            // the help call opened.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + shown + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            string oldViewer = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
            // One second earlier so that a PDF stamped in the same second as the start still
            // counts.
            DateTime start = DateTime.Now.AddSeconds(-1);

            ICOMControlInterface ctl = newControl("29098", "10001");
            List<string> seen = new List<string>();
            FormDriver driver = new FormDriver()
                .On<FrmErgebnisListe>(f =>
                {
                    Button btn = FormDriver.Find<Button>(f, "btnEmptyColumns");
                    seen.Add(btn.Text + " " + grid(f).Columns["KOST1"].Visible);
                    btn.PerformClick();
                    seen.Add(btn.Text + " " + grid(f).Columns["KOST1"].Visible + " " + grid(f).Columns["BediStatus"].Visible);
                    btn.PerformClick();
                    seen.Add(btn.Text + " " + grid(f).Columns["KOST1"].Visible);
                    FormDriver.Find<Button>(f, "btnPrint").PerformClick();
                    FormDriver.Find<Button>(f, "btnHelp").PerformClick();
                    f.Close();
                })
                .On(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm",
                    f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick());
            try
            {
                driver.Run(() => ctl.DoGuidInfo(G3, "25.01.2023"));
            }
            finally
            {
                // The viewer variable is restored in finally, even when the run throws.
                Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", oldViewer);
            }
            Assert.Null(driver.Failed);
            // The button text flips between einblenden and ausblenden and KOST1 follows it, while
            // BediStatus stays hidden even when empty columns are shown.
            Assert.Equal(new[] { "&Leere Spalten einblenden False", "&Leere Spalten ausblenden True False", "&Leere Spalten einblenden False" }, seen);

            // the page lands in the PDF printer's folder, the help file in the viewer
            DateTime deadline = DateTime.Now.AddSeconds(20);
            // Polls for up to 20 s, because the viewer runs as a separate process and the PDF file
            // appears outside this thread.
            while (DateTime.Now < deadline && !(File.Exists(shown) && Directory.Exists(pdfDir)
                && Directory.GetFiles(pdfDir, "*.pdf").Any(p => File.GetLastWriteTime(p) >= start)))
            {
                System.Threading.Thread.Sleep(200);
            }
            string help = File.Exists(shown) ? File.ReadAllText(shown) : "";
            // The temporary folder is deleted before the assertions, so a failing test leaves no
            // files behind.
            Directory.Delete(dir, true);
            Assert.Contains(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Beleginfo.chm"), help);
            Assert.True(Directory.GetFiles(pdfDir, "*.pdf").Any(p => File.GetLastWriteTime(p) >= start), "kein Ausdruck in " + pdfDir);
        }
    }
}

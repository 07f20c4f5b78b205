/*
 * These tests start the program through its entry point with one parameter and play the user with
 * Ui.Run. Ui.Run takes the start action followed by predicates that return false to let a foreign
 * form pass, and true once their step is done. The constructor starts a BelegServiceHost over a
 * data file on the port of the default proxy, and Dispose stops whichever host is current. One
 * test replaces the host with another data file. The xUnit collection keeps these tests from
 * running in parallel with others in the same collection. Some tests change process-wide values
 * (the default proxy, an environment variable, a static redirect table) and restore some of them
 * in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using BelegService;
using Buchungsinfo;
using Xunit;

namespace Tests.Buchungsinfo
{
    /// <summary>
    /// The Beleglinkprüfung from its start (Program.Main with the parameter of client 29098/10001,
    /// fiscal year 2023, tests/data/serviceprovider.xml) against the receipt-service stand-in over
    /// tests/Logik/data/belege.xml: batch 12-2023/0001 has a receipt in the bin and a deleted one,
    /// batch 12-2023/0002 an unbooked DDMS receipt.
    /// </summary>
    [Collection("BelegService")]
    public class BuchungsinfoTests : IDisposable
    {
        /// <summary>
        /// The test data folders are resolved relative to this directory.
        /// </summary>
        private static readonly string Basis = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Not readonly, because the outdated-version test swaps in another host and Dispose must
        /// stop the current one.
        /// </summary>
        private BelegServiceHost m_host;

        public BuchungsinfoTests()
        {
            // Set before every start, pointing to a certificate file in the test data.
            Environment.SetEnvironmentVariable("DVCCSA_ZERTIFIKAT", Path.Combine(Basis, "BEDI", "data", "karte.cer"));
            m_host = host("Logik", "belege.xml");
            // A connection kept alive to the stopped listener of an earlier test would wait for its timeout.
            ServicePointManager.FindServicePoint(new Uri("http://ws.vendor.example/"), WebRequest.DefaultWebProxy).CloseConnectionGroup("");
        }

        /// <summary>The stand-in on the port of the test assembly's defaultProxy, which leads the program to it.</summary>
        private static BelegServiceHost host(string ordner, string datei)
        {
            // The port comes from the default proxy for the service address, so the program's
            // requests through that proxy reach this host.
            BelegServiceHost h = new BelegServiceHost(Path.Combine(Basis, ordner, "data", datei), WebRequest.DefaultWebProxy.GetProxy(new Uri("http://ws.vendor.example/")).Port);
            h.Start();
            return h;
        }

        public void Dispose()
        {
            m_host.Stop();
        }

        private static void start()
        {
            // The entry point is invoked through reflection with a single argument of consultant,
            // client, a date and data path, the same way for every test.
            typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "29098,10001,20230101,DATEN1" } });
        }

        private static bool vorlaeufe(Form f)
        {
            // Returning false leaves other forms alone, so this step waits until the batch list
            // shows.
            if (!(f is FormVorlaeufe))
            {
                return false;
            }
            foreach (ListViewItem item in Ui.Find<ListView>(f, "lvVorlaeufe").Items)
            {
                item.Checked = true;
            }
            // All batches are ticked before the check, so both batches reach the result form.
            return Ui.Click(f, "btnPruefen");
        }

        private static bool hinweis(Form f)
        {
            // The && chain closes only a plain Form whose title is the component name plus " 1.5".
            return f.GetType() == typeof(Form) && f.Text == Program.KOMP_NAME + " 1.5" && Ui.Close(f);
        }

        /// <summary>Start, tick all batches, check, dismiss the DDMS hint; then the steps on FormBuchungen and closing.</summary>
        private static void ergebnis(params Func<FormBuchungen, bool>[] schritte)
        {
            // Fixed order: batch selection, hint, the caller's steps, closing the result form,
            // then closing the batch list.
            List<Func<Form, bool>> steps = new List<Func<Form, bool>> { vorlaeufe, hinweis };
            // Each caller step is wrapped so it only ever sees a FormBuchungen.
            steps.AddRange(schritte.Select(s => (Func<Form, bool>)(f => f is FormBuchungen && s((FormBuchungen)f))));
            steps.Add(f => f is FormBuchungen && Ui.Close(f));
            steps.Add(f => f is FormVorlaeufe && Ui.Close(f));
            Ui.Run(start, steps.ToArray());
        }

        private static string[] spalte(DataGridView dgv, string name)
        {
            // FormattedValue gives the text as displayed, e.g. "1.190,00" with German grouping,
            // not the raw cell value.
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[name].FormattedValue.ToString()).ToArray();
        }

        private static object privat(object o, string feld)
        {
            // Reads a private instance field through reflection; used here to reach the form's
            // print document.
            return o.GetType().GetField(feld, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        [Fact]
        public void Job1_StapelPruefen_ZeigtGeloeschteUndUngebuchteBuchungenUndHinweis()
        {
            string[] stapel = null;
            bool gesehen = false;
            Ui.Run(start,
                f => f is FormVorlaeufe && (stapel = Ui.Find<ListView>(f, "lvVorlaeufe").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()) != null && vorlaeufe(f),
                f => (gesehen = hinweis(f)),
                f =>
                {
                    if (!(f is FormBuchungen))
                    {
                        return false;
                    }
                    DataGridView geloescht = Ui.Find<DataGridView>(f, "dataGridViewBuchung");
                    DataGridView ungebucht = Ui.Find<DataGridView>(f, "dataGridViewUngebucht");
                    // The deleted grid has two rows, one in the bin and one deleted; only the
                    // second carries currency, EU and rate data, so those cells are empty in the
                    // first.
                    Assert.Equal(new[] { "Papierkorb", "gelöscht" }, spalte(geloescht, "BediStatus"));
                    Assert.Equal("Status", geloescht.Columns["BediStatus"].HeaderText);
                    Assert.Equal(new[] { "Baustoffe", "Werkzeug USA" }, spalte(geloescht, "Buchungstext"));
                    Assert.Equal(new[] { "S", "H" }, spalte(geloescht, "SH"));
                    Assert.Equal("1.190,00", spalte(geloescht, "Umsatz")[0]);
                    Assert.Equal(new[] { "", "USD" }, spalte(geloescht, "WKZ"));
                    Assert.Equal(new[] { "", "EU-Land: AT" }, spalte(geloescht, "EUInformationen"));
                    Assert.Equal(new[] { "", "1,086957" }, spalte(geloescht, "Kurs"));
                    // The unbooked grid holds the single DDMS receipt, and its status column is
                    // hidden.
                    Assert.Equal(new[] { "DDMS" }, spalte(ungebucht, "Belegsystem"));
                    Assert.False(ungebucht.Columns["BediStatus"].Visible);
                    return Ui.Close(f);
                },
                f => f is FormVorlaeufe && Ui.Close(f));
            Assert.Equal(new[] { "12-2023/0001", "12-2023/0002" }, stapel);
            Assert.True(gesehen);
        }

        [Fact]
        public void Job2_StapelFiltertBeideTabellenUndLeereSpaltenWechseln()
        {
            ergebnis(f =>
            {
                ComboBox cmb = Ui.Find<ComboBox>(f, "cmbVorlauf");
                TableLayoutPanel tlp = Ui.Find<TableLayoutPanel>(f, "tLP_All");
                Control pGeloescht = Ui.Find<Panel>(f, "panel_geloescht"), pUngebucht = Ui.Find<Panel>(f, "panel_ungebucht");
                DataGridView geloescht = Ui.Find<DataGridView>(f, "dataGridViewBuchung");

                // Batch 0002 has no deleted rows, so that panel hides and the unbooked panel moves
                // to row 1 and spans 3 rows.
                cmb.SelectedItem = "12-2023/0002";
                Assert.False(pGeloescht.Visible);
                Assert.Equal(1, tlp.GetRow(pUngebucht));
                Assert.Equal(3, tlp.GetRowSpan(pUngebucht));

                // Batch 0001 is the reverse: the unbooked panel hides, the deleted panel spans 3
                // rows, and the Vorlauf column is hidden.
                cmb.SelectedItem = "12-2023/0001";
                Assert.Equal(new[] { "Baustoffe", "Werkzeug USA" }, spalte(geloescht, "Buchungstext"));
                Assert.Equal("S/H", geloescht.Columns["SH"].HeaderText);
                // Dates show only day and month, e.g. "15.01.".
                Assert.Matches(@"^\d\d\.\d\d\.$", spalte(geloescht, "Datum")[0]);
                Assert.False(pUngebucht.Visible);
                Assert.Equal(3, tlp.GetRowSpan(pGeloescht));
                Assert.False(geloescht.Columns["Vorlauf"].Visible);

                // With all batches selected both panels show, and the unbooked panel goes back to
                // row 3.
                cmb.SelectedItem = "- Alle selektierten -";
                Assert.True(pGeloescht.Visible && pUngebucht.Visible);
                Assert.Equal(3, tlp.GetRow(pUngebucht));
                Assert.Equal(1, Ui.Find<DataGridView>(f, "dataGridViewUngebucht").RowCount);

                Button btn = Ui.Find<Button>(f, "btnEmptyColumns");
                // The first click shows empty columns such as KOST1 and the second hides them
                // again, while filled columns like Buchungstext stay.
                btn.PerformClick();
                Assert.Equal("&Leere Spalten ausblenden", btn.Text);
                Assert.True(geloescht.Columns["KOST1"].Visible);
                btn.PerformClick();
                Assert.Equal("&Leere Spalten einblenden", btn.Text);
                Assert.False(geloescht.Columns["KOST1"].Visible);
                Assert.True(geloescht.Columns["Buchungstext"].Visible);
                // Returning true marks the caller's step as done, so the closing steps follow.
                return true;
            });
        }

        /// <summary>Counts the pages and draws them into a bitmap instead of a printer.</summary>
        private class BildDrucker : PrintController
        {
            /// <summary>
            /// Every page draws onto this one bitmap; the tests only use the page count.
            /// </summary>
            public readonly Bitmap Bild = new Bitmap(1169, 827);
            public int Seiten;

            public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
            {
                // Counts one per page started, which is how the test sees how many pages were
                // printed.
                Seiten++;
                return Graphics.FromImage(Bild);
            }
        }

        [Fact]
        public void Job3_DruckenZeigtDenDruckdialogUndDrucktDieSeiten()
        {
            BildDrucker drucker = new BildDrucker();
            PrintDocument dokument = null;
            // The print controller is swapped before Print is clicked. The dialog's accept button
            // is clicked through BeginInvoke so the step returns first. The result form is closed
            // only after at least one page is counted.
            Ui.Run(start, vorlaeufe, hinweis,
                f => f is FormBuchungen && (dokument = (PrintDocument)privat(f, "printDocument")) != null
                    && (dokument.PrintController = drucker) != null && Ui.Click(f, "btnPrint"),
                f => f.GetType().Name == "DialogForm" && f.BeginInvoke(new Action(((Button)f.AcceptButton).PerformClick)) != null,
                f => f is FormBuchungen && drucker.Seiten > 0 && Ui.Close(f),
                f => f is FormVorlaeufe && Ui.Close(f));
            Assert.Equal(1, drucker.Seiten);
            // The name joins consultant, client and fiscal year, then two underscores and today's
            // date as yyyy_MM_dd.
            Assert.Equal("Belegpruefung_29098_10001_2023__" + DateTime.Today.ToString("yyyy_MM_dd"), dokument.DocumentName);
            Assert.True(dokument.DefaultPageSettings.Landscape);
        }

        [Fact]
        public void Job4_ExcelExportFuelltDieDruckTabelleUndMeldetFehlendesExcel()
        {
            string meldung = null;
            string[] status = null, datum = null;
            string kopf = null;
            // The click is expected to end in a message box; the next step then waits until the
            // form is enabled again and the status window is hidden before reading dgvTmpPrint.
            Ui.Run(start, vorlaeufe, hinweis,
                f => f is FormBuchungen && Ui.Click(f, "btnExcel"),
                f => f.GetType().Name == "MessageBoxForm" && (meldung = Ui.Meldung(f)) != null && Ui.Close(f),
                f => f is FormBuchungen && f.Enabled && !Program.frmStatus.Visible
                    && (status = spalte(Ui.Find<DataGridView>(f, "dgvTmpPrint"), "BediStatus")) != null
                    && (datum = spalte(Ui.Find<DataGridView>(f, "dgvTmpPrint"), "Datum")) != null
                    && (kopf = Ui.Find<DataGridView>(f, "dgvTmpPrint").Columns["SH"].HeaderText) != null && Ui.Close(f),
                f => f is FormVorlaeufe && Ui.Close(f));
            // The print table joins both grids: the two deleted rows, then the unbooked one with
            // its own status text.
            Assert.Equal(new[] { "Papierkorb", "gelöscht", "Ohne Gebucht-Kennzeichen" }, status);
            Assert.Equal("S/H", kopf);
            Assert.All(datum, d => Assert.Matches(@"^\d\d\.\d\d\.$", d));
            Assert.NotEmpty(meldung);
        }

        [Fact]
        public void ColumnComparer_NumerischeSpalteFolgtDerSortierrichtung()
        {
            ListView lv = new ListView();
            // The "numeric" tag makes the comparer compare numbers, so 9 comes before 10 when
            // ascending, whereas as text "10" would sort before "9".
            lv.Columns.Add("Nr").Tag = "numeric";
            ListViewItem neun = lv.Items.Add("9"), zehn = lv.Items.Add("10");
            ColumnComparer comparer = new ColumnComparer();
            lv.Sorting = SortOrder.Ascending;
            Assert.True(comparer.Compare(neun, zehn) < 0);
            lv.Sorting = SortOrder.Descending;
            // The comparer takes the direction from the items' ListView, so switching Sorting
            // flips the result.
            Assert.True(comparer.Compare(neun, zehn) > 0);
        }

        [Fact]
        public void Job5_HilfeKnopfUndF1OeffnenDieHilfedatei()
        {
            string protokoll = Path.Combine(Path.GetTempPath(), "hilfe-" + Guid.NewGuid() + ".txt");
            string viewer = protokoll + ".sh";
            // The script appends its first argument on each call, so the number of lines equals
            // the number of help openings.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" >> " + protokoll + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            // True once the log has exactly n lines; used as a step condition to wait for the
            // viewer.
            Func<int, bool> aufgerufen = n => File.Exists(protokoll) && File.ReadAllLines(protokoll).Length == n;
            // First the Help button, then, after one call is logged, OnHelpRequested is raised
            // through reflection as F1 would raise it, then a wait for the second call.
            ergebnis(f => Ui.Click(f, "btnHelp"),
                f => aufgerufen(1) && f.BeginInvoke(new Action(() => typeof(Control).GetMethod("OnHelpRequested", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { new HelpEventArgs(Point.Empty) }))) != null,
                f => aufgerufen(2));
            Assert.Equal(new[] { Program.HELP_FILE, Program.HELP_FILE }, File.ReadAllLines(protokoll));
            // Checks the leading characters of the help file next to the binaries.
            Assert.StartsWith("ITSF", File.ReadAllText(Path.Combine(Basis, Program.HELP_FILE)));
        }

        [Fact]
        public void Job6_FensterlageBleibtUeberStartsErhalten()
        {
            // The first run moves and resizes the batch list and resizes the result form; closing
            // them is expected to store their positions.
            Ui.Run(start,
                f => f is FormVorlaeufe && (f.Bounds = new Rectangle(40, 30, 700, 400)) != Rectangle.Empty && vorlaeufe(f),
                hinweis,
                f => f is FormBuchungen && (f.Size = new Size(820, 520)) != Size.Empty && Ui.Close(f),
                f => f is FormVorlaeufe && Ui.Close(f));
            // Reload discards the settings held in memory, so the second run reads what was
            // stored.
            global::Buchungsinfo.Properties.Settings.Default.Reload();

            Rectangle vorlaeufeLage = Rectangle.Empty, buchungenLage = Rectangle.Empty;
            Ui.Run(start,
                f => f is FormVorlaeufe && (vorlaeufeLage = f.Bounds) != Rectangle.Empty && vorlaeufe(f),
                hinweis,
                f => f is FormBuchungen && (buchungenLage = f.Bounds) != Rectangle.Empty && Ui.Close(f),
                f => f is FormVorlaeufe && Ui.Close(f));
            Assert.Equal(new Rectangle(40, 30, 700, 400), vorlaeufeLage);
            // The result form is expected to take the batch list's position, combined with its own
            // stored size.
            Assert.Equal(new Rectangle(40, 30, 820, 520), buchungenLage);
        }

        [Fact]
        public void Job6_VeralteteVersionBeendetDasProgrammMitMeldung()
        {
            // The current host is stopped first, then replaced by one serving the outdated-version
            // data.
            m_host.Stop();
            m_host = host("Buchungsinfo", "belege-veraltet.xml");
            string meldung = null;
            // After the batch check only the message box is expected, so no closing steps follow.
            Ui.Run(start, vorlaeufe,
                f => f.GetType().Name == "MessageBoxForm" && (meldung = Ui.Meldung(f)) != null && Ui.Close(f));
            Assert.Contains("Die Version V.1.5.0.0 der Beleglinkprüfung ist veraltet", meldung);
        }

        [Fact]
        public void Job6_ProxyAnmeldungWirdErfragtUndVerwendet()
        {
            // A proxy in front of the stand-in that asks for credentials and relays once it has them.
            List<string> anmeldungen = new List<string>();
            HttpListener proxy = new HttpListener();
            proxy.Prefixes.Add("http://+:18081/");
            proxy.Start();
            new Thread(() =>
            {
                while (proxy.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = proxy.GetContext(); } catch (Exception) { return; }
                    string anmeldung = ctx.Request.Headers["Proxy-Authorization"];
                    lock (anmeldungen) anmeldungen.Add(anmeldung);
                    // Any request without the expected Basic header gets a 407 with a Basic
                    // challenge, which leads the program to ask for credentials.
                    if (anmeldung != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("benutzer:geheim")))
                    {
                        ctx.Response.StatusCode = 407;
                        ctx.Response.AddHeader("Proxy-Authenticate", "Basic realm=\"Proxy\"");
                        ctx.Response.Close();
                        continue;
                    }
                    using (WebClient weiter = new WebClient { Proxy = new WebProxy("http://127.0.0.1:18080") })
                    {
                        weiter.Headers["Content-Type"] = ctx.Request.ContentType ?? "text/plain";
                        byte[] antwort;
                        try
                        {
                            // A POST body is read by its Content-Length and sent on; every other
                            // method is relayed as a download.
                            antwort = ctx.Request.HttpMethod == "POST" ? weiter.UploadData(ctx.Request.Url, new BinaryReader(ctx.Request.InputStream).ReadBytes((int)ctx.Request.ContentLength64))
                                : weiter.DownloadData(ctx.Request.Url);
                        }
                        catch (WebException ex)
                        {
                            // Error responses from upstream are passed back with their status code
                            // and body.
                            ctx.Response.StatusCode = (int)((HttpWebResponse)ex.Response).StatusCode;
                            antwort = new BinaryReader(ex.Response.GetResponseStream()).ReadBytes((int)ex.Response.ContentLength);
                        }
                        ctx.Response.ContentType = weiter.ResponseHeaders["Content-Type"] ?? "text/xml; charset=utf-8";
                        ctx.Response.Close(antwort, false);
                    }
                }
            }) { IsBackground = true }.Start();

            IWebProxy standard = WebRequest.DefaultWebProxy;
            // The program's requests now go through this proxy; the previous proxy is restored in
            // finally.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18081");
            // A fresh start: the redirect probe of the service address has not run yet.
            ((System.Collections.Hashtable)typeof(TORDEREL.BEDI.HttpRedirectionManager).GetField("uriRedirections", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            try
            {
                // The ProxyInfo form is filled in and confirmed; the assignments sit in the &&
                // chain only so they run before the click.
                Ui.Run(start, vorlaeufe,
                    f => f is ProxyInfo && (Ui.Find<TextBox>(f, "txtBxUser").Text = "benutzer") != null
                        && (Ui.Find<MaskedTextBox>(f, "txtBxPW").Text = "geheim") != null && Ui.Click(f, "btnOK"),
                    hinweis,
                    f => f is FormBuchungen && Ui.Close(f),
                    f => f is FormVorlaeufe && Ui.Close(f));
            }
            finally
            {
                WebRequest.DefaultWebProxy = standard;
                proxy.Stop();
            }
            // The first request carried no credentials, which proves the program asked for them
            // only after the challenge.
            Assert.Null(anmeldungen[0]);
            // Checks that a later request carried the expected Basic header.
            Assert.Contains("Basic YmVudXR6ZXI6Z2VoZWlt", anmeldungen);
        }
    }
}

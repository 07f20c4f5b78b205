/*
 * Runs the consistency check for receipt links through the factory KonsistenzpruefungImpl against
 * the receipt service the fixture starts: reading batches, bookings and receipt ids, checking
 * them, counting and filtering by receipt system and writing a trace log. The fixture's host lives
 * for all tests of the class, and the collection keeps them from running in parallel with other
 * tests of the same collection.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using BelegService;
using Logik;
using Tests.ClientSelection;
using Xunit;

namespace Tests.Logik
{
    /// <summary>
    /// Starts the receipt web-service stand-in over tests/Logik/data/belege.xml on the port of the
    /// test assembly's defaultProxy and puts the card of the BEDI tests into the reader.
    /// </summary>
    public class LogikBelegServiceFixture : IDisposable
    {
        private readonly BelegServiceHost m_host;

        public LogikBelegServiceFixture()
        {
            // The variable is set before the host starts; it points to the card certificate file
            // under BEDI/data.
            Environment.SetEnvironmentVariable("DVCCSA_ZERTIFIKAT", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BEDI", "data", "karte.cer"));
            // The host listens on the port the default web proxy gives for the service URL, so
            // requests sent through that proxy reach it.
            m_host = new BelegServiceHost(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logik", "data", "belege.xml"),
                WebRequest.DefaultWebProxy.GetProxy(new Uri("http://ws.vendor.example/")).Port);
            m_host.Start();
        }

        public void Dispose()
        {
            m_host.Stop();
        }
    }

    /// <summary>
    /// Jobs 1 to 3: the Beleglinkprüfung on the service-provider route (tests/data/serviceprovider.xml).
    /// A message box would only come from an error path; the closer dismisses it and the test fails.
    /// </summary>
    [Collection("BelegService")]
    public class KonsistenzpruefungTests : IClassFixture<LogikBelegServiceFixture>
    {
        private const string Papierkorb = "6FA459EA-EE8A-3CA4-894E-DB77E160355E";
        private const string Geloescht = "886313E1-3B8A-5372-9B90-0C9AEE199E5D";
        private const string Ungebucht = "1B4E28BA-2FA1-11D2-883F-0016D3CCA427";

        /// <summary>
        /// Every test builds its check through the factory with the same component id, name and
        /// version; only start parameter and log file differ.
        /// </summary>
        private static IKonsistenzpruefung start(string parameter, string logFile)
        {
            return KonsistenzpruefungImpl.getKonsistenzpruefungImpl("CRW00082", "Beleglinkprüfung", "V.1.5.0.0", parameter, logFile);
        }

        [Fact]
        public void Job1_NoFlaggedReceiptEmptiesLinks()
        {
            using (DialogCloser closer = new DialogCloser("MessageBox", f => f.Close()))
            {
                IKonsistenzpruefung k = start("29098,10002,20230101,DATEN2", "");
                Assert.True(k.readVorlaeufe());
                // The only booking read is batch 301 of client 10002 in DATEN2.
                Assert.True(k.readBuchungen(new[] { "301" }));
                Assert.True(k.readBelegIDs(new[] { "12-2023/0001" }));
                Assert.Equal(1, k.dtBelegIDs.Rows.Count);

                Assert.True(k.checkBelegIDs(null));
                // The one receipt id read is removed by the check, leaving the table empty.
                Assert.Equal(0, k.dtBelegIDs.Rows.Count);
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void Job1_AnalyseJoinsNonProPostingsByBatchAndRecordNumber()
        {
            using (DialogCloser closer = new DialogCloser("MessageBox", f => f.Close()))
            {
                // A classic dataset (year, no date): its tables are filled as its OLE DB reads would leave them.
                IKonsistenzpruefung k = start("29098,10001,2023,DATEN1", "");
                Assert.False(k.isPro);
                DataSetKaReWe ds = (DataSetKaReWe)k.dtBelegIDs.DataSet;
                ds.BuchungZusatzinfo.AddBuchungZusatzinfoRow("12-2023/0001", 2, "BEDI \"" + Geloescht + "\"", -1, -1, "GELOESCHT");
                foreach (long nr in new long[] { 1, 2 })
                {
                    ds.Einzelbuchung.AddEinzelbuchungRow("12-2023/0001", nr, 460m, "H", 3400, 70002, new DateTime(2023, 1, 20), "RE-4712", "Werkzeug",
                        "", "", "", "", 0m, 0m, "EUR", "RE", "", 460m, 0, "", "", -1, -1, "");
                }

                // Bookings 1 and 2 share batch and number scheme; only 2 has a BEDI entry, so the
                // join by batch and record number gives one row carrying the entry's status.
                Assert.True(k.analyseBuchungen());
                DataSetKaReWe.BuchungOutputDataTable output = ds.BuchungOutput;
                Assert.Equal(1, output.Count);
                Assert.Equal(2, output[0].Nr);
                Assert.Equal("GELOESCHT", output[0].BediStatus);
                Assert.Equal("BEDI", output[0].Belegsystem);
                Assert.Empty(closer.Texts);
            }
        }

        [Fact]
        public void Job2_CountsRemoveDORG_DDMSAndStatus()
        {
            using (DialogCloser closer = new DialogCloser("MessageBox", f => f.Close()))
            {
                IKonsistenzpruefung k = start("29098,10001,20230101,DATEN1", "");
                k.readVorlaeufe();
                k.readBuchungen(new[] { "101", "102" });
                k.readBelegIDs(new[] { "12-2023/0001", "12-2023/0002" });
                // Of the receipt ids read from batches 101 and 102, three are BEDI, one DDMS and
                // none DORG.
                Assert.Equal(3, k.getAnzahlBEDIBelege());
                Assert.Equal(1, k.getAnzahlDDMSBelege());
                Assert.Equal(0, k.getAnzahlDORGBelege());

                Assert.True(k.removeDORG_DDMS());
                Assert.Equal(3, k.dtBelegIDs.Rows.Count);
                // Column 2 holds the receipt reference; every row left starts with "BEDI ".
                Assert.All(k.dtBelegIDs.Rows.Cast<DataRow>(), r => Assert.StartsWith("BEDI ", (string)r[2]));
                Assert.Empty(closer.Texts);
            }

            IKonsistenzpruefung s = start("29098,10001,20230101,DATEN1", "");
            // getStatus needs nothing read first: 49, 50 and 52 give texts, 51 an empty string.
            Assert.Equal(new[] { "gebucht", "gesendet", "", "festgeschrieben" }, new[] { 49, 50, 51, 52 }.Select(s.getStatus));
        }

        [Fact]
        public void Job3_TraceWritesHeaderAndTheFailedCheck()
        {
            // The component's log folder, as the configuration database gives it to every project.
            string logDir = new KaReWe("CRW00082", "Belegauskunft", "29098,10001,2023,DATEN1").LogPfad;
            Directory.CreateDirectory(logDir);
            string logFile = Path.Combine(logDir, "LogikTest.log");
            // Deleting the log first makes the assertions below see only this run's trace.
            File.Delete(logFile);

            using (DialogCloser closer = new DialogCloser("MessageBox", f => f.Close()))
            {
                // The receipt service does not know client 10003: the check traces the fault and throws.
                IKonsistenzpruefung k = start("29098,10003,20230101,DATEN3", "LogikTest.log");
                Assert.True(k.readVorlaeufe());
                Assert.True(k.readBelegIDs(new[] { "12-2023/0001" }));
                // ThrowsAny accepts any exception type, and the message has to name the unknown
                // client.
                Exception e = Assert.ThrowsAny<Exception>(() => k.checkBelegIDs(null));
                Assert.Contains("10003", e.Message);
                Assert.Empty(closer.Texts);
            }

            // The log is read after the check has thrown, so it must hold the start header and the
            // failing method.
            string log = File.ReadAllText(logFile);
            Assert.Contains("Applikation gestartet.", log);
            Assert.Contains("Current user: ", log);
            Assert.Contains("Error: ", log);
            Assert.Contains("checkBelegIDs(): ", log);
        }
    }
}

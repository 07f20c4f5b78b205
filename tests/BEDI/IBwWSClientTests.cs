/*
 * Runs IBwWSClient against the local receipt service host, which the fixture starts once for the
 * class; the client reaches it through the test assembly's default proxy. The tests share state
 * beyond the host: its recorded request list, HttpRedirectionManager's static redirection table,
 * WebRequest.DefaultWebProxy and the certificate environment variable. Tests that change the proxy
 * or the variable put them back in finally blocks, so the following tests see the fixture's setup
 * again. Job5_RedirectFollowedOnceThenCached clears the redirection table first, so its probe is
 * counted however the tests are ordered.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BelegService;
using TORDEREL.BEDI;
using Xunit;

namespace Tests.BEDI {
    /// <summary>
    /// Starts the receipt web-service stand-in over tests/BEDI/data/belege.xml on the port of the
    /// test assembly's defaultProxy (which leads the client to it) and puts the card certificate
    /// into the reader.
    /// </summary>
    public class BelegServiceFixture : IDisposable {
        /// <summary>
        /// Records every request it receives in Anfragen; Job5 compares the entries added after a
        /// known count.
        /// </summary>
        public readonly BelegServiceHost Host;
        public readonly String CardFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BEDI", "data", "karte.cer");

        public BelegServiceFixture() {
            // Set before any client exists; Job6 clears it to test the missing-card path and then
            // restores this value.
            Environment.SetEnvironmentVariable("DVCCSA_ZERTIFIKAT", CardFile);
            // The port is the one the default proxy gives for the service address, so the host
            // listens where the client's calls arrive.
            Host = new BelegServiceHost(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BEDI", "data", "belege.xml"),
                WebRequest.DefaultWebProxy.GetProxy(new Uri(IBwWSClientTests.ServiceUrl)).Port);
            Host.Start();
        }

        public void Dispose() {
            Host.Stop();
        }
    }

    /// <summary>
    /// xUnit runs classes of one named collection one after another, so the global proxy,
    /// redirection table and environment variable are not changed by two tests at once.
    /// </summary>
    [Collection("BelegService")]
    public class IBwWSClientTests : IClassFixture<BelegServiceFixture> {
        private const String Berater = "29098";
        private const String Mandant = "10001";
        private const String Gebucht = "3F2504E0-4F89-11D3-9A0C-0305E82C3301";
        private const String Ungebucht = "1B4E28BA-2FA1-11D2-883F-0016D3CCA427";
        private const String Papierkorb = "6FA459EA-EE8A-3CA4-894E-DB77E160355E";
        private const String Geloescht = "886313E1-3B8A-5372-9B90-0C9AEE199E5D";
        private const String Unbekannt = "00000000-0000-0000-0000-0000000000AA";
        internal const String ServiceUrl = "http://ws.vendor.example/ibwWS2/services/IbwWSService";
        private const String MovedUrl = "http://ws2.vendor.example/ibwWS2/services/IbwWSService";

        private readonly BelegServiceFixture m_fixture;

        public IBwWSClientTests(BelegServiceFixture fixture) {
            m_fixture = fixture;
        }

        [Fact]
        public void Job1_CheckedBelegeAndMissingIds() {
            IBwWSClient client = new IBwWSClient();
            // The answer maps a status key to the IDs in that state; Gebucht is asserted under
            // none of the three keys, and Unbekannt falls out here and is reported by
            // getNichtvorhandeneBelegIds instead.
            var checkedBelege = client.getCheckedBelege(Berater, Mandant, new[] { Gebucht, Ungebucht, Papierkorb, Geloescht, Unbekannt });

            Assert.Equal(new[] { Geloescht }, checkedBelege["GELOESCHT"]);
            Assert.Equal(new[] { Papierkorb }, checkedBelege["PAPIERKORB"]);
            Assert.Equal(new[] { Ungebucht }, checkedBelege["UNGEBUCHT"]);
            Assert.Equal(new[] { Unbekannt }, client.getNichtvorhandeneBelegIds(Berater, Mandant, new[] { Gebucht, Unbekannt }));
            // All known: the service answers one empty string, which the client returns as null.
            Assert.Null(client.getNichtvorhandeneBelegIds(Berater, Mandant, new[] { Gebucht, Papierkorb }));
        }

        [Fact]
        public void Job2_SetBelegInfoThenGetBelegInfo_MandantenAndTypen() {
            IBwWSClient client = new IBwWSClient();
            // A new upper-case GUID per run, so the receipt set here cannot clash with one written
            // by an earlier run.
            String guid = Guid.NewGuid().ToString().ToUpperInvariant();

            Assert.True(client.setBelegInfo(Berater, Mandant, new[] { new TOWSBeleg { guid = guid, belegtyp = "Kasse", status = "gebucht" } }));
            // Unbekannt is requested too; Assert.Single proves that unknown IDs are left out of
            // the result.
            TOWSBeleg beleg = Assert.Single(client.getBelegInfo(Berater, Mandant, new[] { guid, Unbekannt }));
            Assert.Equal(guid, beleg.guid);
            Assert.Equal("Kasse", beleg.belegtyp);
            Assert.Equal("gebucht", beleg.status);

            TOBelegMandant[] mandanten = client.getBelegMandanten();
            Assert.Contains(mandanten, m => m.berater == Berater && m.mandant == Mandant && m.name == "Mustermann Bau GmbH");
            // The order of the types is part of the assertion.
            Assert.Equal(new[] { "Rechnungseingang", "Kasse" }, client.getBelegTypen(Berater, Mandant));
        }

        [Fact]
        public void Job3_CheckVersionAndProxy() {
            Assert.True(new IBwWSClient().checkVersion("1.5.0.0"));
            Assert.False(new IBwWSClient().checkVersion("1.4.9.0"));
            Assert.True(new IBwWSClient().checkProxy("", "benutzer", "kennwort"));
        }

        [Fact]
        public void Job3_Proxy407RetriedWithTheLoginGiven() {
            // The redirect is resolved through the stand-in first, so the clients below send only
            // their calls through the proxy, which asks for a login (benutzer/geheim) and relays.
            new IBwWSClient().getBelegMandanten();
            // Kept to relay authorised requests to the host and to be restored in finally.
            IWebProxy standard = WebRequest.DefaultWebProxy;
            // The proxy listens on the port after the host's.
            int port = standard.GetProxy(new Uri(ServiceUrl)).Port + 1;
            HttpListener proxy = new HttpListener();
            proxy.Prefixes.Add("http://+:" + port + "/");
            proxy.Start();
            new Thread(() => {
                while(proxy.IsListening) {
                    HttpListenerContext ctx;
                    // GetContext throws once proxy.Stop runs in finally, which ends this
                    // background thread.
                    try { ctx = proxy.GetContext(); } catch(Exception) { return; }
                    // Anything but the Basic header of the expected login gets 407 with a Basic
                    // challenge and no body.
                    if(ctx.Request.Headers["Proxy-Authorization"] != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("benutzer:geheim"))) {
                        ctx.Response.StatusCode = 407;
                        ctx.Response.AddHeader("Proxy-Authenticate", "Basic realm=\"Proxy\"");
                        ctx.Response.Close();
                        continue;
                    }
                    // Authorised requests are forwarded through the original proxy to the host,
                    // the body read by its declared length, and the host's answer returned as XML.
                    using(WebClient weiter = new WebClient { Proxy = standard }) {
                        weiter.Headers["Content-Type"] = ctx.Request.ContentType;
                        ctx.Response.ContentType = "text/xml; charset=utf-8";
                        ctx.Response.Close(weiter.UploadData(ctx.Request.Url, new BinaryReader(ctx.Request.InputStream).ReadBytes((int)ctx.Request.ContentLength64)), false);
                    }
                }
            }) { IsBackground = true }.Start();
            try {
                // Each client meets the proxy without a login, is given one and repeats its call.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                IBwWSClient client = new IBwWSClient();
                // Without a login the proxy answers 407, which surfaces as a WebException.
                Assert.Throws<WebException>(() => client.getBelegMandanten());
                Assert.True(client.checkProxy("", "benutzer", "geheim"));
                Assert.Contains(client.getBelegMandanten(), m => m.mandant == Mandant);

                // A new proxy object for a second client, which must again fail first, this time
                // on getBelegTypen, and then succeed on setBelegInfo after checkProxy.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                client = new IBwWSClient();
                Assert.Throws<WebException>(() => client.getBelegTypen(Berater, Mandant));
                Assert.True(client.checkProxy("", "benutzer", "geheim"));
                Assert.True(client.setBelegInfo(Berater, Mandant, new[] { new TOWSBeleg { guid = Guid.NewGuid().ToString().ToUpperInvariant(), belegtyp = "Kasse" } }));
            }
            finally {
                // Restored so later tests reach the host directly again.
                WebRequest.DefaultWebProxy = standard;
                proxy.Stop();
            }
        }

        [Fact]
        public void Job4_ServiceFaultCodes() {
            IBwWSClient client = new IBwWSClient();
            // An unknown client gives a fault whose message ends with its code, here 12.
            BEDIHttpException e = Assert.Throws<BEDIHttpException>(() => client.getBelegTypen(Berater, "99"));
            Assert.Equal("Mandant 99 des Beraters 29098 ist nicht bekannt. Fehlercode: 12", e.Message);
            // Code 0 is no error: the call returns without a result.
            Assert.Null(client.getBelegTypen(Berater, "10003"));
            // A detail without code reaches the caller whole.
            Assert.Equal("Wartungsarbeiten", Assert.Throws<BEDIHttpException>(() => client.getBelegTypen(Berater, "10004")).Message);
        }

        [Fact]
        public void Job5_RedirectFollowedOnceThenCached() {
            ((Hashtable)typeof(HttpRedirectionManager).GetField("uriRedirections", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
            // Only requests added after this count belong to this test.
            int start = m_fixture.Host.Anfragen.Count;

            new IBwWSClient().getBelegMandanten();
            new IBwWSClient().getBelegMandanten();

            // One GET probe to the service address, then both calls POST to the moved address: the
            // second client does not probe, so the redirect was cached.
            Assert.Equal(new[] { "GET " + ServiceUrl, "POST " + MovedUrl, "POST " + MovedUrl }, m_fixture.Host.Anfragen.Skip(start));
        }

        [Fact]
        public void Job5_RelativeRedirectResolvedAgainstTheServiceUrl() {
            Uri uri = new Uri("http://ws3.vendor.example/ibwWS2/services/IbwWSService");
            // The host answers with a relative location; the result keeps scheme and host and
            // takes the new path.
            Assert.True(HttpRedirectionManager.GetHttpRedirection(ref uri));
            Assert.Equal("http://ws3.vendor.example/ibwWS3/services/IbwWSService", uri.AbsoluteUri);
        }

        [Fact]
        public void Job5_ProbesReleaseTheirConnections() {
            // Three new addresses per overload, more than the connections one host gets: each probe
            // must give its connection back.
            WebProxy standIn = new WebProxy(WebRequest.DefaultWebProxy.GetProxy(new Uri(ServiceUrl)));
            // Run as a task so that probes stuck on exhausted connections show as a failed
            // 20-second wait instead of a hung test.
            Task probes = Task.Run(() => {
                for(int i = 0; i < 3; i++) {
                    Uri a = new Uri("http://ws.vendor.example/a" + i), b = new Uri("http://ws.vendor.example/b" + i), c = new Uri("http://ws.vendor.example/c" + i);
                    // Each round calls the three overloads: plain, proxy address with credentials,
                    // and proxy object.
                    Assert.False(HttpRedirectionManager.GetHttpRedirection(ref a));
                    Assert.False(HttpRedirectionManager.GetHttpRedirection(ref b, standIn.Address.AbsoluteUri, new NetworkCredential()));
                    Assert.False(HttpRedirectionManager.GetHttpRedirection(ref c, standIn));
                }
            });
            try {
                Assert.True(probes.Wait(20000));
            }
            finally {
                // Closes the connections left to the example host through that proxy, so later
                // tests start without them.
                ServicePointManager.FindServicePoint(new Uri("http://ws.vendor.example/"), standIn).CloseConnectionGroup("");
            }
        }

        [Fact]
        public void Job6_SmartCard() {
            IBwWSClient client = new IBwWSClient();
            client.getBelegMandanten();
            // Reads the private field by reflection to inspect the certificates the client
            // attached.
            Object ws = typeof(IBwWSClient).GetField("ws", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
            var certificates = (X509CertificateCollection)ws.GetType().GetProperty("ClientCertificates").GetValue(ws);
            // Exactly one certificate, with the same hash as the card file.
            Assert.Equal(new X509Certificate(m_fixture.CardFile).GetCertHashString(), Assert.Single(certificates.Cast<X509Certificate>()).GetCertHashString());

            // Without the variable, calls fail with a message containing IoNoCertificate and
            // checkProxy returns false.
            Environment.SetEnvironmentVariable("DVCCSA_ZERTIFIKAT", null);
            try {
                BEDIHttpException e = Assert.Throws<BEDIHttpException>(() => new IBwWSClient().getBelegTypen(Berater, Mandant));
                Assert.Contains(MessageIDs.IoNoCertificate, e.Message);
                Assert.False(new IBwWSClient().checkProxy("", "benutzer", "kennwort"));
            }
            finally {
                Environment.SetEnvironmentVariable("DVCCSA_ZERTIFIKAT", m_fixture.CardFile);
            }
        }

        [Fact]
        public void Job7_ExceptionsAndAddressesLogged() {
            // The start offset makes only text written by this test be read.
            String log = Path.Combine(Path.GetTempPath(), "BediWS.log");
            long start = File.Exists(log) ? new FileInfo(log).Length : 0;

            new IBwWSClient().getBelegMandanten();
            Assert.Throws<BEDIHttpException>(() => new IBwWSClient().getBelegTypen("4711", Mandant));

            String written;
            // Opened with ReadWrite sharing, so reading works while another handle may still hold
            // the log open for writing.
            using(FileStream fs = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                fs.Seek(start, SeekOrigin.Begin);
                written = new StreamReader(fs).ReadToEnd();
            }
            // The entry pairs the redirected address with the method called.
            Assert.Contains(MovedUrl + "--> getBelegMandanten()", written);
            // An unknown consultant yields fault code 11, and its message is written to the log.
            Assert.Contains("Berater 4711 ist nicht bekannt. Fehlercode: 11", written);
        }
    }
}

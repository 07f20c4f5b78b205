/*
 * STAND-IN for the receipt web service "IbwWSService" (Belege online) that TORDEREL.BEDI's
 * IBwWSClient calls. The real service cannot be had; this one answers the operations the client
 * uses as SOAP 1.1 document/literal (wrapped, namespace http://xml.torderel.de/ibwws2/v01/BEDI,
 * parameters, return element <opReturn> and array items unqualified, items named after their
 * type: <string>, <TOBelegMandant>, <TOWSBeleg>) over the receipt store it loads from one file.
 * It listens with an HttpListener on http://+:PORT/ (default 18080) and takes the absolute-form
 * requests of a client whose defaultProxy points at it, so any host name reaches it.
 *
 * Start as a program:  mono BelegService.exe <receipt store file> [port]
 * Start in-process:    using (var host = new BelegService.BelegServiceHost(file)) { host.Start(); ... }
 * (Tests that start it put their class into the xunit collection "BelegService", so that only
 * one listener holds the port at a time. The client also needs a card: the environment variable
 * DVCCSA_ZERTIFIKAT names its certificate file, see stubs/native/DVCCSABase002.c.)
 *
 * RECEIPT STORE FORMAT (sample: stubs/data/belege.xml)
 * <belegstore>
 *   <umzug von="http://ws.vendor.example/ibwWS2/services/IbwWSService"
 *          nach="http://ws2.vendor.example/ibwWS2/services/IbwWSService" />   optional, repeatable:
 *          the service moved; any request to host+path "von" gets 307 with Location "nach".
 *   <komponente name="beleglinkpruefung" minVersion="1.5.0.0" />   lowest accepted version per
 *          component (checkDllVersion: true when the sent version is at least minVersion, false
 *          for an older or unreadable version or an unknown component).
 *   <berater nr="29098" [fehler="code,text"]>
 *     <mandant nr="10001" name="Mustermann Bau GmbH" [fehler="code,text"]>
 *       <belegtyp name="Rechnungseingang" />                 getBelegTypen, in this order
 *       <beleg guid="3F2504E0-..." typ="Rechnungseingang" status="gebucht|ungebucht|papierkorb|geloescht" />
 *     </mandant>
 *   </berater>
 * </belegstore>
 * Numbers compare numerically when both sides are numbers ("010001" = "10001"), GUIDs without
 * regard to case. An unknown berater answers the fault BelegWSException with detail
 * "11,Berater .. ist nicht bekannt.", an unknown mandant "12,Mandant .. ist nicht bekannt."; a
 * berater or mandant with a "fehler" attribute answers that detail to every call for it.
 * Operations:
 *   getBelegMandanten()                          every berater/mandant pair (berater, mandant, name)
 *   getBelegTypen(berater, mandant)              the mandant's belegtyp names
 *   getNichtvorhandeneBelegIds(berater, mandant, guids)  the guids that are not in the mandant's
 *                                                store; one empty string when all are there
 *   checkGebuchteBelege(berater, mandant, gebuchteGuids) of the given guids: geloeschteGuids
 *                                                (status geloescht), papierkorbGuids (papierkorb),
 *                                                ungebuchteGuids (ungebucht); unknown and booked ones
 *                                                are in no list
 *   getBeleg(berater, mandant, guids)            the stored receipts (guid, belegtyp, status) among guids
 *   setBeleg(berater, mandant, beleg)            adds or replaces receipts by guid (kept in memory,
 *                                                the file is not written); status defaults to ungebucht
 *   checkDllVersion(dllName, verionsID)          see komponente
 * Other operations get a Client fault; a GET that is not redirected gets 200 with a short text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace BelegService {
    public class BelegServiceHost : IDisposable {
        private const String SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        private const String ServiceNs = "http://xml.torderel.de/ibwws2/v01/BEDI";
        private static readonly XNamespace XsiNs = "http://www.w3.org/2001/XMLSchema-instance";

        private readonly XDocument m_store;
        private readonly HttpListener m_listener = new HttpListener();
        private Thread m_thread;

        /// <summary>
        /// Every request received, as "METHOD http://host/path", in order.
        /// </summary>
        public readonly List<String> Anfragen = new List<String>();

        public BelegServiceHost(String dataFile, int port = 18080) {
            m_store = XDocument.Load(dataFile);
            m_listener.Prefixes.Add("http://+:" + port + "/");
        }

        public static int Main(String[] args) {
            if(args.Length < 1) {
                Console.Error.WriteLine("Aufruf: BelegService.exe <Belegdatei> [Port]");
                return 1;
            }
            BelegServiceHost host = new BelegServiceHost(args[0], args.Length > 1 ? Int32.Parse(args[1]) : 18080);
            host.Start();
            Console.WriteLine("Beleg-Webservice (Stand-in) bereit: " + args[0]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public void Start() {
            m_listener.Start();
            m_thread = new Thread(run) { IsBackground = true };
            m_thread.Start();
        }

        public void Stop() {
            if(m_listener.IsListening) {
                m_listener.Stop();
            }
            m_listener.Close();
        }

        public void Dispose() {
            Stop();
        }

        private void run() {
            while(m_listener.IsListening) {
                HttpListenerContext ctx;
                try {
                    ctx = m_listener.GetContext();
                }
                catch(Exception) {
                    return;
                }
                try {
                    handle(ctx);
                }
                catch(Exception e) {
                    Console.Error.WriteLine(e);
                    try {
                        ctx.Response.StatusCode = 500;
                        ctx.Response.Close();
                    }
                    catch(Exception) { }
                }
            }
        }

        private void handle(HttpListenerContext ctx) {
            HttpListenerRequest req = ctx.Request;
            String host = (req.Headers["Host"] ?? req.Url.Host).Split(':')[0];
            String address = "http://" + host + req.Url.AbsolutePath;
            lock(Anfragen) {
                Anfragen.Add(req.HttpMethod + " " + address);
            }
            Console.WriteLine(req.HttpMethod + " " + address);

            foreach(XElement umzug in m_store.Root.Elements("umzug")) {
                Uri von = new Uri((String)umzug.Attribute("von"));
                if(String.Equals(von.Host, host, StringComparison.OrdinalIgnoreCase) && von.AbsolutePath == req.Url.AbsolutePath) {
                    ctx.Response.StatusCode = 307;
                    ctx.Response.RedirectLocation = (String)umzug.Attribute("nach");
                    ctx.Response.Close();
                    return;
                }
            }
            if(req.HttpMethod != "POST") {
                write(ctx.Response, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("IbwWSService (Stand-in)"));
                return;
            }

            XElement call = XDocument.Load(req.InputStream).Root.Element(XName.Get("Body", SoapNs)).Elements().First();
            XElement body;
            int status = 200;
            try {
                if(call.Name.NamespaceName != ServiceNs) {
                    throw new Fault("Client", "Unbekannte Operation " + call.Name, null);
                }
                body = new XElement(XName.Get(call.Name.LocalName + "Response", ServiceNs),
                    new XElement(call.Name.LocalName + "Return", execute(call)));
            }
            catch(Fault f) {
                status = 500;
                body = new XElement(XName.Get("Fault", SoapNs),
                    new XElement("faultcode", new XAttribute(XNamespace.Xmlns + "ns1", f.CodeNs), "ns1:" + f.Code),
                    new XElement("faultstring", f.Message),
                    new XElement("detail", f.Detail));
            }
            XDocument answer = new XDocument(new XElement(XName.Get("Envelope", SoapNs),
                new XAttribute(XNamespace.Xmlns + "soapenv", SoapNs),
                new XAttribute(XNamespace.Xmlns + "xsi", XsiNs),
                new XElement(XName.Get("Body", SoapNs), body)));
            MemoryStream ms = new MemoryStream();
            using(XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) })) {
                answer.Save(w);
            }
            write(ctx.Response, status, "text/xml; charset=utf-8", ms.ToArray());
        }

        private static void write(HttpListenerResponse resp, int status, String contentType, byte[] data) {
            resp.StatusCode = status;
            resp.ContentType = contentType;
            resp.ContentLength64 = data.Length;
            resp.OutputStream.Write(data, 0, data.Length);
            resp.Close();
        }

        /// <summary>
        /// Runs one operation and returns the content of its return element.
        /// </summary>
        private Object execute(XElement call) {
            switch(call.Name.LocalName) {
                case "getBelegMandanten":
                    return m_store.Root.Elements("berater").SelectMany(b => b.Elements("mandant").Select(m =>
                        new XElement("TOBelegMandant",
                            new XElement("berater", (String)b.Attribute("nr")),
                            new XElement("mandant", (String)m.Attribute("nr")),
                            new XElement("name", (String)m.Attribute("name"))))).ToList();
                case "getBelegTypen":
                    return findMandant(call).Elements("belegtyp").Select(t => new XElement("string", (String)t.Attribute("name"))).ToList();
                case "getNichtvorhandeneBelegIds": {
                        XElement mandant = findMandant(call);
                        List<XElement> missing = guids(call, "guids").Where(g => findBeleg(mandant, g) == null)
                            .Select(g => new XElement("string", g)).ToList();
                        if(missing.Count == 0) {
                            missing.Add(new XElement("string", ""));
                        }
                        return missing;
                    }
                case "checkGebuchteBelege": {
                        XElement mandant = findMandant(call);
                        List<XElement> belege = guids(call, "gebuchteGuids").Select(g => findBeleg(mandant, g)).Where(b => b != null).ToList();
                        return new Object[] {
                            guidList("geloeschteGuids", belege, "geloescht"),
                            guidList("papierkorbGuids", belege, "papierkorb"),
                            guidList("ungebuchteGuids", belege, "ungebucht") };
                    }
                case "getBeleg": {
                        XElement mandant = findMandant(call);
                        return guids(call, "guids").Select(g => findBeleg(mandant, g)).Where(b => b != null).Select(b =>
                            new XElement("TOWSBeleg",
                                new XElement("guid", (String)b.Attribute("guid")),
                                new XElement("belegtyp", (String)b.Attribute("typ")),
                                new XElement("status", (String)b.Attribute("status")))).ToList();
                    }
                case "setBeleg": {
                        XElement mandant = findMandant(call);
                        XElement array = call.Elements().FirstOrDefault(e => e.Name.LocalName == "beleg");
                        foreach(XElement item in array == null ? new XElement[0] : array.Elements()) {
                            String guid = text(item, "guid");
                            XElement old = findBeleg(mandant, guid);
                            if(old != null) {
                                old.Remove();
                            }
                            String status = text(item, "status");
                            mandant.Add(new XElement("beleg", new XAttribute("guid", guid), new XAttribute("typ", text(item, "belegtyp") ?? ""),
                                new XAttribute("status", String.IsNullOrEmpty(status) ? "ungebucht" : status)));
                        }
                        return "true";
                    }
                case "checkDllVersion": {
                        XElement komponente = m_store.Root.Elements("komponente")
                            .FirstOrDefault(k => String.Equals((String)k.Attribute("name"), text(call, "dllName"), StringComparison.OrdinalIgnoreCase));
                        Version version;
                        bool ok = komponente != null && Version.TryParse(text(call, "verionsID") ?? "", out version)
                            && version >= new Version((String)komponente.Attribute("minVersion"));
                        return ok ? "true" : "false";
                    }
                default:
                    throw new Fault("Client", "Die Operation " + call.Name.LocalName + " wird nicht angeboten.", null);
            }
        }

        private static XElement guidList(String name, List<XElement> belege, String status) {
            return new XElement(name, belege.Where(b => (String)b.Attribute("status") == status)
                .Select(b => new XElement("string", (String)b.Attribute("guid"))));
        }

        private XElement findMandant(XElement call) {
            String beraterNr = text(call, "berater");
            String mandantNr = text(call, "mandant");
            XElement berater = m_store.Root.Elements("berater").FirstOrDefault(b => sameNumber((String)b.Attribute("nr"), beraterNr));
            if(berater == null) {
                throw new BelegWSFault("11,Berater " + beraterNr + " ist nicht bekannt.");
            }
            checkFehler(berater);
            XElement mandant = berater.Elements("mandant").FirstOrDefault(m => sameNumber((String)m.Attribute("nr"), mandantNr));
            if(mandant == null) {
                throw new BelegWSFault("12,Mandant " + mandantNr + " des Beraters " + beraterNr + " ist nicht bekannt.");
            }
            checkFehler(mandant);
            return mandant;
        }

        private static void checkFehler(XElement element) {
            String fehler = (String)element.Attribute("fehler");
            if(!String.IsNullOrEmpty(fehler)) {
                throw new BelegWSFault(fehler);
            }
        }

        private static XElement findBeleg(XElement mandant, String guid) {
            return mandant.Elements("beleg").FirstOrDefault(b => String.Equals((String)b.Attribute("guid"), guid, StringComparison.OrdinalIgnoreCase));
        }

        private static bool sameNumber(String a, String b) {
            long x, y;
            if(a != null && b != null && Int64.TryParse(a.Trim(), out x) && Int64.TryParse(b.Trim(), out y)) {
                return x == y;
            }
            return String.Equals(a == null ? null : a.Trim(), b == null ? null : b.Trim());
        }

        private static String text(XElement parent, String localName) {
            XElement e = parent.Elements().FirstOrDefault(x => x.Name.LocalName == localName);
            return e == null || e.Attribute(XsiNs + "nil") != null ? null : e.Value;
        }

        private static IEnumerable<String> guids(XElement call, String localName) {
            XElement array = call.Elements().FirstOrDefault(x => x.Name.LocalName == localName);
            return array == null ? new String[0] : array.Elements().Select(e => e.Value);
        }

        private class Fault : Exception {
            public readonly String Code;
            public readonly String CodeNs;
            public readonly String Detail;
            public Fault(String code, String message, String detail) : this(code, SoapNs, message, detail) { }
            protected Fault(String code, String codeNs, String message, String detail) : base(message) {
                Code = code;
                CodeNs = codeNs;
                Detail = detail;
            }
        }

        /// <summary>
        /// The service's own fault: code BelegWSException, "code,text" in the detail.
        /// </summary>
        private class BelegWSFault : Fault {
            public BelegWSFault(String detail)
                : base("BelegWSException", ServiceNs, detail.Substring(detail.IndexOf(',') + 1), detail) { }
        }
    }
}

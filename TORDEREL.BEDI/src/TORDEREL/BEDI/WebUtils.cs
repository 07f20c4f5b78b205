/*
 * Applies shared HTTP settings to raw requests and SOAP proxies: proxy choice, automatic
 * redirects, a five minute timeout and a client certificate. The certificate comes from a new
 * Certifications object on every call; a null result leaves the request without one. The class
 * also declares a native entry point for reading card certificates and a store lookup that signs
 * and verifies a value with the certificate it finds.
 */
using System;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Web.Services.Protocols;
using System.Runtime.InteropServices;

namespace TORDEREL.BEDI {
    public class WebUtils {
        /// <summary>
        /// In milliseconds: 300000 ms is five minutes.
        /// </summary>
        private const int DEFAULT_TIMEOUT = 300000;

        private WebUtils() { }
        public static void SetDefaultHttpSettings(HttpWebRequest httpRequest) {
            httpRequest.Proxy = WebRequest.DefaultWebProxy;
            httpRequest.AllowAutoRedirect = true;
            httpRequest.Timeout = DEFAULT_TIMEOUT;
            // Clearing first keeps repeated calls on the same request from adding the certificate
            // more than once.
            httpRequest.ClientCertificates.Clear();

            X509Certificate certificate = GetCertificate();
            if(certificate != null) {
                httpRequest.ClientCertificates.Add(certificate);
            }

        }
        /// <summary>
        /// Same as SetDefaultHttpSettings but leaves Proxy untouched, so a proxy the caller set
        /// beforehand survives.
        /// </summary>
        public static void SetSettingsWithoutProxy(HttpWebRequest httpRequest) {
            httpRequest.AllowAutoRedirect = true;
            httpRequest.Timeout = DEFAULT_TIMEOUT;
            httpRequest.ClientCertificates.Clear();

            X509Certificate certificate = GetCertificate();
            if(certificate != null) {
                httpRequest.ClientCertificates.Add(certificate);
            }
        }
        public static void SetDefaultHttpSettings(HttpWebClientProtocol httpProtocol) {
            httpProtocol.Proxy = WebRequest.DefaultWebProxy;
            httpProtocol.AllowAutoRedirect = true;
            httpProtocol.Timeout = DEFAULT_TIMEOUT;
            httpProtocol.ClientCertificates.Clear();
            X509Certificate certificate = GetCertificate();
            if(certificate != null) {
                httpProtocol.ClientCertificates.Add(certificate);
            }
        }
        /// <summary>
        /// Adds without clearing, so certificates already on the protocol are kept.
        /// </summary>
        public static void SetCertificate(HttpWebClientProtocol httpProtocol) {
            X509Certificate certificate = GetCertificate();
            if(certificate != null) {
                httpProtocol.ClientCertificates.Add(certificate);
            }
        }
        public enum ApplicationTypes : byte {
            Sign,
            Crypt,
            Crypt2,
            Auth
        }

        /// <summary>
        /// The enum and byte arguments are passed as single bytes. The output buffer is marshalled
        /// as a fixed 4096-byte array, and its used length comes back in certificateOutLength.
        /// </summary>
        [DllImport("DVCCSABase002.DLL", EntryPoint = "DVCCSAbase_ReadCertificates")]
        public static extern int ReadCertificates([MarshalAs(UnmanagedType.I1)] ApplicationTypes certificateHierarchy,
            [MarshalAs(UnmanagedType.I1)] byte certificateType,
            [MarshalAs(UnmanagedType.I1)] byte certificateStructVersion,
            bool certificateConvert,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1)] byte[] certificateIn,
            [MarshalAs(UnmanagedType.U4)] uint certificateInLength,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I1, SizeConst = 4096)] byte[] certificateOut,
            [MarshalAs(UnmanagedType.U4)] ref uint certificateOutLength);

        private static X509Certificate GetCertificate() {
            return (new Certifications()).Certificate;
        }
        private static X509Certificate2 GetCertificateFromStore() {

            String nummer = String.Empty;
            X509Certificate2 bedi_cert = null;
            //Zertifikatsstore auswerten
            X509Store store = new X509Store("My", StoreLocation.CurrentUser);
            try {

                store.Open(OpenFlags.ReadOnly);

                //Alle gültigen Zertifikate im Store enumerieren
                X509Certificate2Enumerator certEnum = store.Certificates.GetEnumerator();
                while(certEnum.MoveNext()) {
                    X509Certificate2 cert = certEnum.Current;

                    // die wenigen Zertifikate für Signatur auswerten
                    X509ExtensionEnumerator enumex = cert.Extensions.GetEnumerator();
                    while(enumex.MoveNext()) {
                        X509Extension extension = enumex.Current;
                        if(extension.Oid.Value.Equals("2.5.29.15") && extension.Format(false).Contains("Digitale Signatur")) {
                            bedi_cert = cert;
                            break;

                        }
                    }
                    store.Close();
                }
                String[] parts = bedi_cert.SubjectName.Name.Split(new char[] { ',' });
                foreach(String part in parts) {
                    if(part.Contains("2.5.4.5")) {
                        Int32 index = part.IndexOf("=");
                        nummer = part.Substring(index + 1);
                    }
                }
                // Signs the ASCII bytes of nummer with the found certificate as attached content,
                // then checks both the signature and the certificate. A failure throws the smart
                // card message, which the outer catch wraps again with its own prefix, so two log
                // entries are written.
                SignedCms cms = new SignedCms(new ContentInfo(Encoding.ASCII.GetBytes(nummer)));
                cms.Certificates.Add(bedi_cert);
                CmsSigner signer = new CmsSigner(bedi_cert);
                cms.ComputeSignature(signer, false);
                try {
                    cms.CheckSignature(false);
                }
                catch(Exception) {
                    Console.WriteLine("ALARM ALARM");
                    throw new BEDIHttpException(MessageIDs.IoNoCertificate);
                }
            }
            catch(Exception e) {
                store.Close();
                throw new BEDIHttpException("Fehler beim Auslesen des Zertifikates: " + e.Message);
            }
            finally {
                store.Close();
            }

            return bedi_cert;
        }

    }
}

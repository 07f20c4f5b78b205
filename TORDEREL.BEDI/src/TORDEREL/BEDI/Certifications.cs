/*
 * Reads the certificate of the smart card through WebUtils.ReadCertificates (DVCCSABase002.DLL).
 * A reader that reports an error means no card: SmartCardException with the smart-card message
 * MessageIDs.IoNoCertificate. A card that hands out no certificate data gives null.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace TORDEREL.BEDI {
    public class Certifications {
        private const int MAX_CERTIFICATE_LENGTH = 4096;

        public X509Certificate Certificate {
            get {
                byte[] certificateOut = new byte[MAX_CERTIFICATE_LENGTH];
                uint certificateOutLength = MAX_CERTIFICATE_LENGTH;
                int ret = WebUtils.ReadCertificates(WebUtils.ApplicationTypes.Auth, 0, 0, false, new byte[0], 0, certificateOut, ref certificateOutLength);
                if(ret != 0) {
                    throw new SmartCardException(MessageIDs.IoNoCertificate);
                }
                if(certificateOutLength == 0) {
                    return null;
                }
                byte[] certificate = new byte[certificateOutLength];
                Array.Copy(certificateOut, certificate, certificateOutLength);
                return new X509Certificate(certificate);
            }
        }
    }
}

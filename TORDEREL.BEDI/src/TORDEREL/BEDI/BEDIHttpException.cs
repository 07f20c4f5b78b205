/*
 * The client's error type: every constructor writes its message, and any inner exception, to the
 * shared log at creation.
 */
using System;

namespace TORDEREL.BEDI {
    [Serializable]
    public class BEDIHttpException : Exception {
        public BEDIHttpException(Exception e, String msg) : base(msg, e) {
            LogFile.getLogger().Log(msg, e);
        }
        public BEDIHttpException(String msg) : base(msg, null) {
            LogFile.getLogger().Log(msg);
        }
    }
}

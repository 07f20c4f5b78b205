/*
 * Writes log lines to BediWS.log in the user's temp folder, prefixing each with the time and the
 * calling method, and echoes them to Trace.
 */
using System;
using System.IO;
using System.Diagnostics;

namespace TORDEREL.BEDI.Logging {
    class FileWriter : GenericWriter {
        private String m_sFile;
        private Object _lockFWObject = new Object();
        public FileWriter() {
            try {
                this.m_sFile = Path.GetTempPath() + @"BediWS.log";
            }
            catch(Exception) {
            }
        }
        public override void LogThis(int iLevel, string sMsg, Exception ex) {
            String outMsg = sMsg;

            // Example: message "Init" with an exception whose message is "timeout" becomes "Init -
            // Exception: timeout". An empty message drops the " - ".
            if(ex != null) {
                if(outMsg.Length > 0)
                    outMsg += " - ";
                outMsg += "Exception: " + ex.Message;
            }

            WriteLine("{" + GetFormattedCallerInfo() + "} " + outMsg);
        }

        private void WriteLine(string sMsg) {
            lock(this._lockFWObject) {
                // The file is opened, appended to and closed for every line under a lock, so calls
                // on this instance never interleave within the file.
                StreamWriter oLogWriter = File.AppendText(m_sFile);
                try {
                    oLogWriter.WriteLine(sMsg);
                }
                finally {
                    oLogWriter.Close();
                }

                Trace.Write(sMsg + "\n");
            }
        }
    }
}

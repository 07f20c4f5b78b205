/*
 * Base for log writers: every Log overload funnels into the abstract LogThis with a level, a
 * message and an exception. Overloads that omit them get the default level 40 and an empty
 * message. The class also finds the calling method outside the logging namespace for the line
 * prefix.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace TORDEREL.BEDI.Logging {

    abstract class GenericWriter : ILogger {
        /// <summary>
        /// Has no setter here, so Level stays 0 and Enabled is false. LogThis is called regardless
        /// of either.
        /// </summary>
        private int m_iLevel = (int)LevTypes.Off;
        private int m_iDefaultTraceLevel = (int)LevTypes.Debug;

        public abstract void LogThis(int iLevel, string sMsg, Exception ex);

        /// <summary>
        /// Frame 0 is GetCallerInfo itself, and frames are walked upward until one is declared
        /// outside this writer's namespace. Example: IBwWSClient.Init calls Log, which reaches
        /// LogThis, GetFormattedCallerInfo and GetCallerInfo, so the first frame outside is
        /// IBwWSClient.Init. For a BEDIHttpException, its constructor is reported because it calls
        /// the logger.
        /// </summary>
        protected MethodBase GetCallerInfo() {
            try {
                MethodBase oItem = null;

                // Create a StackTrace object for the current thread
                StackTrace oThisThreadTrace = new StackTrace(true);

                // Determine the log namespace
                String methodNamespace = this.GetType().Namespace;

                // Examine all the calls in the stack trace to find the
                // first call outside the log namespace;  this
                // is the call that resulted in this log entry
                for(int iTrace = 0;
                    iTrace < oThisThreadTrace.FrameCount;
                    ++iTrace) {
                    // Get the stack frame at the next level above
                    oItem = oThisThreadTrace.GetFrame(
                        iTrace).GetMethod();

                    // Check to see if this is the first level above
                    // the log namespace
                    if(oItem.DeclaringType.Namespace != methodNamespace)
                        return oItem;
                }
            }
            catch(Exception) { }
            // Reached when no frame lies outside the namespace, or when reading a frame throws,
            // such as a method with no declaring type.
            return null;
        }

        protected String GetFormattedCallerInfo() {
            try {
                String sCallerInfo;

                // First indicate the time
                sCallerInfo = DateTime.Now.ToString("T");

                // Then add the calling method
                MethodBase oMethodItem = GetCallerInfo();

                // Without caller info the prefix is only the time in long time format.
                if(oMethodItem != null) {
                    sCallerInfo = sCallerInfo +
                        " " + oMethodItem.DeclaringType.Name +
                        "." + oMethodItem.Name;
                }

                return sCallerInfo;
            }
            catch(Exception) {
            }

            // Any failure while formatting yields an empty prefix rather than stopping the log
            // call.
            return "";
        }

        // overloaded methods
        public void Log() {
            Log(this.m_iDefaultTraceLevel, "", null);
        }
        public void Log(String sMsg) {
            Log(this.m_iDefaultTraceLevel, sMsg, null);
        }
        public void Log(Int32 iLevel) {
            Log(iLevel, "", null);
        }
        public void Log(Int32 iLevel, String sMsg) {
            Log(iLevel, sMsg, null);
        }
        public void Log(LevTypes Level, String sMsg) {
            Log((int)Level, sMsg, null);
        }

        public void Log(Exception ex) {
            Log(this.m_iDefaultTraceLevel, "", ex);
        }
        public void Log(String sMsg, Exception ex) {
            Log(this.m_iDefaultTraceLevel, sMsg, ex);
        }
        public void Log(LevTypes Level, String sMsg, Exception ex) {
            Log((int)Level, sMsg, ex);
        }
        public void Log(Int32 iLevel, String sMsg, Exception ex) {
            this.LogThis(iLevel, sMsg, ex);
        }

        public Int32 Level {
            get {
                return this.m_iLevel;
            }
        }
        public bool Enabled {
            get {
                return this.m_iLevel > (int)LevTypes.Off;
            }
        }
        public Int32 DefaultTraceLevel {
            get {
                return this.m_iDefaultTraceLevel;
            }
            set {
                this.m_iDefaultTraceLevel = value;
            }
        }

    }
}

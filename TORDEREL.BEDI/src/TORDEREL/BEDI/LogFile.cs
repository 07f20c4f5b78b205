/*
 * Holds one process-wide ILogger, created once by the static constructor through GetLogWriter and
 * handed out by getLogger. If creating the FileWriter throws, getLogger returns null from then on.
 */
using System;
using TORDEREL.BEDI.Logging;

namespace TORDEREL.BEDI {
    public sealed class LogFile {
        private static readonly ILogger logger;
        private static readonly LogFile m_instance = new LogFile();
        static LogFile() {
            logger = GetLogWriter();
        }

        LogFile() { }
        public static ILogger getLogger() {
            return logger;
        }

        public static LogFile instance {
            get {
                return m_instance;
            }
        }

        public static ILogger GetLogWriter() {
            try {
                return new FileWriter();
            }
            catch(Exception) {
                return null;
            }
        }

    }
}

/*
 * Supplies fixed German user-facing texts as static read-only properties, grouped by the comments
 * into IO and BB entries. The private constructor prevents instances, so callers read them as
 * MessageIDs.Name.
 */
using System;

namespace TORDEREL.BEDI {
    public class MessageIDs {
        private MessageIDs() { }
        // IO
        public static String IoUnknownError { get { return "unbeannter Fehler!"; } }
        /// <summary>
        /// Asks the user to check the smart card symbol and enter the PIN. WebUtils uses it when
        /// the signature check on the store certificate fails.
        /// </summary>
        public static String IoNoCertificate { get { return "Für diese Aktion wird die SmartCard benötigt. Achten Sie bitte darauf, dass das Smartcard-Symbol in der Icon-Leiste grün ist und geben Sie die korrekte PIN ein!"; } }
        public static String IoRequestNotReached { get { return "Die Anwendung konnte nicht erreicht werden!"; } }
        /// <summary>
        /// Tells the user that processing took too long and to check the uploaded data before
        /// choosing the option for new batches next time.
        /// </summary>
        public static String IoRequestMultipartResponse { get { return "Die Verarbeitung im Rechenzentrum dauert zu lange. Bitte kontrollieren Sie in Belege online, ob Ihre Daten vollständig übernommen wurden. Bei der nächsten Übertragung wählen Sie dann die Option \"neue Vorläufe\" aus. Sollte diese Meldung wiederholt vorkommen, rufen Sie bitte die Torderel in Nürnberg an!"; } }
        public static String IoRequestProxyAuthorisation { get { return "Die Verbindung erfordert eine Authentifizierung. Bitte setzen Sie sich mit der Torderel in Nürnberg in Verbindung!"; } }
        public static String IoNoBEDIFiles { get { return "In diesem Verzeichnis wurden keine Belege für Belege online gefunden! Im Protokoll finden Sie nähere Informationen."; } }
        public static String IoWriteFile { get { return "Fehler beim Speichern der Datei!"; } }
        public static String IoDeleteFile { get { return "Fehler beim Löschen der Datei!"; } }
        public static String IoMoveFile { get { return "Fehler beim Verschieben der Datei!"; } }
        public static String IoLoadFile { get { return "Fehler beim Lesen der Datei!"; } }
        /// <summary>
        /// Ends with a colon and a space so the caller can append the directory path.
        /// </summary>
        public static String IoNoDir { get { return "Fehler beim Zugriff auf das Verzeichnis: "; } }
        // BB
        public static String ReadCookies { get { return "Fehler beim Lesen der Cookie!"; } }
        public static String NoAccessScheduler { get { return "Kein Zugriff auf die Geplanten Tasks!"; } }
        /// <summary>
        /// Tells the user that a file name with three underscores must start with the adviser
        /// number and then the client number, matching the folder's configuration.
        /// </summary>
        public static String WrongOB { get { return "Im Dateinamen sind drei _ enthalten. Aus Sicherheitsgründen muss bei diesem Dateiaufbau an erster Stelle die Beraternummer und an zweiter Stelle die Mandantennummer kommen. Entweder ist das in dieser Datei nicht der Fall oder der Berater bzw. Mandant stimmt nicht mit der Konfiguration für dieses Verzeichnis überein! Bitte kontrollieren Sie in diesem Fall, ob Sie die Belege in das richtige Verzeichnis eingestellt haben."; } }
    }
}

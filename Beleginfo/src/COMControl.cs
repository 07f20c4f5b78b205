/*
 * Exposes a Windows Forms user control to COM hosts that, for one advisor and client, looks up the
 * booking records belonging to a list of document IDs with their dates. There are two lookup
 * routes. When KaReWe.getCurrentDataPathPro returns a path, service-provider data is read per
 * document. Otherwise the classic route loads master data, extra booking info and single bookings
 * into the shared cache dsTemp, keyed in hashtableOB by "advisor,client,fiscal year," plus data
 * path. check and DoGuidInfo build the belege list and show one document at a time in
 * FrmErgebnisListe, recursing on each Next or Previous click, while getNotFoundGuids returns the
 * IDs without bookings as a semicolon list or "-1" on failure. kaReWe, dsTemp, hashtableOB,
 * lookupNotFoundGUIDs and currBelegIdx are shared by all these paths, so every entry point ends
 * with kaReWe.endAccess.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Logik;
using TORDEREL.Customizing.ClientSelection;
using Tools.MsgBoxLib;
namespace Beleginfo
{
    /// <summary>
    /// Registered for COM with no generated class interface, so hosts see ICOMControlInterface as
    /// the default interface and ICOMControlEvent as the event source. COM connects the public
    /// events below to that source interface by name, so event names and signatures have to stay in
    /// step with it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None),
     Guid("6BDBABA6-9F8F-4f5d-B671-2083A40B2F88"),
     ComVisible(true),
     ComDefaultInterface(typeof(ICOMControlInterface)),
     ComSourceInterfaces(typeof(ICOMControlEvent))]
    public class COMControl : System.Windows.Forms.UserControl, ICOMControlInterface
    {

        #region member
        /// <summary>String _extentX containing x position (pixel) in case of opening as child window</summary>
        private String _extentX;
        /// <summary>String _extentY containing y position (pixel) in case of opening as child window</summary>
        private String _extentY;
        /// <summary>String _server containing server path</summary>
        private String _server;
        /// <summary>meber string _url containing url for asp server path. "http://localhost/Beleginfo"</summary>
        private String _basisUrl;
        /// <summary>member string _berater containing the current consultant</summary>
        private String _berater;
        /// <summary>member string _mandant containing the current client</summary>
        private String _mandant;
        /// <summary>member bool _bInited for setting the flag that the ActiveX-Control is initiated</summary>
        private bool _bInited;
        /// <summary>Pfad zur Parameter-Datei</summary>
        private string s_IniFile;
        /// <summary>
        /// Komponenten-ID
        /// </summary>
        internal const string KOMP_ID = "CRW00082";

        /// <summary>
        /// Komponenten-Version
        /// </summary>
        internal const string KOMP_VERSION = "V.1.5";

        /// <summary>
        /// Komponenten-Name
        /// </summary>
        internal const string KOMP_NAME = "Buchungssatz-Anzeige";

        /// <summary>
        /// Hilfedatei
        /// </summary>
        internal const string HELP_FILE = "Beleginfo.chm";

        /// <summary>
        /// B_DEBUG
        /// </summary>
        private const Boolean B_DEBUG = false;


        # endregion
        /// <summary>
        /// Current data-access object. It is replaced whenever a new advisor/client/year/path
        /// combination must be loaded, and endAccess is always called on the old instance before
        /// the new one is created.
        /// </summary>
        private KaReWe kaReWe;
        /// <summary>
        /// Cache of rows already read for several combinations. The update*Temp calls copy each
        /// freshly read table into it, tagged with the parameter string and data path.
        /// Tools.removeOB drops such a slice again when an ID has to be reloaded.
        /// </summary>
        private DataSetKaReWe dsTemp;
        /// <summary>
        /// Backing field for isTracing. While it is false, appendTrace and initTrace return at
        /// once. Any trace I/O error sets it to false for the rest of the session, so a broken log
        /// folder never stops a lookup.
        /// </summary>
        private bool _isTracing;

        /// <summary>
        /// Documents of the current call in input order, rebuilt by initBelege. currBelegIdx points
        /// into this list, and the result dialog is also handed the neighbouring entries for
        /// stepping.
        /// </summary>
        private List<Beleg> belege;
        /// <summary>
        /// Result dialog, created on demand. DoGuidInfoKaReWe's finally block sets it back to null,
        /// so each nested call on that route may create a fresh one.
        /// </summary>
        private FrmErgebnisListe frmErgebnisListe;
        /// <summary>
        /// Set of keys "advisor,client,wj," plus data path whose data is already in dsTemp, or
        /// "0,0,0," plus path for the administration table. Key and value are the same string and
        /// only Contains is used. Example key: "1001,22,2021,D:\Data".
        /// </summary>
        private Hashtable hashtableOB;
        /// <summary>
        /// IDs whose last lookup returned no booking. When the LookupNotFoundBookingInDB setting is
        /// on, the next lookup of such an ID drops its cached slice so the tables are read again
        /// from the database rather than taken from dsTemp.
        /// </summary>
        private List<string> lookupNotFoundGUIDs;
        /// <summary>
        /// Single message box used for every prompt. initMsgBox recreates it before each prompt and
        /// deleteMsgBox removes it afterwards.
        /// </summary>
        private MessageBoxExtended msgBox;
        /// <summary>
        /// Index of the shown document in belege. It is -1 until initBelege finds the start ID, and
        /// it moves by one per dialog step.
        /// </summary>
        int currBelegIdx = -1;
        /// <summary>
        /// Last navigation direction handed to bindKaReWe: true after Next or after closing the
        /// dialog without OK, false after Previous.
        /// </summary>
        bool bNextClick = true;


        # region ActiveX Control-Registrierung

        //  Register/unregister (retrocomcompatible) versions...
        //
        [ComRegisterFunction]
        static void ComRegister(Type t)
        {
            // Update the Win32 Registry so a VB6 client can use us and display useful
            // information about us in the Components dialog
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            // Opens with write access the CLSID key that COM registration has already created for
            // this class. The subkeys added below let classic ActiveX containers list the class as
            // a control.
            using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(keyPath, true))
            {
                // An empty Control subkey marks the class as an ActiveX control. Nothing is stored
                // under it, so the handle is closed at once.
                rk.CreateSubKey("Control").Close();

                using (RegistryKey subKey = rk.CreateSubKey("MiscStatus"))
                {
                    // The default value of MiscStatus holds the control's OLE status flags, kept
                    // exactly as given.
                    subKey.SetValue("", "131457");
                }
                using (RegistryKey subKey = rk.CreateSubKey("TypeLib"))
                {
                    // Points the control at the type library exported for this assembly, so
                    // containers can read the interface and event definitions from it.
                    Guid guid = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    subKey.SetValue("", guid.ToString("B"));
                }
                using (RegistryKey subKey = rk.CreateSubKey("Version"))
                {
                    Version version = t.Assembly.GetName().Version;
                    String typeLibVersionString = String.Format("{0}.{1}", version.Major, version.Minor);

                    // In registry 1.0 is 0.0 -> we need to override this
                    if (typeLibVersionString == "0.0")
                    {
                        typeLibVersionString = "1.1";
                    }
                    subKey.SetValue("", typeLibVersionString);
                }
            }
        }

        [ComUnregisterFunction]
        static void ComUnregister(Type t)
        {
            // Completely remove the Win32 Registry
            string keyPath = @"CLSID\" + t.GUID.ToString("B");
            // Deletes the whole CLSID subtree, including the Control, MiscStatus, TypeLib and
            // Version subkeys added by ComRegister.
            Registry.ClassesRoot.DeleteSubKeyTree(keyPath);
        }

        #endregion

        #region Event-Definitionen und Deklarationen

        /// <summary>
        /// All five events are raised only through the CauseEvent helpers below. These skip both
        /// the call and its trace line when no handler is attached.
        /// </summary>
        public event InitializedDelegate EventInitialized;
        public event TerminatedDelegate EventTerminated;
        public event BelegInfoDelegate EventBelegInfo;
        public event BelegInfoErrorDelegate EventBelegInfoError;
        /// <summary>
        /// Carries the document ID and its booking count. The count is the BuchungOutput row count
        /// on success, -1 after a database error and 0 after any other error.
        /// </summary>
        public event BelegInfoChangedDelegate EventBelegInfoChanged;

        #endregion
        #region Tracing

        /// <summary>
        /// Trace file name from the application settings. getTracePath joins it to the log folder,
        /// and an empty setting leaves tracing off in init.
        /// </summary>
        private String _strTraceFilename = Properties.Settings.Default.logFilename;



        #endregion

        /// <summary>
        /// Instanziierung der ActiveX-Komponente
        /// </summary>
        public COMControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            CauseEventInitialized(2, s_IniFile);
            // init must run in the constructor so that kaReWe, dsTemp, hashtableOB and
            // lookupNotFoundGUIDs exist before any interface method runs, because several methods
            // use them without a null check.
            init();
        }

        private void init()
        {
            // Opens a first KaReWe with the neutral parameter "0,0,0," (no advisor, client or
            // year). At this point no document is known yet, and the instance supplies the
            // configuration and log paths.
            kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, "0,0,0,");

            if (kaReWe == null || kaReWe.KonfigPfad == "")
            {
                // The parameter file lies in the KaReWe configuration folder, under the name taken
                // from settings.
                this.s_IniFile = Path.Combine(this.kaReWe.KonfigPfad, Properties.Settings.Default.iniFilename);
            }else
            this.s_IniFile = Path.Combine(this.kaReWe.KonfigPfad, Properties.Settings.Default.iniFilename);

            // Tracing is switched on purely by a non-empty log file name setting. initTrace runs
            // after kaReWe exists, so it can already write into kaReWe.LogPfad.
            if (Properties.Settings.Default.logFilename != "")
            {
                this._isTracing = true;
                this.initTrace();
            }
            this.hashtableOB = new Hashtable();
            this.dsTemp = new DataSetKaReWe();
            // This flag is what ICOMControlInterface.isInit reports to the host.
            this._bInited = true;
            lookupNotFoundGUIDs = new List<string>();
        }


        /// <summary>
        /// Overload for prompts with a single button, wrapping it in a one-element array.
        /// </summary>
        private void initMsgBox(MessageBoxExIcon icon, MessageBoxExButtons button)
        {
            this.initMsgBox(icon, new MessageBoxExButtons[] { button });
        }
        private void initMsgBox(MessageBoxExIcon icon, MessageBoxExButtons[] buttons)
        {
            // The manager holds boxes by name, and this class always uses the empty name. Any
            // leftover box is deleted first, so the new one starts with only the requested icon
            // and buttons.
            if (MessageBoxExManager.GetMessageBox("") != null)
            {
                MessageBoxExManager.DeleteMessageBox("");
            }
            this.msgBox = MessageBoxExManager.CreateMessageBox("");
            this.msgBox.Caption = KOMP_NAME + " " + KOMP_VERSION;
            this.msgBox.StartPosition = FormStartPosition.CenterParent;
            // Saving a response is switched off on the box itself. Callers still read SaveResponse
            // after Show to clear the matching Tools.bShow flag for the session.
            this.msgBox.AllowSaveResponse = false;
            this.msgBox.UseSavedResponse = false;
            this.msgBox.ShowInTaskbar = false;
            this.msgBox.Icon = icon;
            for (int i = 0; i < buttons.Length; i++)
            {
                this.msgBox.AddButton(buttons[i]);
            }
            this.msgBox.SaveResponseText = "&Diese Meldung nicht mehr anzeigen";
        }

        private void deleteMsgBox()
        {
            // Closes each initMsgBox and Show pair, so the shared empty name is free for the next
            // prompt.
            MessageBoxExManager.DeleteMessageBox("");
        }

        #region CauseEvent

        /// <summary>
        /// Event Initialized auslösen
        /// </summary>
        private void CauseEventInitialized(int iError, string sText)
        {
            // The handler is invoked synchronously on the calling thread. The trace line is
            // written only after a handler actually ran, and the other CauseEvent helpers follow
            // the same pattern.
            if (EventInitialized != null)
            {
                EventInitialized(iError, sText);
                this.appendTrace("Event Initialized ausgelöst", "Info");
            }
        }

        /// <summary>
        /// Event Terminated auslösen
        /// </summary>
        private void CauseEventTerminated(int iError, string sText)
        {
            if (EventTerminated != null)
            {
                EventTerminated(iError, sText);
                this.appendTrace("Event Terminated ausgelöst", "Info");
            }
        }

        /// <summary>
        /// Event Beleginfo auslösen
        /// </summary>
        private void CauseEventBelegInfo(string guid, bool status, string sText)
        {
            if (EventBelegInfo != null)
            {
                EventBelegInfo(guid, status, sText);
                this.appendTrace("Event BelegInfo ausgelöst", "Info");
            }
        }

        /// <summary>
        /// Event BeleginfoError auslösen
        /// </summary>
        private void CauseEventBelegInfoError(int iError, string sText)
        {
            if (EventBelegInfoError != null)
            {
                EventBelegInfoError(iError, sText);
                this.appendTrace("Event BelegInfoError ausgelöst", "Info");
            }

        }

        /// <summary>
        /// Event BeleginfoChanged auslösen
        /// </summary>
        private void CauseEventBelegInfoChanged(string lastGuid, int anzahlBuchungen)
        {
            if (EventBelegInfoChanged != null)
            {
                EventBelegInfoChanged(lastGuid, anzahlBuchungen);
                this.appendTrace("Event BelegInfoChanged ausgelöst", "Info");
            }
        }

        #endregion CauseEvent

        /// <summary>
        /// Terminierung der Activex-Komponente
        /// </summary>
        private void Terminate()
        {
            // Disposes the control first and then reports code 0 to the host, so a Terminated
            // handler that touches the control meets an already disposed object.
            base.Dispose();
            CauseEventTerminated(0, "ActiveX control disposed");
        }

        private string getVersion()
        {
            int i = 1;
            string teil = null,
                version = null;

            foreach (string zahl in System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.'))
            {
                if (i != 1)
                {
                    if (zahl.Length == 1)
                    {
                        teil = "00" + zahl;
                        i++;
                    }
                    if (zahl.Length == 2)
                    {
                        teil = "0" + zahl;
                        i++;
                    }
                    if (zahl.Length > 2)
                    {
                        teil = zahl;
                        i++;
                    }
                }
                else
                {
                    version = zahl;
                    i++;
                }

                // Runs once per loop pass. On the first pass teil is still null, and string
                // concatenation treats null as empty, so only the major part is taken.
                version += teil;
            }

            return version;
        }
        /// <summary>
        /// Classic lookup for a whole list. It returns the IDs whose bookings are not found under
        /// defaultDatapath, joined by ';' in input order. The result is empty when all are found,
        /// or when the input is empty or the two lists differ in length. A general error returns
        /// "-1", while database errors set "-1" and are rethrown.
        /// </summary>
        private string getNotFoundGuids(string guids, string dates, string defaultDatapath)
        {          
            string notFoundGUIDs = "";
            // Entries pair up by position, so "a;b" with "01.02.2021;" means ID b has no date.
            // Split keeps empty entries, which makes that case reach the empty-date branch below.
            string[] GUIDs = guids.Split(';');
            string[] Dates = dates.Split(';');
            string berater_mandant_wj = "";
            string year = "";
            string wj = "";
            // Set when the error box for an unreadable provider message was already shown inside
            // the loop, so the outer handler does not show it a second time.
            bool bException = false;
            try
            {
                // Both lists must have the same number of entries. Otherwise nothing is checked
                // and the empty string is returned, which callers cannot tell apart from "all
                // found".
                if (guids.Length > 0 && GUIDs.Length == Dates.Length)
                {
                    appendTrace("Guids: " + guids, "Info");
                    appendTrace("Dates: " + dates, "Info");
                    appendTrace("Datenpfad: " + defaultDatapath, "Info");
                    /*
                     * Abarbeiten bis entweder ein used engine verfügbar ist oder 
                     * als OLE DB Fehler "used engine" in der Exception zurückgeliefert wird
                     */
                    for (int i = 0; i < GUIDs.Length; i++)
                    {

                        appendTrace("Guid: " + GUIDs[i] + ", Datum: " + Dates[i], "Info");
                        // Without a date the fiscal year cannot be determined, so the ID counts as
                        // not found without any database access.
                        if (Dates[i].Length == 0)
                        {
                            appendTrace("Datum nicht vorhanden", "Info");
                            if (notFoundGUIDs.Length > 0) notFoundGUIDs += ";";
                            notFoundGUIDs += GUIDs[i];
                        }
                        else
                        {
                            // DateTime.Parse uses the current culture. The year is kept for the
                            // trace and for the comparison with the fiscal year that getWJ
                            // returns.
                            if (DateTime.Parse(Dates[i]).Year.ToString() != year)
                            {
                                year = DateTime.Parse(Dates[i]).Year.ToString();
                                appendTrace("Jahr: " + year, "Info");
                            }

                            if (kaReWe == null)
                            {
                                this.hashtableOB = new Hashtable();
                                this.dsTemp = new DataSetKaReWe();
                            }
                            // Each document starts from the neutral key, so the administration
                            // table (VerwaltI) for this data path is loaded only once and then
                            // reused for all documents.
                            berater_mandant_wj = "0,0,0,";

                            // The administration data is read only for the first document on a
                            // given path. Later documents find the key already in hashtableOB.
                            if (!hashtableOB.Contains(berater_mandant_wj + defaultDatapath))
                            {
                                // The old connection is released before a new KaReWe replaces it.
                                if (kaReWe != null) kaReWe.endAccess();
                                appendTrace("Datenbank-Verbindung aufbauen", "Info");
                                appendTrace("Parameter: " + berater_mandant_wj + defaultDatapath, "Info");

                                kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, berater_mandant_wj + defaultDatapath);
                                appendTrace("VerwaltI lesen", "Info");
                                kaReWe.readVerwaltI();
                                // Copies the freshly read administration rows into the shared
                                // cache dsTemp, tagged with the neutral key and the path.
                                if (dsTemp != null) KaReWe.updateVerwaltITemp(kaReWe.dataSetKaReWe.VerwaltI, dsTemp.VerwaltITemp, berater_mandant_wj, defaultDatapath);
                                hashtableOB.Add(berater_mandant_wj + defaultDatapath, berater_mandant_wj + defaultDatapath);
                            }

                            // Retries the same document: first with the fiscal year from getWJ,
                            // then once more with kaReWe.CheckAllWJ set to true. The loop is left
                            // only by break or by an exception.
                            while (true)
                            {
                                try
                                {
                                    if (kaReWe == null)
                                    {
                                        this.hashtableOB = new Hashtable();
                                        this.dsTemp = new DataSetKaReWe();
                                        appendTrace("Datenbank-Verbindung aufbauen", "Info");
                                        appendTrace("Parameter: " + berater_mandant_wj + defaultDatapath, "Info");
                                        kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, berater_mandant_wj + defaultDatapath);
                                   
                                    }
                                    // Fiscal year for the document date, for example "2021". It
                                    // becomes the third part of the key built below.
                                    wj = kaReWe.getWJ(dsTemp, defaultDatapath, this._berater, this._mandant, Dates[i]);
                                    appendTrace("WJ: " + wj, "Info");
                                    // Rebuilds the key as "advisor,client,wj,", for example
                                    // "1001,22,2021,". The second condition alone triggers
                                    // whenever the key differs, such as on the first pass where it
                                    // still reads "0,0,0,".
                                    if (
                                        (wj != "" && wj != year)
                                        || !berater_mandant_wj.Equals(_berater + "," + _mandant + "," + wj + ",")
                                        )
                                    {
                                        berater_mandant_wj = _berater + "," + _mandant + "," + wj + ",";
                                        appendTrace("Parameter: " + berater_mandant_wj, "Info");
                                    }

                                    // An ID that was missing last time has its cached slice
                                    // dropped. The tables are then read again from the database,
                                    // so bookings entered since then become visible.
                                    if (
                                        Properties.Settings.Default.LookupNotFoundBookingInDB
                                        && this.lookupNotFoundGUIDs != null
                                        && this.lookupNotFoundGUIDs.Contains(GUIDs[i])
                                        && hashtableOB.Contains(berater_mandant_wj + defaultDatapath)
                                    )
                                    {

                                        hashtableOB.Remove(berater_mandant_wj + defaultDatapath);
                                        //alte Daten sollen neu geladen werden
                                        Tools.removeOB(dsTemp, berater_mandant_wj, defaultDatapath);
                                    }
                                    // Loads master data, extra info for the current ID and single
                                    // bookings once per advisor/client/year/path, copies each into
                                    // dsTemp and only then marks the key as loaded. Later IDs with
                                    // the same key skip this block and rely on dsTemp.
                                    if (!hashtableOB.Contains(berater_mandant_wj + defaultDatapath))
                                    {
                                        if (kaReWe != null) kaReWe.endAccess();
                                        appendTrace("Datenbank-Verbindung aufbauen", "Info");
                                        appendTrace("Parameter: " + berater_mandant_wj + defaultDatapath, "Info");
                                        kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, berater_mandant_wj + defaultDatapath);

                                        appendTrace("Stammdaten lesen", "Info");
                                        kaReWe.readMadMpd();
                                        if (dsTemp != null) KaReWe.updateMadMpdTemp(kaReWe.dataSetKaReWe.MadMpd, dsTemp.MadMpdTemp, berater_mandant_wj, defaultDatapath);
                                        appendTrace("Zusatzinfos lesen", "Info");
                                        kaReWe.readBuchungZusatzInfo(GUIDs[i]);
                                        if (dsTemp != null) KaReWe.updateBuchungsZusatzInfoTemp(kaReWe.dataSetKaReWe.BuchungZusatzinfo, dsTemp.BuchungZusatzinfoTemp, berater_mandant_wj, defaultDatapath);


                                        appendTrace("Buchungen lesen", "Info");
                                        kaReWe.readEinzelbuchung();
                                        if (dsTemp != null) KaReWe.updateEinzelbuchungTemp(kaReWe.dataSetKaReWe.Einzelbuchung, dsTemp.EinzelbuchungTemp, berater_mandant_wj, defaultDatapath);

                                        hashtableOB.Add(berater_mandant_wj + defaultDatapath, berater_mandant_wj + defaultDatapath);
                                    }
                                    // Fills kaReWe.dataSetKaReWe.BuchungOutput with this ID's
                                    // bookings for the given date. Its row count decides between
                                    // found and not found.
                                    kaReWe.updateBuchungen(dsTemp, berater_mandant_wj, defaultDatapath, GUIDs[i], Dates[i]);
                                    appendTrace("Buchungen: " + kaReWe.dataSetKaReWe.BuchungOutput.Count.ToString(), "Info");
                                    if (kaReWe.dataSetKaReWe.BuchungOutput.Count == 0)
                                    {

                                        // On the first empty result, CheckAllWJ is switched on and
                                        // the same ID is tried again. On the second empty result,
                                        // the ID is recorded as not found.
                                        if (!kaReWe.CheckAllWJ)
                                        {
                                            kaReWe.CheckAllWJ = true;
                                            continue;
                                        }
                                        if (notFoundGUIDs.Length > 0) notFoundGUIDs += ";";
                                        notFoundGUIDs += GUIDs[i];
                                        // Remembered IDs trigger a fresh database read on their
                                        // next lookup, through the removal check above.
                                        if (
                                            Properties.Settings.Default.LookupNotFoundBookingInDB
                                            && this.lookupNotFoundGUIDs != null
                                        )
                                        {
                                            this.lookupNotFoundGUIDs.Add(GUIDs[i]);
                                        }
                                    }
                                    else if (this.lookupNotFoundGUIDs != null && this.lookupNotFoundGUIDs.Contains(GUIDs[i]))
                                    {
                                        this.lookupNotFoundGUIDs.Remove(GUIDs[i]);
                                    }
                                    // Clears the fiscal-year lookup state before the next document
                                    // is handled.
                                    kaReWe.clearWJDictionary();
                                    break;
                                }
                                catch (OleDbException e)
                                {
                                    // The provider's generic E_FAIL failure is read as "document
                                    // in no fiscal year". The ID is recorded as not found, the
                                    // completion flag is reset and the next ID follows.
                                    if (Regex.IsMatch(e.Message, @"TORDEREL.BiOleDbProvider' ist ohne Fehlermeldung fehlgeschlagen, Ergebniscode: E_FAIL"))
                                    {
                                        appendTrace("Beleg in keinem WJ gefunden", "Info");
                                        if (notFoundGUIDs.Length > 0) notFoundGUIDs += ";";
                                        notFoundGUIDs += GUIDs[i];
                                        kaReWe.IsCompleted = false;
                                        kaReWe.clearWJDictionary();
                                        break;
                                    }
                                    else if (e.Source.Trim().Equals("CBiConnection::CreateOrdnungsbegriff"))
                                    {
                                        this.appendTrace("Excetpion: " + e.ToString(), "Info");
                                        if (Regex.IsMatch(e.Message, @"Der Meldungstext kann nicht angezeigt werden"))
                                        {
                                            this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                                            this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                                            this.msgBox.Show(this.frmErgebnisListe);
                                            this.deleteMsgBox();
                                            bException = true;
                                            // Rethrown to the outer handler. bException keeps that
                                            // handler from showing the same error box again.
                                            throw e;

                                        }
                                        else if (kaReWe.IsCompleted)
                                        {
                                            appendTrace("Beleg in keinem WJ gefunden", "Info");
                                            if (notFoundGUIDs.Length > 0) notFoundGUIDs += ";";
                                            notFoundGUIDs += GUIDs[i];
                                            kaReWe.IsCompleted = false;
                                            kaReWe.clearWJDictionary();
                                            break;
                                        }
                                        else {
                                            // The while loop then repeats the same ID with the
                                            // wider setting.
                                            kaReWe.CheckAllWJ = true;
                                        }
                                    }
                                    else
                                    {
                                        // Any other database error goes to the outer handler,
                                        // as a retry would fail the same way.
                                        throw e;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            catch (OleDbException e)
            {
                // Any database error that escapes the loop marks the whole result as failed before
                // the exception is passed on. The public getNotFoundGuids catches it and returns
                // "-1".
                notFoundGUIDs = "-1";
                if (e.Source.Trim().Equals("CBiConnection::CreateOrdnungsbegriff"))
                {
                    this.appendTrace("Excetpion: " + e.ToString(), "Info");
                    if (Regex.IsMatch(e.Message, @"Der Meldungstext kann nicht angezeigt werden"))
                    {

                        if (!bException)
                        {
                            this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                            this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                            this.msgBox.Show(this.frmErgebnisListe);
                            this.deleteMsgBox();

                        }


                    }
                    else
                    {
                        this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                        this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                        this.msgBox.Show(this.frmErgebnisListe);
                        this.deleteMsgBox();

                    }
                }
                else
                {
                    this.appendTrace("Excetpion: " + e.ToString(), "Error");
                }
                throw e;
            }
            catch (Exception e)
            {
                appendTrace(e.Message, "Error");
                notFoundGUIDs = "-1";
            }
            appendTrace("Nicht gefundene Guids: " + notFoundGUIDs, "Info");
            return notFoundGUIDs; }

        /// <summary>
        /// Service-provider lookup for a list. For each well-formed ID it reads the bookings
        /// through readServiceProviderData and collects the IDs without result, ';'-separated. It
        /// returns an empty string when all are found or the input is empty or unbalanced, and "-1"
        /// on any error.
        /// </summary>
        private string getNotFoundGuidsPro(string guids, string dates, string defaultDatapath)
        {
            string notFoundGUIDs = "";
            string[] GUIDs = guids.Split(';');
            string[] Dates = dates.Split(';');
            string jahr = "";
            bool readServiceProviderAgain = true;
            // Matches the 8-4-4-4-12 hexadecimal GUID layout anywhere in the entry. Entries that
            // do not match are skipped and never reported as not found.
            string strRegExGUID = "[0-9A-Fa-f]{8,8}\\-[0-9A-Fa-f]{4,4}\\-[0-9A-Fa-f]{4,4}\\-[0-9A-Fa-f]{4,4}\\-[0-9A-Fa-f]{12,12}";
            try
            {
                if (guids.Length > 0 && GUIDs.Length == Dates.Length)
                {
                    appendTrace("Guids: " + guids, "Info");
                    appendTrace("Dates: " + dates, "Info");
                    appendTrace("Datenpfad: " + defaultDatapath, "Info");
                    // Also resets belege and sets currBelegIdx to the first ID, because the start
                    // ID passed here is empty.
                    this.initBelege(guids, dates, "");

                    // The client list is read once and passed to every readServiceProviderData
                    // call in the loop.
                    ClientListDataSet clientListDataSet = KaReWe.getClientListDataSet();
                    /*
                     * Abarbeiten bis entweder ein used engine verfügbar ist oder 
                     * als OLE DB Fehler "used engine" in der Exception zurückgeliefert wird
                     */
                    for (int i = 0; i < GUIDs.Length; i++)
                    {
                        if (Regex.IsMatch(GUIDs[i], strRegExGUID))
                        {
                            appendTrace("Guid: " + GUIDs[i] + ", Datum: " + Dates[i], "Info");
                            // readServiceProviderAgain is true for the first ID and whenever the year differs
                            // from the previous ID, and false while consecutive IDs share a year.
                            // Example for dates in 2020, 2020, 2021: true, false, true.
                            if (DateTime.Parse(Dates[i]).Year.ToString() != jahr)
                            {
                                jahr = DateTime.Parse(Dates[i]).Year.ToString();
                                appendTrace("Jahr: " + jahr, "Info");
                                if (i > 0)
                                {
                                    readServiceProviderAgain = true;
                                }
                            }
                            else
                            {
                                readServiceProviderAgain = false;
                                jahr = DateTime.Parse(Dates[i]).Year.ToString();
                            }

                            this.kaReWe.readServiceProviderData(
                                defaultDatapath,
                                this.Berater,
                                this.Mandant,
                                GUIDs[i],
                                jahr,
                                clientListDataSet,
                                readServiceProviderAgain);


                            if (kaReWe.dataSetKaReWe.BuchungOutput.Count == 0)
                            {
                                if (notFoundGUIDs.Length > 0) notFoundGUIDs += ";";
                                // Clearing jahr makes the next ID count as a year change, so it is
                                // read with readServiceProviderAgain true again.
                                jahr = "";
                                notFoundGUIDs += GUIDs[i];

                            }
                            else
                            {
                                if (this.kaReWe != null
                                       && this.kaReWe.dataSetKaReWe != null
                                       && this.kaReWe.dataSetKaReWe.BuchungOutput != null
                                   )
                                {
                                    // Found rows are cleared so that the count tested for the next
                                    // ID holds only that ID's rows.
                                    this.kaReWe.dataSetKaReWe.BuchungOutput.Clear();
                                }
                            }
                        }
                    }


                }
            }
            catch (Exception e)
            {
                appendTrace(e.Message, "Error");
                notFoundGUIDs = "-1";
            }
            appendTrace("Nicht gefundene Guids: " + notFoundGUIDs, "Info");

            return notFoundGUIDs;
        }

        /// <summary>
        /// Chooses the route by whether a current service-provider data path exists for advisor and
        /// client. sDatenpfad is used only by the classic route, and the chosen route's result is
        /// returned unchanged.
        /// </summary>
        private bool DoGuidInfo(string sParameter, string sDatenpfad)
        {
            bool ret = false;
            string defaultDataPath = KaReWe.getCurrentDataPathPro(Berater, Mandant);
            
            if (defaultDataPath.Length > 0)
            {
                ret = DoGuidInfoKaReWePro(sParameter, defaultDataPath, true, false);
            }
            else
            {

                ret = DoGuidInfoKaReWe(sParameter, sDatenpfad);
            }
            return ret;
        }

        /// <summary>
        /// Shows the current document's bookings on the service-provider route. When the user
        /// confirms with OK, currBelegIdx moves by one in the chosen direction and the lookup runs
        /// again for the new document, so each step adds one nesting level until the dialog is
        /// closed without OK.
        /// </summary>
        private bool showErgebnis(string wj, string strParameter, string strDatenpfad, bool isPro)
        {
            bool ret = false;
            // The current path is read again, so that an empty result is titled with it rather
            // than with the path passed in.
            string defaultDataPath = KaReWe.getCurrentDataPathPro(Berater, Mandant);
           
            if (
                this.kaReWe.dataSetKaReWe != null
                && this.kaReWe.dataSetKaReWe.BuchungOutput != null
            )
            {
                if (this.frmErgebnisListe == null) this.frmErgebnisListe = new FrmErgebnisListe();

                if (this.kaReWe.dataSetKaReWe.BuchungOutput.Count == 0) strDatenpfad = defaultDataPath;

                // Title example: "Buchungssatz-Anzeige V.1.5 - 1001/22/2021 - D:\Data".
                this.frmErgebnisListe.Text = KOMP_NAME + " " + KOMP_VERSION + " - " + this._berater + "/" + this._mandant + "/" + wj + " - " + strDatenpfad;
                // Passes the current document and its two neighbours. At either end of belege the
                // missing neighbour is passed as null.
                this.frmErgebnisListe.bindKaReWe(kaReWe, this.belege[this.currBelegIdx], this.currBelegIdx - 1 >= 0 ? this.belege[this.currBelegIdx - 1] : null, this.belege.Count > this.currBelegIdx + 1 ? this.belege[this.currBelegIdx + 1] : null, this.bNextClick);
                if (this.isTracing)
                {
                    for (int i = 0; i < this.kaReWe.dataSetKaReWe.BuchungOutput.Count; i++)
                    {
                        this.appendTrace("Buchung: " + (i + 1).ToString(), "Info");
                        for (int y = 0; y < this.kaReWe.dataSetKaReWe.BuchungOutput.Columns.Count; y++)
                        {
                            this.appendTrace(this.kaReWe.dataSetKaReWe.BuchungOutput.Columns[y].ColumnName + ": " + this.kaReWe.dataSetKaReWe.BuchungOutput[i][y].ToString(), "Info");

                        }
                    }
                }

                this.appendTrace("Event ausgelöst: BelegInfoChanged(" + this.belege[this.currBelegIdx].guid + ", " + this.kaReWe.dataSetKaReWe.BuchungOutput.Count.ToString() + ")", "Info");
                this.CauseEventBelegInfoChanged(this.belege[this.currBelegIdx].guid, this.kaReWe.dataSetKaReWe.BuchungOutput.Count);
                this.appendTrace("Ausgabe anzeigen", "Info");

                // OK means the user stepped: isNext true moves forward, otherwise back, but never
                // below index 0. Closing the dialog any other way ends the chain and resets the
                // direction to Next.
                if (this.frmErgebnisListe.ShowDialog() == DialogResult.OK)
                {
                    // Later dialogs on this instance keep the position the user left this one at.
                    this.frmErgebnisListe.StartPosition = FormStartPosition.Manual;
                    if (this.frmErgebnisListe.isNext)
                    {
                        this.bNextClick = true;
                        this.currBelegIdx++;
                    }
                    else
                    {
                        if (this.currBelegIdx > 0)
                        {
                            this.bNextClick = false;
                            this.currBelegIdx--;
                        }
                    }
                    this.frmErgebnisListe.Refresh();
                    this.Refresh();
                    Tools.terminateStatus(this);
                    if (isPro)
                    {
                        // Recurses with the freshly read current path for the document now at
                        // currBelegIdx.
                        ret = DoGuidInfoKaReWePro(strParameter, defaultDataPath, true, false);
                    }
                    else
                    {
                        ret = DoGuidInfoKaReWe(strParameter, strDatenpfad);
                    }

                }
                else
                {
                    this.bNextClick = true;
                }
                this.appendTrace("Ausgabe schließen", "Info");

            }
            else
            {
                // Without an output table, the user is told only about a missing date. The message
                // can be suppressed for the session through Tools.bShowKeinDatum.
                if (this.belege[this.currBelegIdx].datum == "")
                {
                    this.appendTrace("Der Buchungssatz kann nicht angezeigt werden, da das Belegdatum fehlt. Bitte hinterlegen Sie ein Datum zum Beleg.", "Info");
                    if (Tools.bShowKeinDatum)
                    {
                        this.initMsgBox(MessageBoxExIcon.Information, MessageBoxExButtons.Ok);
                        this.msgBox.Text = "Der Buchungssatz kann nicht angezeigt werden, da das Belegdatum fehlt. Bitte hinterlegen Sie ein Datum zum Beleg.";
                        if (Tools.bShowKeinDatum)
                        {
                            this.msgBox.Show(this.frmErgebnisListe);
                        }
                    }
                    if (this.msgBox.SaveResponse)
                    {
                        Tools.bShowKeinDatum = false;
                    }
                    this.deleteMsgBox();
                }
                else
                {
                    this.appendTrace("Im aktuellen Datenpfad" + this.kaReWe.ImportPfad + " wurde der Buchungssatz nicht gefunden.", "Info");
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads the current document's bookings on the service-provider route and can show them.
        /// Returns true when at least one booking was found, and false on any error, which is only
        /// traced.
        /// </summary>
        private bool DoGuidInfoKaReWePro(string sParameter, string sDatenpfad, bool showResult, bool lastDataPath)
        {
            bool ret = false;
            try
            {
                // Requires the KaReWe instance created in init.
                if (kaReWe == null) return false;

                ClientListDataSet clientListDataSet = new ClientListDataSet();
                // Values set through the Berater and Mandant properties are always numeric
                // strings, because the setters store the parsed number.
                clientListDataSet.Fill(Int32.Parse(Berater), Int32.Parse(Mandant));
                // The year is taken from characters 7 to 10 of the date, so the date must be in
                // dd.MM.yyyy form. For example, "15.03.2021" gives "2021", and a shorter date
                // throws and makes the method return false.
                kaReWe.readServiceProviderData(
                    sDatenpfad,
                    this.Berater,
                    this.Mandant,
                    belege[this.currBelegIdx].guid,
                    belege[this.currBelegIdx].datum.Substring(6, 4),
                    clientListDataSet,
                    true);
                if (kaReWe.dataSetKaReWe.BuchungOutput.Count > 0)
                    ret = true;
                if (!ret && !lastDataPath)
                {
                    KaReWe.getCurrentDataPathPro(this.Berater, this.Mandant);
                }
                // The fiscal year for the title and FoundInWJ comes from four characters starting
                // at index 3 of the first output cell. With no rows or a non-numeric slice, the
                // catch falls back to kaReWe.jahr.
                if (showResult)
                {
                    string wj = "";
                    try
                    {
                        wj = kaReWe.dataSetKaReWe.BuchungOutput.Rows[0][0].ToString();
                        wj = wj.Substring(3, 4);
                        kaReWe.FoundInWJ = Convert.ToInt32(wj);

                        showErgebnis(wj, sParameter, sDatenpfad, true);
                    }
                    catch (Exception)
                    {

                        showErgebnis(kaReWe.jahr.ToString(), sParameter, sDatenpfad, true);
                    }
                }
                if (kaReWe.dataSetKaReWe.BuchungOutput.Count > 0)
                    ret = true;
                return ret;
            }
            catch (Exception e)
            {
                appendTrace(e.Message, "Error");
                return ret;
            }
        }

        /// <summary>
        /// Hands back the current document only for an index from 1 up to the last position, and
        /// null otherwise. It always hands back the default classic data path from Tools.
        /// </summary>
        private void initCheckBeleg(out Beleg beleg, out string datenpfad)
        {
            beleg = null;
            if (this.belege != null
                && this.belege.Count > 0
                && this.currBelegIdx > 0
                && this.currBelegIdx < this.belege.Count)
            {
                beleg = this.belege[this.currBelegIdx];
            }
            datenpfad = Tools.getDatapath();
        }

        /// <summary>
        /// Prepares the classic route. It clears any previous output and, once per data path, opens
        /// a KaReWe with the neutral key "0,0,0," and caches the administration table in dsTemp.
        /// check calls it right before DoGuidInfoKaReWe.
        /// </summary>
        private void readVerwaltI(string datenpfad)
        {
            string berater_mandant_wj = "0,0,0,";

            // Without a KaReWe the caches are started over, so the key test below reloads
            // everything.
            if (kaReWe == null)
            {
                this.hashtableOB = new Hashtable();
                this.dsTemp = new DataSetKaReWe();
            }
            if (kaReWe != null
                && kaReWe.dataSetKaReWe != null
                && kaReWe.dataSetKaReWe.BuchungOutput != null)
            {
                kaReWe.dataSetKaReWe.BuchungOutput.Clear();
            }
            if (!hashtableOB.Contains(berater_mandant_wj + datenpfad))
            {
                if (kaReWe != null) kaReWe.endAccess();
                // Status text shown on the control while the connection is built. endStatus
                // removes it again.
                Tools.setStatus(this, "Verbindungsaufbau...");

                appendTrace("Datenbank-Verbindung aufbauen", "Info");
                appendTrace("Parameter: " + berater_mandant_wj + datenpfad, "Info");
                kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, berater_mandant_wj + datenpfad);

                appendTrace("VerwaltI lesen", "Info");
                kaReWe.readVerwaltI();
                if (dsTemp != null) KaReWe.updateVerwaltITemp(kaReWe.dataSetKaReWe.VerwaltI, dsTemp.VerwaltITemp, berater_mandant_wj, datenpfad);
                Tools.endStatus(this);

                hashtableOB.Add(berater_mandant_wj + datenpfad, berater_mandant_wj + datenpfad);

            }
        }
        /// <summary>
        /// Classic route for one document. It finds the fiscal year, loads and caches the data for
        /// advisor/client/year/path, collects the bookings, lets the user try other data paths when
        /// nothing is found, shows the result dialog and recurses on Next or Previous. The finally
        /// block always releases the database and drops the dialog.
        /// </summary>
        private bool DoGuidInfoKaReWe(string sParameter, string sDatenpfad)
        {
            bool ret = false;
            string year = "";
            string curDatenpfad = "";
            string wj = "";
            // Starts as one empty path, so the offer to search another path, which needs more than
            // one entry, stays off until Tools.getDatenpfade fills the list.
            string[] datenpfade = { "" };
            bool bException = false;
            try
            {
                // Without a valid current index nothing is looked up and false is returned. The
                // finally block still runs.
                if (this.belege != null
                    && this.currBelegIdx > -1
                    && this.belege.Count > this.currBelegIdx)
                {
                    appendTrace("Parameter: " + sParameter, "Info");
                    appendTrace("Datenpfad: " + sDatenpfad, "Info");
                    appendTrace("Beleg-ID: " + this.belege[this.currBelegIdx].guid + ", Datum: " + this.belege[this.currBelegIdx].datum, "Info");
                    if (kaReWe != null
                        && kaReWe.dataSetKaReWe != null
                        && kaReWe.dataSetKaReWe.BuchungOutput != null
                    )
                    {
                        kaReWe.dataSetKaReWe.BuchungOutput.Clear();
                    }
                    if (this.belege[this.currBelegIdx].datum == "")
                    {
                        appendTrace("Kein Datum vorhanden.", "Info");
                    }
                    else
                        year = DateTime.Parse(this.belege[this.currBelegIdx].datum).Year.ToString();

                    if (sDatenpfad != null)
                    {

                        if (this.frmErgebnisListe == null)
                            this.frmErgebnisListe = new FrmErgebnisListe();

                        // ExtentX and ExtentY are pixel positions from the host. A value that is
                        // not an integer is ignored, and the dialog keeps its default position on
                        // that axis.
                        if (this.ExtentX != null
                            && this.ExtentX.Length > 0
                        )
                        {
                            try
                            {
                                this.frmErgebnisListe.Left = Int32.Parse(this.ExtentX);
                                this.frmErgebnisListe.StartPosition = FormStartPosition.Manual;
                            }
                            catch
                            { }

                        }
                        if (this.ExtentY != null
                            && this.ExtentY.Length > 0
                        )
                        {
                            try
                            {
                                this.frmErgebnisListe.Top = Int32.Parse(this.ExtentY);
                                this.frmErgebnisListe.StartPosition = FormStartPosition.Manual;
                            }
                            catch
                            { }
                        }

                        // Tools places the dialog only when neither extent is given and both
                        // window-centre settings are 0 or more.
                        if (
                            (this.ExtentX == null
                            || this.ExtentX.Length == 0)
                            && (this.ExtentY == null
                            || this.ExtentY.Length == 0)
                            && Properties.Settings.Default.WindowCenterX > -1
                            && Properties.Settings.Default.WindowCenterY > -1
                            )
                        {
                            Tools.setTopLeft(this.frmErgebnisListe);
                        }

                        // All known data paths. curDatenpfad starts at the passed path and changes
                        // only when the user picks another one.
                        datenpfade = Tools.getDatenpfade();
                        curDatenpfad = sDatenpfad;
                        // One pass per attempt for this document. A retry with CheckAllWJ or a
                        // newly picked data path continues the loop, and every other outcome
                        // breaks out.
                        while (true)
                        {
                            try
                            {
                                // A path that no longer exists ends the search with only a trace
                                // line, and the output then stays empty.
                                if (!Directory.Exists(curDatenpfad))
                                {
                                    appendTrace("Datenpfad nicht mehr vorhanden: " + curDatenpfad, "Info");
                                    break;
                                }
                                if (this.belege[this.currBelegIdx].datum == "")
                                {
                                    appendTrace("Datum nicht gesetzt", "Info");
                                    break;
                                }
                                else
                                {
                                    Tools.setStatus(this, "Wirtschaftsjahr ermitteln...");
                                    wj = kaReWe.getWJ(dsTemp, curDatenpfad, this._berater, this._mandant, this.belege[this.currBelegIdx].datum);
                                    Tools.endStatus(this);
                                    appendTrace("WJ: " + wj, "Info");
                                    // Same key rebuilding as in getNotFoundGuids: sParameter
                                    // becomes "advisor,client,wj,", for example "1001,22,2021,".
                                    // It is also passed on to the recursive call after the dialog.
                                    if (
                                         (wj != "" && wj != year)
                                         || !sParameter.Equals(_berater + "," + _mandant + "," + wj + ",")
                                        )
                                    {
                                        sParameter = _berater + "," + _mandant + "," + wj + ",";
                                    }
                                    // Same forced reload for IDs that were missing last time as in
                                    // getNotFoundGuids.
                                    if (
                                        Properties.Settings.Default.LookupNotFoundBookingInDB
                                        && this.lookupNotFoundGUIDs != null
                                        && this.lookupNotFoundGUIDs.Contains(this.belege[this.currBelegIdx].guid)
                                        && hashtableOB.Contains(sParameter + curDatenpfad)
                                    )
                                    {

                                        hashtableOB.Remove(sParameter + curDatenpfad);
                                        //alte Daten sollen neu geladen werden
                                        Tools.removeOB(dsTemp, sParameter, curDatenpfad);
                                    }
                                    // Loads and caches this combination once, while the status
                                    // texts show the user which step is running.
                                    if (!hashtableOB.Contains(sParameter + curDatenpfad))
                                    {
                                        if (kaReWe != null) kaReWe.endAccess();
                                        appendTrace("Datenbank-Verbindung aufbauen", "Info");
                                        appendTrace("Parameter: " + sParameter + curDatenpfad, "Info");
                                        kaReWe = new KaReWe(KOMP_ID, KOMP_NAME, sParameter + curDatenpfad);

                                        Tools.setStatus(this, "Stammdaten lesen...");
                                        kaReWe.readMadMpd();
                                        if (dsTemp != null) KaReWe.updateMadMpdTemp(kaReWe.dataSetKaReWe.MadMpd, dsTemp.MadMpdTemp, sParameter, curDatenpfad);
                                        Tools.setStatus(this, "Primanota-Buchung für " + this.belege[this.currBelegIdx].guid + " suchen...");
                                        kaReWe.readBuchungZusatzInfo(this.belege[this.currBelegIdx].guid);
                                        if (dsTemp != null) KaReWe.updateBuchungsZusatzInfoTemp(kaReWe.dataSetKaReWe.BuchungZusatzinfo, dsTemp.BuchungZusatzinfoTemp, sParameter, curDatenpfad);

                                        kaReWe.readEinzelbuchung();
                                        if (dsTemp != null) KaReWe.updateEinzelbuchungTemp(kaReWe.dataSetKaReWe.Einzelbuchung, dsTemp.EinzelbuchungTemp, sParameter, curDatenpfad);

                                        Tools.endStatus(this);
                                        hashtableOB.Add(sParameter + curDatenpfad, sParameter + curDatenpfad);
                                    }
                                    kaReWe.updateBuchungen(dsTemp, sParameter, curDatenpfad, this.belege[this.currBelegIdx].guid, this.belege[this.currBelegIdx].datum);
                                    appendTrace("Anzahl relevante Buchungen: " + kaReWe.dataSetKaReWe.BuchungOutput.Count.ToString(), "Info");
                                    // When the setting is on, keeps lookupNotFoundGUIDs in step
                                    // with this result, adding each missing ID only once.
                                    if (Properties.Settings.Default.LookupNotFoundBookingInDB)
                                    {
                                        if (this.kaReWe != null
                                            && this.kaReWe.dataSetKaReWe != null
                                            && this.kaReWe.dataSetKaReWe.BuchungOutput != null
                                            && this.kaReWe.dataSetKaReWe.BuchungOutput.Count == 0
                                        )
                                        {
                                            if (this.lookupNotFoundGUIDs != null
                                                && !this.lookupNotFoundGUIDs.Contains(this.belege[this.currBelegIdx].guid)
                                            )
                                            {
                                                this.lookupNotFoundGUIDs.Add(this.belege[this.currBelegIdx].guid);
                                            }

                                        }
                                        else if (this.lookupNotFoundGUIDs != null
                                            && this.lookupNotFoundGUIDs.Contains(this.belege[this.currBelegIdx].guid)
                                        )
                                        {
                                            this.lookupNotFoundGUIDs.Remove(this.belege[this.currBelegIdx].guid);
                                        }

                                    }
                                    if (kaReWe.dataSetKaReWe.BuchungOutput.Count == 0)
                                    {

                                        // The first empty result retries with CheckAllWJ. After
                                        // the second one, the user may pick another data path.
                                        if (!kaReWe.CheckAllWJ)
                                        {
                                            kaReWe.CheckAllWJ = true;
                                            continue;
                                        }
                                        Tools.endStatus(this);
                                        this.initMsgBox(MessageBoxExIcon.Question, new MessageBoxExButtons[] { MessageBoxExButtons.Yes, MessageBoxExButtons.No });
                                        this.msgBox.Text = "Im aktuellen Datenpfad " + curDatenpfad + " wurde der Buchungssatz nicht gefunden.\r\n\r\nMöchten Sie unter einem anderen Datenpfad suchen?";
                                        // The offer appears only with more than one data path and
                                        // while path selection is allowed. The box's Show result
                                        // is a string compared with "Yes".
                                        if (datenpfade.Length > 1
                                            && Tools.bShowDatenpfadAuswahl
                                            && this.msgBox.Show(this.frmErgebnisListe).Equals(DialogResult.Yes.ToString())
                                            )
                                        {
                                            this.deleteMsgBox();
                                            FrmDatapathDir frmDatapath = new FrmDatapathDir(this);
                                            // The dialog receives all paths, the starting path and
                                            // the path just searched.
                                            frmDatapath.init(datenpfade, sDatenpfad, curDatenpfad);
                                            if (frmDatapath.ShowDialog() != DialogResult.OK)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                // The newly picked path is searched from the top of
                                                // the loop for the same document.
                                                curDatenpfad = frmDatapath.datenpfad;
                                                appendTrace("Neuer Datenpfad: " + curDatenpfad, "Info");

                                                continue;
                                            }//end if frmDatapath.ShowDialog()

                                        }//end if brm
                                        else
                                        {
                                            // Declining while ticking "do not show again" stops
                                            // further path offers in this session.
                                            if (this.msgBox.SaveResponse)
                                            {
                                                Tools.bShowDatenpfadAuswahl = false;
                                            }
                                            this.deleteMsgBox();
                                            break;
                                        }
                                    }
                                    kaReWe.clearWJDictionary();

                                    break;
                                }
                            }
                            catch (OleDbException e)
                            {
                                Tools.endStatus(this);
                                this.appendTrace("Excetpion: " + e.ToString(), "Info");
                                // Generic provider failure: the document is treated as found in no
                                // fiscal year and the search ends.
                                if (Regex.IsMatch(e.Message, @"TORDEREL.BiOleDbProvider' ist ohne Fehlermeldung fehlgeschlagen, Ergebniscode: E_FAIL"))
                                {
                                    appendTrace("Beleg in keinem WJ gefunden", "Info");
                                    kaReWe.IsCompleted = false;
                                    kaReWe.clearWJDictionary();
                                    break;
                                }
                                else if (e.Source.Trim().Equals("CBiConnection::CreateOrdnungsbegriff"))
                                {

                                    // Unreadable message text: the error is shown once and
                                    // rethrown, and bException keeps the outer handler from
                                    // showing it a second time.
                                    if (Regex.IsMatch(e.Message, @"Der Meldungstext kann nicht angezeigt werden"))
                                    {
                                        this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                                        this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                                        this.msgBox.Show(this.frmErgebnisListe);
                                        this.deleteMsgBox();
                                        bException = true;
                                        throw e;


                                    }
                                    else
                                    {
                                        // Other access-key errors offer another path. After a new
                                        // pick, the loop simply runs again once this catch ends,
                                        // and a refusal retries with CheckAllWJ instead.
                                        this.initMsgBox(MessageBoxExIcon.Question, new MessageBoxExButtons[] { MessageBoxExButtons.Yes, MessageBoxExButtons.No });
                                        this.msgBox.Text = "Im aktuellen Datenpfad " + curDatenpfad + " wurde der Buchungssatz nicht gefunden.\r\n\r\nMöchten Sie unter einem anderen Datenpfad suchen?";
                                        if (datenpfade.Length > 1
                                            && Tools.bShowDatenpfadAuswahl
                                            && this.msgBox.Show(this.frmErgebnisListe).Equals(DialogResult.Yes.ToString())
                                            )
                                        {
                                            this.deleteMsgBox();
                                            FrmDatapathDir frmDatapath = new FrmDatapathDir(this);
                                            frmDatapath.init(datenpfade, sDatenpfad, curDatenpfad);
                                            if (frmDatapath.ShowDialog() != DialogResult.OK)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                curDatenpfad = frmDatapath.datenpfad;
                                                appendTrace("Neuer Datenpfad: " + curDatenpfad, "Info");
                                            }//end if frmDatapath.ShowDialog()

                                            this.Refresh();
                                        }//end if brm
                                        else
                                        {
                                            // Once every fiscal year was tried, the search ends
                                            // as in getNotFoundGuids.
                                            if (kaReWe.IsCompleted)
                                            {
                                                appendTrace("Beleg in keinem WJ gefunden", "Info");
                                                kaReWe.IsCompleted = false;
                                                kaReWe.clearWJDictionary();
                                                break;
                                            }
                                            this.kaReWe.CheckAllWJ = true;
                                        }
                                    }
                                }
                                else
                                {
                                    // Any other database error goes to the outer handler, as a
                                    // retry would fail the same way.
                                    throw e;
                                }
                            }
                            catch (FormatException e)
                            {
                                appendTrace("Excetpion: " + e.ToString(), "Info");
                                break;
                            }
                            catch (Exception e)
                            {
                                appendTrace("Excetpion: " + e.ToString(), "Info");
                                break;
                            }
                        }
                        // wj stays empty when the date or the data path is missing.
                        if (wj != "") kaReWe.FoundInWJ = Int32.Parse(wj);
                        Tools.endStatus(this);
                    }
                    // The display step runs whenever the output table exists, even with zero rows.
                    if (kaReWe.dataSetKaReWe != null
                        && kaReWe.dataSetKaReWe.BuchungOutput != null
                    )
                    {
                        // A fiscal year of "-1" is left out of the title.
                        if (wj.Equals("-1"))
                        {
                            this.frmErgebnisListe.Text = KOMP_NAME + " " + KOMP_VERSION + " - " + this._berater + "/" + this._mandant + " - " + curDatenpfad;
                        }
                        else
                        {
                            this.frmErgebnisListe.Text = KOMP_NAME + " " + KOMP_VERSION + " - " + this._berater + "/" + this._mandant + "/" + wj + " - " + curDatenpfad;
                        }
                        this.frmErgebnisListe.bindKaReWe(kaReWe, this.belege[this.currBelegIdx], this.currBelegIdx - 1 >= 0 ? this.belege[this.currBelegIdx - 1] : null, this.belege.Count > this.currBelegIdx + 1 ? this.belege[this.currBelegIdx + 1] : null, this.bNextClick);
                        if (this.isTracing)
                        {
                            for (int i = 0; i < this.kaReWe.dataSetKaReWe.BuchungOutput.Count; i++)
                            {
                                this.appendTrace("Buchung: " + (i + 1).ToString(), "Info");
                                for (int y = 0; y < this.kaReWe.dataSetKaReWe.BuchungOutput.Columns.Count; y++)
                                {
                                    this.appendTrace(this.kaReWe.dataSetKaReWe.BuchungOutput.Columns[y].ColumnName + ": " + this.kaReWe.dataSetKaReWe.BuchungOutput[i][y].ToString(), "Info");

                                }
                            }
                        }

                        this.appendTrace("Event ausgelöst: BelegInfoChanged(" + this.belege[this.currBelegIdx].guid + ", " + this.kaReWe.dataSetKaReWe.BuchungOutput.Count.ToString() + ")", "Info");
                        this.CauseEventBelegInfoChanged(this.belege[this.currBelegIdx].guid, this.kaReWe.dataSetKaReWe.BuchungOutput.Count);
                        this.appendTrace("Ausgabe anzeigen", "Info");

                        // Same stepping as in showErgebnis. The recursive call reuses the last
                        // parameter string and the path where the bookings were searched.
                        if (this.frmErgebnisListe.ShowDialog() == DialogResult.OK)
                        {
                            this.frmErgebnisListe.StartPosition = FormStartPosition.Manual;
                            if (this.frmErgebnisListe.isNext)
                            {
                                this.bNextClick = true;
                                this.currBelegIdx++;
                            }
                            else
                            {
                                if (this.currBelegIdx > 0)
                                {
                                    this.bNextClick = false;
                                    this.currBelegIdx--;
                                }
                            }
                            this.frmErgebnisListe.Refresh();
                            this.Refresh();
                            Tools.terminateStatus(this);
                            ret = DoGuidInfoKaReWe(sParameter, curDatenpfad);
                        }
                        else
                        {
                            this.bNextClick = true;
                        }
                    }
                    else
                    {
                        // Reached only when the output table is missing. The user then hears
                        // either about the missing date or about the path without bookings, each
                        // message suppressible per session.
                        if (this.belege[this.currBelegIdx].datum == "")
                        {
                            this.appendTrace("Der Buchungssatz kann nicht angezeigt werden, da das Belegdatum fehlt. Bitte hinterlegen Sie ein Datum zum Beleg.", "Info");
                            if (Tools.bShowKeinDatum)
                            {
                                this.initMsgBox(MessageBoxExIcon.Information, MessageBoxExButtons.Ok);
                                this.msgBox.Text = "Der Buchungssatz kann nicht angezeigt werden, da das Belegdatum fehlt. Bitte hinterlegen Sie ein Datum zum Beleg.";
                                if (Tools.bShowKeinDatum)
                                {
                                    this.msgBox.Show(this.frmErgebnisListe);

                                }
                            }
                            if (this.msgBox.SaveResponse)
                            {
                                Tools.bShowKeinDatum = false;
                            }
                            this.deleteMsgBox();
                        }
                        else
                        {
                            this.appendTrace("Im aktuellen Datenpfad" + this.kaReWe.ImportPfad + " wurde der Buchungssatz nicht gefunden.", "Info");
                            if (datenpfade != null && datenpfade.Length == 1)
                            {

                                this.initMsgBox(MessageBoxExIcon.Information, MessageBoxExButtons.Ok);
                                this.msgBox.Text = "Im aktuellen Datenpfad" + this.kaReWe.ImportPfad + " wurde der Buchungssatz nicht gefunden.";


                                if (Tools.bShowDatenpfadNichtGefunden)
                                {
                                    this.msgBox.Show(this.frmErgebnisListe);
                                }
                                if (this.msgBox.SaveResponse)
                                {
                                    Tools.bShowDatenpfadNichtGefunden = false;
                                }
                                this.deleteMsgBox();
                            }
                            else
                            {
                                this.initMsgBox(MessageBoxExIcon.Information, MessageBoxExButtons.Ok);
                                this.msgBox.Text = "Im aktuellen Datenpfad" + this.kaReWe.ImportPfad + " wurde der Buchungssatz nicht gefunden.";


                                if (Tools.bShowDatenpfadNichtGefunden)
                                {
                                    this.msgBox.Show(this.frmErgebnisListe);
                                }
                                if (this.msgBox.SaveResponse)
                                {
                                    Tools.bShowDatenpfadNichtGefunden = false;
                                }
                                this.deleteMsgBox();
                            }
                        }

                    }
                }
            }
            catch (OleDbException e)
            {
                Tools.endStatus(this);

                if (e.Source.Trim().Equals("CBiConnection::CreateOrdnungsbegriff"))
                {
                    this.appendTrace("Excetpion: " + e.ToString(), "Info");
                    if (Regex.IsMatch(e.Message, @"Der Meldungstext kann nicht angezeigt werden"))
                    {

                        if (!bException)
                        {
                            this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                            this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                            this.msgBox.Show(this.frmErgebnisListe);
                            this.deleteMsgBox();

                        }


                    }
                    else
                    {
                        this.initMsgBox(MessageBoxExIcon.Error, MessageBoxExButtons.Ok);
                        this.msgBox.Text = "Es ist ein Fehler aufgetreten. Es können keine Ergebnisse angezeigt werden. Schließen Sie Ihren Browser und rufen Sie erneut Belege online auf.";
                        this.msgBox.Show(this.frmErgebnisListe);
                        this.deleteMsgBox();

                    }
                }
                else
                {
                    this.appendTrace("Excetpion: " + e.ToString(), "Error");
                }
                this.appendTrace("Event ausgelöst: BelegInfoChanged(" + this.belege[this.currBelegIdx].guid + ", -1)", "Info");
                this.CauseEventBelegInfoChanged(this.belege[this.currBelegIdx].guid, -1);
            }
            catch (Exception e)
            {
                Tools.endStatus(this);
                appendTrace(e.Message, "Error");
                this.appendTrace("Event ausgelöst: BelegInfoChanged(" + this.belege[this.currBelegIdx].guid + ", -1)", "Info");
                this.CauseEventBelegInfoChanged(this.belege[this.currBelegIdx].guid, 0);
                throw e;
            }
            finally
            {
                // Runs for every nested call too, so the connection is released and the dialog
                // disposed and dropped as each step returns.
                if (kaReWe != null) kaReWe.endAccess();
                Tools.terminateStatus(this);
                if (this.frmErgebnisListe != null)
                {
                    this.frmErgebnisListe.Dispose();
                    this.frmErgebnisListe = null;
                }
                this.Refresh();
            }
            return ret;
        }

        #region properties

        /// <summary>
        /// Property Extent for getting and setting ExtentY
        /// </summary>
        public string ExtentY
        {
            // Stored as text and parsed only when the result dialog is positioned.
            set
            {
                _extentY = value;
                appendTrace("Y: " + _extentY, "Info");
            }
            get
            {
                return _extentY;
            }
        }
        /// <summary>
        /// Property Extent for getting and setting ExtentX
        /// </summary>
        public string ExtentX
        {
            set
            {
                _extentX = value;
                appendTrace("X: " + _extentX, "Info");
            }
            get
            {
                return _extentX;
            }
        }

        public string BasisUrl
        {
            set
            {
                _basisUrl = value;
                appendTrace("URL: " + _basisUrl, "Info");
            }
            get
            {
                return _basisUrl;
            }
        }
        /// <summary>
        /// Property Server for getting and setting Server
        /// </summary>
        public string Server
        {
            get
            {
                return _server;
            }
            set
            {
                _server = value;
                appendTrace("Server: " + _server, "Info");
            }
        }


        public string Berater
        {
            get
            {
                return _berater;
            }

            // Keeps only the numeric value: "0815" becomes "815", and text that is not an integer
            // becomes "0", because TryParse sets its out value to 0 on failure.
            set
            {
                Int32 result;
                Int32.TryParse(value, out result);
                _berater = result.ToString();
                appendTrace("Mandant: " + _berater, "Info");
            }


        }

        public string Mandant
        {
            get
            {
                return _mandant;
            }
            // Normalised the same way as Berater, so Mandant is always a plain integer string.
            set
            {
                Int32 result;
                Int32.TryParse(value, out result);
                _mandant = result.ToString();
                appendTrace("Mandant: " + _mandant, "Info");
            }
        }
        #endregion Properties
        #region ICOMControlInterface-Implementierung

        string ICOMControlInterface.getVersion()
        {
            return this.getVersion();
        }
        bool ICOMControlInterface.isInit()
        {
            return this._bInited;
        }

        void ICOMControlInterface.Terminate()
        {
            this.Terminate();
        }
        /// <summary>
        /// Shows the dialog starting at this single ID. It always returns an empty string and
        /// reports completion through EventTerminated with code 0.
        /// </summary>
        string ICOMControlInterface.DoGuidInfo(string guid, string datum)
        {
            this.check(guid, datum, guid);
            this.CauseEventTerminated(0, "");
            return ""; }

        /// <summary>
        /// Same as DoGuidInfo, but for a ';'-separated list of IDs with their dates and a chosen
        /// start ID.
        /// </summary>
        void ICOMControlInterface.check(string guids, string dates, string startGuid)
        {
            this.check(guids, dates, startGuid);
            this.CauseEventTerminated(0, "");
        }

        /// <summary>
        /// Returns the IDs without bookings for the current advisor and client, ';'-separated. A
        /// result equal to guids means none was found, and "-1" means failure.
        /// </summary>
        string ICOMControlInterface.getNotFoundGuids(string guids, string dates, bool deviceChangeRequired)
        {
            string notFoundGuids = "-1";
            string defaultDatapath = "";
            string curDatenpfad = "";
            string[] datenpfade = { "" };
            string currentDataPathPro = "";
            try
            {
                // deviceChangeRequired decides whether the user may be asked to search another
                // data path.
                if (deviceChangeRequired)
                {
                    Tools.bShowDatenpfadAuswahl = true;
                }
                else
                {
                    Tools.bShowDatenpfadAuswahl = false;
                }
                // The current service-provider data path. An empty value selects the classic
                // route.
                currentDataPathPro = Logik.KaReWe.getCurrentDataPathPro(this.Berater, this.Mandant);
                if (!currentDataPathPro.Equals(string.Empty))
                {
                    notFoundGuids = this.getNotFoundGuidsPro(guids, dates, currentDataPathPro);
                    // Only when every ID is missing, meaning the result equals the input exactly,
                    // are the other configured paths tried. They are tried in listed order without
                    // duplicates, stopping at the first path where at least one ID is found.
                    if (notFoundGuids.Equals(guids))
                    {
                        List<string> dataPathsPro = Logik.KaReWe.getDataPathPro(this.Berater, this.Mandant);
                        List<String> datenpfadePro = new List<String>();
                        foreach (string path in dataPathsPro)
                        {
                            if (!datenpfadePro.Contains(path))
                            {
                                datenpfadePro.Add(path);
                            }
                        }
                        if (datenpfadePro != null)
                        {
                            foreach (string path in datenpfadePro)
                            {
                                if (!path.Equals(currentDataPathPro))
                                {
                                    notFoundGuids = this.getNotFoundGuidsPro(guids, dates, path);
                                    if (!notFoundGuids.Equals(guids))
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Resets the shared year cache of KaReWe, so the next call starts without
                    // cached years.
                    KaReWe.readYears = new Dictionary<string, Logik.DataSetServiceProvider>();
                }
                else
                {
                    defaultDatapath = Tools.getDatapath();
                    if (defaultDatapath == null
                        || defaultDatapath.Trim().Equals("")
                        )
                    {
                        // Without a classic data path no search is possible, so every ID is
                        // returned as not found.
                        return guids;
                    }

                    datenpfade = Tools.getDatenpfade();
                    notFoundGuids = this.getNotFoundGuids(guids, dates, defaultDatapath);
                    // Repeats the prompt while nothing at all is found. The user picks another
                    // path and the whole list is checked there, and declining or cancelling ends
                    // the loop with the last result.
                    while (true)
                    {
                        Tools.endStatus(this);
                        this.initMsgBox(MessageBoxExIcon.Question, new MessageBoxExButtons[] { MessageBoxExButtons.Yes, MessageBoxExButtons.No });
                        // The prompt names the last picked path, or the default path in the first
                        // round.
                        this.msgBox.Text = "Im aktuellen Datenpfad " + ((curDatenpfad != null && curDatenpfad.Length > 0) ? curDatenpfad : defaultDatapath) + " wurde kein Buchungssatz gefunden.\r\n\r\nMöchten Sie unter einem anderen Datenpfad suchen?";
                        if (datenpfade.Length > 1
                            && notFoundGuids.Equals(guids)
                            && Tools.bShowDatenpfadAuswahl
                            && this.msgBox.Show(this).Equals(DialogResult.Yes.ToString())
                            )
                        {
                            this.deleteMsgBox();
                            FrmDatapathDir frmDatapath = new FrmDatapathDir(this);
                            defaultDatapath = Tools.getDatapath();
                            frmDatapath.init(datenpfade, (curDatenpfad != null && curDatenpfad.Length > 0) ? curDatenpfad : defaultDatapath, defaultDatapath);
                            if (frmDatapath.ShowDialog() != DialogResult.OK)
                            {
                                break;
                            }
                            else
                            {
                                curDatenpfad = frmDatapath.datenpfad;
                                appendTrace("Neuer Datenpfad: " + curDatenpfad, "Info");
                                notFoundGuids = this.getNotFoundGuids(guids, dates, curDatenpfad);
                                Tools.bFirstCycle = false;
                            }//end if frmDatapath.ShowDialog()

                        }//end if brm
                        else
                        {
                            if (this.msgBox.SaveResponse)
                            {
                                Tools.bShowDatenpfadAuswahl = false;
                            }
                            this.deleteMsgBox();
                            break;
                        }
                    }
                }
                if (kaReWe != null)
                {
                    try
                    {
                        kaReWe.endAccess();
                    }
                    catch
                    { }

                }


            }
            catch (Exception e)
            {
                appendTrace(e.Message, "Error");
                notFoundGuids = "-1";
            }
            // Leaves no booking rows behind for the next call.
            if (kaReWe != null
                && kaReWe.dataSetKaReWe != null
                && kaReWe.dataSetKaReWe.BuchungOutput != null
            )
            {
                kaReWe.dataSetKaReWe.BuchungOutput.Clear();
            }
            return notFoundGuids;
        }

        /// <summary>
        /// Rebuilds belege from the paired lists, marking the entry equal to startGuid and moving
        /// currBelegIdx to it; if that ID occurs twice, the later one wins. With unequal counts
        /// belege stays empty and currBelegIdx keeps its old value, and errors are swallowed.
        /// </summary>
        private void initBelege(string guids, string dates, string startGuid)
        {
            try
            {
                string[] GUIDs = guids.Split(';');
                string[] Dates = dates.Split(';');
                // Split always yields at least one entry, so this test only matters for an empty
                // start ID, which then selects the first ID.
                if (GUIDs.Length > 0 && startGuid.Equals(string.Empty))
                    startGuid = GUIDs[0];
                this.belege = new List<Beleg>();
                if (GUIDs.Length == Dates.Length)
                {
                    for (int i = 0; i < GUIDs.Length; i++)
                    {
                        this.belege.Add(new Beleg(GUIDs[i], Dates[i], GUIDs[i].Equals(startGuid)));
                        if (GUIDs[i].Equals(startGuid))
                        {
                            this.currBelegIdx = i;
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Entry point for showing documents. Path selection prompts are switched off, then the
        /// service-provider route is used when a path exists, otherwise the classic route after
        /// loading the administration data. Every exception is swallowed and the connection
        /// released at the end.
        /// </summary>
        private void check(string guids, string dates, string startGuid)
        {
            string currentDataPathPro = "";
            string datenpfad = "";
            Beleg beleg = null;
            try
            {
                Tools.bShowDatenpfadAuswahl = false;
                initBelege(guids, dates, startGuid);

                currentDataPathPro = Logik.KaReWe.getCurrentDataPathPro(this.Berater, this.Mandant);
                if (currentDataPathPro.Length > 0)
                {
                    this.DoGuidInfoKaReWePro("", currentDataPathPro, true, false);
                }
                else
                {
                    this.initCheckBeleg(out beleg, out datenpfad);
                    this.readVerwaltI(datenpfad);
                    this.DoGuidInfoKaReWe("", datenpfad);
                }
            }
            catch
            {
                // A failed read in readVerwaltI leaves its status window open otherwise.
                Tools.terminateStatus(this);
            }
            if (kaReWe != null)
            {
                try
                {
                    kaReWe.endAccess();
                }
                catch
                { }
            }
        }

        bool ICOMControlInterface.isTracing
        {
            get { return this.isTracing; }
            set { this.isTracing = value; }
        }

        string ICOMControlInterface.strTraceFilename
        {
            get { return this.strTraceFilename; }
            set { this.strTraceFilename = value; }
        }

        #endregion

        #region Tracing-Funktion

        public Boolean isTracing
        {
            set { _isTracing = value; }
            get { return _isTracing; }
        }

        public string strTraceFilename
        {
            set { _strTraceFilename = value; }
            get { return _strTraceFilename; }
        }

        /// <summary>
        /// Starts a new trace file, replacing an older one of the same name, in kaReWe.LogPfad or
        /// else the working folder. It writes a header with version, machine name, user and the
        /// files of the working folder, and a missing folder or any error switches tracing off.
        /// </summary>
        public void initTrace()
        {
            FileStream fsTrace = null;
            string strMessage = "";

            try
            {
                if (!_isTracing)
                    return;

                strMessage = DateTime.Now.ToString() + ": " + WhoCalledMe() + "(): Applikation gestartet. Version: " + KOMP_VERSION;

                // Debug and Trace share one listener collection, so clearing it makes lines go
                // only to the file opened here.
                System.Diagnostics.Debug.Listeners.Clear();

                if (kaReWe == null
                    || kaReWe.LogPfad == ""
                )
                {
                    if (Directory.Exists(Tools.getCurrentDir()))
                    {
                        fsTrace = new FileStream(getTracePath(Tools.getCurrentDir()), System.IO.FileMode.Create);
                    }
                    else
                    {
                        isTracing = false;
                    }
                }
                else if (Directory.Exists(kaReWe.LogPfad))
                {
                    fsTrace = new FileStream(getTracePath(kaReWe.LogPfad), System.IO.FileMode.Create);
                }
                else
                {
                    isTracing = false;
                }
                if (!isTracing) return;
                TextWriterTraceListener ttl = new TextWriterTraceListener(fsTrace);
                Debug.Listeners.Add(ttl);
                Trace.WriteLine(strMessage, "Info");
                strMessage = "Machine name: " + Logik.Tools.getMachineName();
                Trace.WriteLine(strMessage, "Info");
                strMessage = "Current user: " + Logik.Tools.getCurrentUser();
                Trace.WriteLine(strMessage, "Info");
                string[] files = Directory.GetFiles(Tools.getCurrentDir());
                for (int i = 0; i < files.Length; i++)
                {
                    if (File.Exists(files[i]))
                    {
                        FileInfo objInfo = new FileInfo(files[i]);
                        if (objInfo != null)
                        {
                            Trace.WriteLine(objInfo.Name + ", Created: " + objInfo.CreationTime.ToString() + ", Changed: " + objInfo.LastAccessTime.ToString(), "Info");
                        }
                    }
                }
                // Closing the listener also closes the file stream, so appendTrace reopens the
                // file in append mode for each line.
                ttl.Flush();
                ttl.Close();
                Debug.Listeners.Remove(ttl);
            }
            catch (Exception e)
            {
                isTracing = false;
                Trace.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Writes one line in the form "date: Caller.Method(): message" with the given category.
        /// The file is opened, written and closed on every call, so each line reaches disk at once.
        /// </summary>
        public void appendTrace(string strMessage, string strCategory)
        {
            string strTrace = "";
            FileStream fsTrace = null;
            try
            {
                if (!_isTracing)
                    return;

                strTrace = DateTime.Now.ToString() + ": " + WhoCalledMe() + "(): " + strMessage;
                if (kaReWe == null
                    || kaReWe.LogPfad == ""
                )
                {
                    if (System.IO.Directory.Exists(Tools.getCurrentDir()))
                        fsTrace = new FileStream(getTracePath(Tools.getCurrentDir()), System.IO.FileMode.Append);
                    else
                    {
                        isTracing = false;
                    }
                }
                else if (Directory.Exists(kaReWe.LogPfad))
                {
                    fsTrace = new FileStream(getTracePath(kaReWe.LogPfad), System.IO.FileMode.Append);
                }
                else
                {
                    isTracing = false;
                }

                if (!isTracing) return;
                TextWriterTraceListener ttl = new TextWriterTraceListener(fsTrace);
                Debug.Listeners.Add(ttl);
                Trace.WriteLine(strTrace, strCategory);
                ttl.Flush();
                ttl.Close();
                Debug.Listeners.Remove(ttl);
            }
            catch (Exception e)
            {
                isTracing = false;
                Trace.WriteLine(e.Message);
            }
        }

        private string WhoCalledMe()
        {
            string strName = "";
            try
            {
                // Frame 0 is WhoCalledMe and frame 1 the trace method, so frame 2 is the method
                // that asked for the trace. If that frame is missing, the name stays empty.
                MethodBase mb = new StackTrace().GetFrame(2).GetMethod();
                strName = mb.ReflectedType.FullName + "." + mb.Name;
            }
            catch (Exception)
            {
            }
            return strName;
        }

        /// <summary>
        /// Resolves the trace file inside baseDir and refuses names that leave it. Example: base
        /// "D:\Logs" with "trace.log" gives "D:\Logs\trace.log". "..\trace.log" resolves to
        /// "D:\trace.log", which does not start with "D:\Logs\", so ArgumentException is thrown and
        /// the trace methods turn tracing off.
        /// </summary>
        private string getTracePath(string baseDir)
        {
            string root = System.IO.Path.GetFullPath(baseDir);
            string full = System.IO.Path.GetFullPath(System.IO.Path.Combine(root, _strTraceFilename));
            // The trailing separator keeps a sibling folder such as "D:\Logs2" from passing the
            // prefix test.
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            if (!full.StartsWith(root, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Die Protokolldatei liegt außerhalb des Protokollordners: " + _strTraceFilename);
            return full;
        }

        #endregion Tracing-Funktion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed cleanup happens, and only when disposing is true. components holds the
            // designer-created parts.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Label shown on the control surface, with its text fixed by the designer code below.
        /// </summary>
        private System.Windows.Forms.Label lblMessage;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("Verdana", 25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMessage.Location = new System.Drawing.Point(13, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(286, 92);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "OK!";
            // 
            // COMControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMessage);
            this.Name = "COMControl";
            this.Size = new System.Drawing.Size(313, 101);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

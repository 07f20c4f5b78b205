/*
 * Holds the context of one add-on run. The advisor, client and year numbers and an import path
 * come from a comma-separated start parameter, and the component's version and paths come from the
 * configuration database when the object is built. Subclasses supply only the component name,
 * which the base uses in ToString and in every message box caption. The INI helpers read and write
 * either any file or the component's own file, named after the component ID inside the
 * configuration path. The OB path is resolved lazily through interop classes loaded by reflection
 * and cached after the first read.
 */
namespace TORDEREL.Customizing
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    public abstract class CrwProject
    {
        /// <summary>
        /// The constructor rejects an empty ID; the ID also names the component's INI file.
        /// </summary>
        private string _Komp_ID;
        protected long _Berater;
        protected long _Mandant;
        protected long _Jahr;
        protected DateTime _BeginnWJ;
        /// <summary>
        /// True when the third start value held a yyyyMMdd date; then _BeginnWJ is set and _Jahr is
        /// that date's year, otherwise _BeginnWJ keeps its default.
        /// </summary>
        protected bool _isProBestand;
        protected string _ImportPfad;
        protected string _Progpfad;
        protected string _KonfigPfad;
        protected string _DatenPfad;
        protected string _ExportPfad;
        protected string _LogPfad;
        protected string _Version;
        /// <summary>
        /// The optional fifth start value, or an empty string when only four values were given.
        /// </summary>
        protected string _Parameter;

        /// <summary>
        /// Used as the prefix of ToString and of every message box caption.
        /// </summary>
        protected abstract string Komp_Name();

        /// <summary>
        /// The public two-argument GetPrivateProfileString below shares this name; calls resolve by
        /// argument count.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileString")]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);

        public long Berater => this._Berater;
        public long Mandant => this._Mandant;
        public long Jahr => this._Jahr;
        public DateTime BeginnWJ => this._BeginnWJ;
        public bool isProBestand => this._isProBestand;
        public string Komp_ID => this._Komp_ID;
        public string ImportPfad => this._ImportPfad;
        public string ProgrammPfad => this._Progpfad;
        public string KonfigPfad => this._KonfigPfad;
        public string DatenPfad => this._DatenPfad;
        /// <summary>
        /// The only path with a public setter; the constructor never assigns it, so it stays null
        /// until a caller sets it.
        /// </summary>
        public string ExportPfad
        {
            get => this._ExportPfad;
            set=> this._ExportPfad = value;
        }
        public string LogPfad => this._LogPfad;
        public string Version => this._Version;
        /// <summary>
        /// Joins the values back in start-parameter order, e.g. Berater 100, Mandant 20, Jahr 5 and
        /// import path P give 100,20,5,P. In the date case Jahr is the year rather than the
        /// original eight digits, and any fifth value is dropped.
        /// </summary>
        public string BMJPfad => this._Berater.ToString()+","+this._Mandant.ToString()+","+this._Jahr.ToString()+","+this._ImportPfad;
        /// <summary>
        /// Same four values in the same order as the four-value KrDbConnectionStringBuilder
        /// constructor, but boxed as long and string.
        /// </summary>
        public object[] KrConnectionParams => new object[] { this._Berater, this._Mandant, this._Jahr, this._ImportPfad };
        /// <summary>
        /// Empty means not yet resolved; the OBPfad getter fills it once and then returns the
        /// cached value.
        /// </summary>
        protected string _ObPfad = "";
        public virtual string OBPfad
        {
            get
            {
                // Runs only while the cache is empty; a derived class can reset it through the
                // protected setter to force a new lookup.
                if (this._ObPfad == "")
                {
                    // get the OBPath by the DzsKontext 
                    BindingFlags  constructorFlags = BindingFlags.DeclaredOnly | BindingFlags.Instance |
                      BindingFlags.Public | BindingFlags.NonPublic;

                    string importPath = this._ImportPfad;
                    // CreateKrwBMJ below receives the import path without its trailing backslash.
                    if (importPath.EndsWith("\\"))
                    {
                        importPath = importPath.Remove(importPath.Length - 1, 1);
                    }

                    string sourcePath = Path.GetDirectoryName(
                                         Assembly.GetEntryAssembly().Location);
                    if (!sourcePath.EndsWith("\\"))
                    {
                        sourcePath = sourcePath + @"\";
                    }

                    Type dtype;
                    Type krwInfoType;
                    Type appInfoType;

                    // load KrwInfoClass
                    Assembly dllAssembly = Assembly.Load("TORDEREL.Interop.ANWKMPSRV, Version=1.0.100.0, Culture=neutral, PublicKeyToken=cbc631f1c682336b");
                    krwInfoType = dllAssembly.GetType("TORDEREL.Interop.ANWKMPSRV.KrwInfoClass");
                    // CreateInstance with a null target constructs the class through its
                    // parameterless constructor.
                    Object instanceKrwInfo = krwInfoType.InvokeMember("KrwInfoClass", constructorFlags | BindingFlags.CreateInstance, null, null, null);


                    // load AppInfoClass
                    dllAssembly = Assembly.Load("TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024, Version=1.0.100.0, Culture=neutral, PublicKeyToken=cbc631f1c682336b");
                    appInfoType = dllAssembly.GetType("TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024.AppInfoClass");
                    Object instanceAppInfo = appInfoType.InvokeMember("AppInfoClass", constructorFlags | BindingFlags.CreateInstance, null, null, null);

                    // AppInfoClass.Anwendung = DzsApplication.DzsApplication_KRW
                    dtype = dllAssembly.GetType("TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024.DzsApplication");
                    // Reads the enum field's value as int so it can be passed to the Anwendung
                    // setter.
                    int krwApplication = (int)dtype.InvokeMember("DzsApplication_KRW", BindingFlags.GetField, null, null, null);

                    // KrwInfoClass.BasisComponentID
                    string sComp = (string)krwInfoType.InvokeMember(
                                   "BasisComponentID", BindingFlags.GetProperty, null, instanceKrwInfo, null);

                    // AppInfoClass.Anwendung
                    appInfoType.InvokeMember("Anwendung", BindingFlags.SetProperty, null, instanceAppInfo, new Object[] { krwApplication });

                    // AppInfoClass.ComponentID
                    appInfoType.InvokeMember("ComponentID", BindingFlags.SetProperty, null, instanceAppInfo, new Object[] { sComp });

                    // AppinfoClass.Create
                    appInfoType.InvokeMember("Create", BindingFlags.InvokeMethod, null, instanceAppInfo, null);

                    // Read only after Create has run on the AppInfo object configured with
                    // application and component; the TRAFO subfolder beneath it then becomes
                    // MetaDbPath.
                    string sMetaDbPath = (string)appInfoType.InvokeMember("KonfigPath", BindingFlags.GetProperty, null, instanceAppInfo, null);

                    sMetaDbPath = sMetaDbPath + "\\TRAFO";

                    appInfoType.InvokeMember("MetaDbPath", BindingFlags.SetProperty, null, instanceAppInfo, new Object[] { sMetaDbPath });

                    // OBKontextClass
                    dtype = dllAssembly.GetType("TORDEREL.KRDZS.Interop.DVREWEDZSKONTEXTSRV024.OBKontextClass");
                    Object instanceObKontext = dtype.InvokeMember("OBKontextClass", constructorFlags | BindingFlags.CreateInstance, null, null, null);

                    // Passes the run's advisor, client and year as uint together with the AppInfo
                    // object and the trimmed import path; the remaining arguments are fixed zeros
                    // and nulls.
                    dtype.InvokeMember("CreateKrwBMJ", BindingFlags.InvokeMethod, null, instanceObKontext, new Object[] { 0u, instanceAppInfo, importPath, null, null, (uint)this._Berater, (uint)this._Mandant, (uint)this._Jahr, 0L });

                    this._ObPfad = (string)dtype.InvokeMember(
                        "OBPath", BindingFlags.GetProperty, null, instanceObKontext, null);

                    // Guarantees a trailing backslash so callers can append file names directly.
                    if (!this._ObPfad.EndsWith("\\"))
                    {
                        this._ObPfad = this._ObPfad + "\\";
                    }
                }
                return this._ObPfad;
            }
            protected set =>  this._ObPfad = value;
        }

        /// <summary>
        /// Expects sParameter as advisor,client,year,import path with an optional fifth value.
        /// Fewer than four items throws IndexOutOfRangeException, and non-numeric numbers throw
        /// FormatException. An empty component ID is rejected before any parsing.
        /// </summary>
        public CrwProject(string inKompID, string sParameter)
        {
            if (inKompID == "")
            {
                throw (new Exception("Keine Komponnenten ID gesetzt."));
            }
            this._Komp_ID = inKompID;
            string[] sParams = sParameter.Split(new char[] { ',' });
            this._Berater = long.Parse(sParams[0]);
            this._Mandant = long.Parse(sParams[1]);
            // The pattern is not anchored, so any third value containing eight consecutive digits
            // counts as a date.
            this._isProBestand = Regex.IsMatch(sParams[2], @"\d{4}\d{2}\d{2}");        
            if (this._isProBestand)
            {
                // Rewrites yyyyMMdd as dd.MM.yyyy and reads it in that form, whatever the current
                // culture.
                this._BeginnWJ = DateTime.ParseExact(Regex.Replace(sParams[2], "(\\d{4})(\\d{2})(\\d{2})", "$3.$2.$1"), "dd.MM.yyyy", CultureInfo.InvariantCulture); 
                this._Jahr = this._BeginnWJ.Year;
            }
            else
            {
                this._Jahr = long.Parse(sParams[2]);
            }
            this._ImportPfad = sParams[3];
            if (sParams.Length > 4)
            {
                this._Parameter = sParams[4];
            }
            else
            {
                this._Parameter = "";
            }
            // Each call below opens its own configuration database session; the version is looked
            // up before the paths.
            try
            {
                KonfigDB configDB = new KonfigDB(this.Komp_ID);
                this._Version = configDB.GetCDBHighestVersion();
                this._Progpfad = configDB.GetCDBProgPath();
                this._KonfigPfad = configDB.GetCDBConfigPath();
                this._DatenPfad = configDB.GetCDBDataPath();
                this._LogPfad = configDB.GetCDBLogPath();
            }
            catch (Exception exc)
            {
                // Trace.Assert(false) reports the exception with whatever values were already
                // read, and the run then continues with fallbacks.
                System.Diagnostics.Trace.Assert(false, exc.Message, this.Komp_ID + 
                                                                    "\n" + this._Version +
                                                                    "\n" + this._Progpfad +
                                                                    "\n" + this._KonfigPfad +
                                                                    "\n" + this._DatenPfad +
                                                                    "\n" + this._LogPfad);
                this._Version = "1.1";
                // Every path falls back to the application base directory and the version to a
                // fixed string, so INI files are then looked up beside the executable.
                this._Progpfad = System.AppDomain.CurrentDomain.BaseDirectory;
                this._KonfigPfad = System.AppDomain.CurrentDomain.BaseDirectory;
                this._DatenPfad = System.AppDomain.CurrentDomain.BaseDirectory;
                this._LogPfad = System.AppDomain.CurrentDomain.BaseDirectory;
            }
        }

        /// <summary>
        /// Reports the component name with its own fixed suffix, independent of the Version read
        /// from the database.
        /// </summary>
        public override string ToString()
        {
            return this.Komp_Name() + " V.1.5";
        }
        public string GetPrivateProfileString(string sSection, string sKey)
        {
            // The file name is concatenated directly onto KonfigPfad, so that path must end with a
            // separator; a missing key returns an empty string.
            return this.GetProfileString(sSection,sKey,"",this._KonfigPfad + this.Komp_ID + ".INI");
        }

        public string GetProfileString(string sSection, string sKey, string sDefault, string sFile)
        {
            // The API copies at most the buffer size, so longer values come back truncated; an
            // absent key or file yields sDefault.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(sSection, sKey, sDefault, temp, 256,  sFile);
            return temp.ToString();
        }
        public DialogResult MessageBox(string sText)
        {
            // Shows an OK dialog with the information icon and the component caption.
            return this.MessageBox(sText, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public DialogResult MessageBox(IWin32Window owner, string text)
        {
            // Every overload builds its caption from Komp_Name and the same fixed suffix.
            string sCaption = this.Komp_Name() + " V.1.2";
            return  System.Windows.Forms.MessageBox.Show(owner, text, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public DialogResult MessageBox(string sText, MessageBoxButtons inButtons, MessageBoxIcon inIcon)
        {
            string sCaption = this.Komp_Name() + " V.1.2";
            return System.Windows.Forms.MessageBox.Show(sText, sCaption, inButtons, inIcon);
        }
        public DialogResult MessageBox(IWin32Window owner, string sText, MessageBoxButtons inButtons, MessageBoxIcon inIcon)
        {
            string sCaption = this.Komp_Name() + " V.1.2";
            return System.Windows.Forms.MessageBox.Show(owner, sText, sCaption, inButtons, inIcon);
        }
        /// <summary>
        /// Writes to the same component INI file that the two-argument GetPrivateProfileString
        /// reads.
        /// </summary>
        public bool WritePrivateProfileString(string sSection, string sKey, string sValue)
        {
            return this.WriteProfileString(sSection, sKey, sValue, this._KonfigPfad + this.Komp_ID + ".INI");
        }
        public bool WriteProfileString(string sSection, string sKey, string sValue, string sFile)
        {
            // Returns the Win32 success flag; the API creates the file and section when missing
            // and removes the key when sValue is null.
            return (WritePrivateProfileString(sSection, sKey, sValue, sFile));
        }
    }
}

/*
 * Reads accounting tables for the Berater, Mandant and Jahr of the inherited project settings into
 * typed datasets, either by SQL over a shared OLE DB connection or by XML commands sent through a
 * service-provider connection. Each SQL reader clears its target table, builds a SELECT from that
 * table's own columns via getQuery, fills the table and returns the row count, reporting failures
 * through MessageBox and the trace. The service-provider readers need openBRIDALIOConnection first and
 * closeBRIDALIOConnection afterwards, and receipt references are read per journal row, so Primanota
 * must be filled before Vorschlagsbuchen. All trace output goes to one log file, which initTrace
 * recreates and appendTrace extends, both only while isTracing is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using TORDEREL.Customizing;
using TORDEREL.Customizing.Data.BiOle;
using Torderel.Bridalio.SystemComponents.ServiceProvider.Interface;

namespace Logik
{
    /// <summary>
    /// Each instance keeps one database connection and one service-provider connection, reused
    /// across reads until they are replaced or closed.
    /// </summary>
    class MyCRWProject : TORDEREL.Customizing.CrwProject
    {		
        /// <summary>
        /// Shared by all SQL readers and replaced only when the connection string built from
        /// Berater, Mandant, Jahr and ImportPfad differs from the current one, so changing any of
        /// these values makes the next read get a new connection.
        /// </summary>
        protected BioleDbConnection m_Connection = null;

		/// <summary>
		/// Set at construction and returned unchanged by Komp_Name.
		/// </summary>
		private string _strKompName;

        /// <summary>
        /// Holds only a file name; initTrace and appendTrace combine it with LogPfad, or with the
        /// program directory when LogPfad is empty.
        /// </summary>
        private string _strTraceFilename = "BelegGuidInfo.log";

        /// <summary>
        /// Off by default; while false, initTrace and appendTrace return at once, and both set it
        /// to false on any failure, which switches tracing off for the rest of the instance's life.
        /// </summary>
        private bool _isTracing = false;

        /// <summary>
        /// Null until openBRIDALIOConnection creates it and again after closeBRIDALIOConnection; every
        /// service-provider read sends its command over it.
        /// </summary>
        private IServiceConnection bridalioConnection;

        /// <summary>
        /// inKompID and sParameter go to the CrwProject base constructor; only the name is kept
        /// here.
        /// </summary>
        public MyCRWProject(string inKompID, string strKompName, string sParameter)
            : base(inKompID, sParameter)
        {
			_strKompName = strKompName;
        }

        protected override string Komp_Name()
        {
            return _strKompName;
        }

        internal bool isTracing
        {
            get
            {
                return _isTracing;
            }
            set
            {
                _isTracing = value;
            }
        }

        /// <summary>
        /// Changing it after initTrace makes appendTrace write to a different file than the one
        /// initTrace created.
        /// </summary>
        internal string strTraceFilename
        {
            get
            {
                return _strTraceFilename;
            }
            set
            {
                _strTraceFilename = value;
            }
        }

        /// <summary>
        /// Starts a new log, because FileMode.Create truncates an existing file of that name while
        /// appendTrace opens the same path in Append mode. Call it before appendTrace so the log
        /// begins with the start line, the machine and user names and the file listing.
        /// </summary>
        internal void initTrace()
        {
            FileStream filestreamTrace = null;
            string strTrace = "";

            try
            {
                if (!_isTracing) return;

                strTrace = System.DateTime.Now.ToString() + ": " + WhoCalledMe() + "(): " + "Applikation gestartet.";

                // In .NET Framework, Debug.Listeners is the same collection that Trace.WriteLine
                // writes to, so clearing it keeps earlier listeners, including the default
                // debugger output, from receiving these lines.
                System.Diagnostics.Debug.Listeners.Clear();

                // A null LogPfad takes the else branch, where Directory.Exists(null) returns
                // false, so tracing is turned off.
                if (LogPfad == "")
                {
                    if (System.IO.Directory.Exists(Logik.Tools.getCurrentDir()))
                    {
                        filestreamTrace = new System.IO.FileStream(System.IO.Path.Combine(Logik.Tools.getCurrentDir(), _strTraceFilename), System.IO.FileMode.Create);
                    }
                    else
                    {
                        isTracing = false;
                    }
                }
                else
                {
                    if (System.IO.Directory.Exists(LogPfad))
                    {
                        filestreamTrace = new System.IO.FileStream(System.IO.Path.Combine(LogPfad, _strTraceFilename), System.IO.FileMode.Create);
                    }
                    else
                    {
                        isTracing = false;
                    }
                }

                // The property is checked again here because a missing directory turned tracing
                // off and left filestreamTrace null.
                if (!isTracing) return;

                // If tracing is still on at this point, one of the branches above opened
                // filestreamTrace.
                TextWriterTraceListener writer = new TextWriterTraceListener(filestreamTrace);
                System.Diagnostics.Debug.Listeners.Add(writer);

                // Trace.WriteLine with a category writes the category, a colon and then the
                // message, for example Info: Machine name: followed by the name.
                System.Diagnostics.Trace.WriteLine(strTrace, "Info");
                strTrace = "Machine name: " + Logik.Tools.getMachineName();
                System.Diagnostics.Trace.WriteLine(strTrace, "Info");
                strTrace = "Current user: " + Logik.Tools.getCurrentUser();
                System.Diagnostics.Trace.WriteLine(strTrace, "Info");

                // Lists every file of the program directory, even when the log itself goes to
                // LogPfad; the value written after Changed is each file's last write time.
                string[] files = System.IO.Directory.GetFiles(Logik.Tools.getCurrentDir());
                for (int i = 0; i < files.Length; i++)
                {
                    if (System.IO.File.Exists(files[i]))
                    {
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(files[i]);
                        if (fileinfo != null)
                        {
                            strTrace = fileinfo.Name + ", Created: " + fileinfo.CreationTime.ToString() + ", Changed: " + fileinfo.LastWriteTime.ToString();
                            System.Diagnostics.Trace.WriteLine(strTrace, "Info");
                        }
                    }
                }

                // Closing the writer also closes the FileStream, which frees the file so
                // appendTrace can reopen it; the listener is then taken out of the collection.
                writer.Flush();
                writer.Close();
                System.Diagnostics.Debug.Listeners.Remove(writer);
            }
            catch (Exception)
            {
                // Any failure, such as a locked log file, disables tracing instead of reaching the
                // caller.
                isTracing = false;
            }
        }

        /// <summary>
        /// Reopens the log file for every message, so each line reaches the disk at once and no
        /// file stays open between calls; the path rules and the switch-off on failure are the same
        /// as in initTrace.
        /// </summary>
        internal void appendTrace(string strMessage, string strCategory)
        {
            FileStream filestreamTrace = null;
            string strTrace = "";

            try
            {
                if (!_isTracing) return;

                // The caller name comes from WhoCalledMe, so a line reads like the timestamp, then
                // Logik.MyCRWProject.readVorlaufBuchung(): Start.
                strTrace = System.DateTime.Now.ToString() + ": " + WhoCalledMe() + "(): " + strMessage;

                if (LogPfad == "")
                {
                    if (System.IO.Directory.Exists(Logik.Tools.getCurrentDir()))
                    {
                        filestreamTrace = new System.IO.FileStream(System.IO.Path.Combine(Logik.Tools.getCurrentDir(), _strTraceFilename), System.IO.FileMode.Append);
                    }
                    else
                    {
                        isTracing = false;
                    }
                }
                else
                {
                    if (System.IO.Directory.Exists(LogPfad))
                    {
                        filestreamTrace = new System.IO.FileStream(System.IO.Path.Combine(LogPfad, _strTraceFilename), System.IO.FileMode.Append);
                    }
                    else
                    {
                        isTracing = false;
                    }
                }

                if (!isTracing) return;

                TextWriterTraceListener writer = new TextWriterTraceListener(filestreamTrace);
                System.Diagnostics.Debug.Listeners.Add(writer);

                System.Diagnostics.Trace.WriteLine(strTrace, strCategory);

                writer.Flush();
                writer.Close();
                System.Diagnostics.Debug.Listeners.Remove(writer);
            }
            catch (Exception)
            {
                isTracing = false;
            }
        }

        /// <summary>
        /// Frame 0 is WhoCalledMe and frame 1 is initTrace or appendTrace, so frame 2 is the method
        /// that asked for the trace line; an empty string is returned when the stack is shorter or
        /// the lookup fails.
        /// </summary>
        private string WhoCalledMe()
        {
            string ret = "";
            try
            {
                MethodBase methodBase = new StackTrace().GetFrame(2).GetMethod();
                ret = methodBase.ReflectedType.FullName + "." + methodBase.Name;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        /// <summary>
        /// Reads only rows whose Art is D_Beleglink into ds.BuchungZusatzinfo and returns their
        /// count, or 0 when the read fails.
        /// </summary>
        internal int readBuchungZusatzinfo(DataSetKaReWe ds)
        {
            int iRet = 0;

            try
            {
                appendTrace("Start", "Info");

                if (ds == null)
                {
                    ds = new DataSetKaReWe();
                }
                // Fill adds to rows already present, so clearing first leaves only the result of
                // this read.
                ds.BuchungZusatzinfo.Rows.Clear();

                // Built on every call so that the connection check below sees the current Berater,
                // Mandant, Jahr and ImportPfad.
                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Buchhaltung);

                if (m_Connection == null || !(m_Connection.ConnectionString.Equals(connStrB.ToString())))
                {
                    m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                // Replace drops StapelId, BelegId and Typ from the column list only if they follow
                // another column in exactly this order, e.g. SELECT Id,Art,StapelId,BelegId,Typ
                // FROM BuchungZusatzinfo becomes SELECT Id,Art FROM BuchungZusatzinfo; those
                // dataset columns are then not filled by this query.
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.BuchungZusatzinfo).Replace(",StapelId,BelegId,Typ","") + @" WHERE Art = 'D_Beleglink'", m_Connection);
                dataAdapter.Fill(ds.BuchungZusatzinfo);
                iRet = ds.BuchungZusatzinfo.Rows.Count;

                appendTrace("End", "Info");
            }
            catch (Exception ex)
            {
                // The error is shown and traced, and the method still returns, with the count left
                // at 0.
                MessageBox(ex.Message);
                appendTrace(ex.Message, "Error");
            }

            return iRet;
        }

        /// <summary>
        /// Reads the whole VerwaltI table, with all of its dataset columns and no filter, through
        /// the shared connection; returns the row count, or 0 on error.
        /// </summary>
        internal int readVerwaltI(DataSetKaReWe ds)
        {
            int iRet = 0;

            try
            {
                appendTrace("Start", "Info");

                if (ds == null)
                {
                    ds = new DataSetKaReWe();
                }
                ds.VerwaltI.Rows.Clear();

                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Buchhaltung);

                if (m_Connection == null || !(m_Connection.ConnectionString.Equals(connStrB.ToString())))
                {
                    m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.VerwaltI), m_Connection);
                dataAdapter.Fill(ds.VerwaltI);
                iRet = ds.VerwaltI.Rows.Count;

                appendTrace("End", "Info");
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message);
                appendTrace(ex.Message, "Error");
            }

            return iRet;
        }

        /// <summary>
        /// Follows the same pattern as readVerwaltI, with a WHERE clause that keeps only Vorlauftyp
        /// 1 rows whose Buchart is 1, 2 or 1001.
        /// </summary>
        internal int readVorlaufBuchung(DataSetKaReWe ds)
        {
            int iRet = 0;

            try
            {
                appendTrace("Start", "Info");

                if (ds == null)
                {
                    ds = new DataSetKaReWe();
                }
                ds.VorlaufBuchung.Rows.Clear();

                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Buchhaltung);

                if (m_Connection == null || !(m_Connection.ConnectionString.Equals(connStrB.ToString())))
                {
                    m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.VorlaufBuchung) + @" WHERE Vorlauftyp=1 AND(Buchart=1 OR Buchart=2 OR Buchart=1001)", m_Connection);
                dataAdapter.Fill(ds.VorlaufBuchung);
                iRet = ds.VorlaufBuchung.Rows.Count;

                appendTrace("End", "Info");
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message);
                appendTrace(ex.Message, "Error");
            }

            return iRet;
        }

        /// <summary>
        /// Keeps only Satzart 1 rows; Replace removes StapelId, BelegId and BediStatus from the
        /// column list under the same exact-order rule as in readBuchungZusatzinfo.
        /// </summary>
        internal int readEinzelbuchung(DataSetKaReWe ds)
        {
            int iRet = 0;

            try
            {
                appendTrace("Start", "Info");

                if (ds == null)
                {
                    ds = new DataSetKaReWe();
                }
                ds.Einzelbuchung.Rows.Clear();

                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Buchhaltung);

                if (m_Connection == null || !(m_Connection.ConnectionString.Equals(connStrB.ToString())))
                {
                    m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.Einzelbuchung).Replace(",StapelId,BelegId,BediStatus", "") + @" WHERE Satzart=1", m_Connection);
                dataAdapter.Fill(ds.Einzelbuchung);
                iRet = ds.Einzelbuchung.Rows.Count;

                appendTrace("End", "Info");
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message);
                appendTrace(ex.Message, "Error");
            }

            return iRet;
        }

        /// <summary>
        /// Reads the full MadMpd table with no filter, in the same way as readVerwaltI.
        /// </summary>
        internal int readMadMpd(DataSetKaReWe ds)
        {
            int iRet = 0;

            try
            {
                appendTrace("Start", "Info");

                if (ds == null)
                {
                    ds = new DataSetKaReWe();
                }
                ds.MadMpd.Rows.Clear();

                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Buchhaltung);

                if (m_Connection == null || !(m_Connection.ConnectionString.Equals(connStrB.ToString())))
                {
                    m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.MadMpd), m_Connection);
                dataAdapter.Fill(ds.MadMpd);
                iRet = ds.MadMpd.Rows.Count;

                appendTrace("End", "Info");
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message);
                appendTrace(ex.Message, "Error");
            }

            return iRet;
        }

        /// <summary>
        /// Builds the statement from the DataTable's own schema, so the dataset definition decides
        /// which database columns are read; returns an empty string for a null table, a null table
        /// name or a table without columns.
        /// </summary>
        private string getQuery(System.Data.DataTable dt)
        {
            string strRet = "";

            try
            {
                if (dt != null && dt.TableName != null && dt.Columns != null && dt.Columns.Count > 0)
                {
                    strRet = "SELECT ";
                    foreach(DataColumn dc in dt.Columns)
                    {
                        // SELECT plus its space is 7 characters, so a comma goes in only after the
                        // first name: columns A and B of table T give SELECT A,B FROM T.
                        if (strRet.Length > 7)
                        {
                            strRet += ",";
                        }
                        strRet += dc.ColumnName;
                    }
                    strRet += " FROM " + dt.TableName;
                }
            }
            catch (Exception ex)
            {
                MessageBox(ex.Message);
            }

            return strRet;
        }

        /// <summary>
        /// Opens the service-provider connection only when none exists, so later calls keep the
        /// first connection even if their arguments differ. SecurityElement.Escape turns characters
        /// such as &amp; and &lt; into XML entities inside the context string. A connection that
        /// fails to open is dropped and the failure goes to the caller.
        /// </summary>
        internal void openBRIDALIOConnection(string datapath, string strBerater, string strMandant, string beginnWJ)
        {
            string connectionString = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Context><DataPath>" + SecurityElement.Escape(datapath) + @"</DataPath><Consultant>" + SecurityElement.Escape(strBerater) + @"</Consultant><Client>" + SecurityElement.Escape(strMandant) + @"</Client><WjBegin>" + SecurityElement.Escape(beginnWJ) + @"</WjBegin></Context></ServiceProvider>";

            try
            {
                if (bridalioConnection == null)
                {
                    bridalioConnection = ServiceProviderFactory.GetObject(typeof(IServiceConnection)) as IServiceConnection;
                    bridalioConnection.Open(connectionString);
                }
            }
            catch
            {
                bridalioConnection = null;
                throw;
            }
        }

        /// <summary>
        /// Closes and disposes the connection and clears the field so that a later
        /// openBRIDALIOConnection builds a new one; does nothing when no connection exists.
        /// </summary>
        internal void closeBRIDALIOConnection()
        {
            try
            {
                if (bridalioConnection != null)
                {
                    bridalioConnection.Close();
                    bridalioConnection.Dispose();
                    bridalioConnection = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs one XML command over bridalioConnection and appends the result rows to dt, so
        /// openBRIDALIOConnection must have run first. A null dt returns at once; a failure is written
        /// to the trace as a stack trace and passed on to the caller, and the adapter is closed either way.
        /// </summary>
        private void execServiceProviderCommand(DataTable dt, string strCommand)
        {
            IServiceDataAdapter sda = null;
            try
            {
                if (dt == null) return;

                sda = ServiceProviderFactory.GetObject(typeof(IServiceDataAdapter)) as IServiceDataAdapter;
                sda.Open(strCommand, bridalioConnection);
                sda.Fill(dt);
            }
            catch (Exception exc)
            {
                appendTrace(exc.StackTrace, "Error");
                throw;
            }
            finally
            {
                if (sda != null) sda.Close();
            }
        }

        /// <summary>
        /// dt is cleared before the call, so it must not be null. Berater, Mandant and the
        /// business-year start, formatted as day.month.four-digit year, become the command
        /// parameters.
        /// </summary>
        internal void readServiceProviderVerwaltI(System.Data.DataTable dt)
        {
            dt.Clear();

            string strCommand = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Command><Service Name=""Context"" Methode=""GetBmj""><ColumnList Name=""Verwalti""><Column>ZmsdNr</Column><Column>Name</Column><Column>BeraterNr</Column><Column>MandantenNr</Column><Column>Jahr</Column><Column>WjBeginn</Column><Column>WjEnde</Column><Column>Basiswaehrung</Column><Column>LaengeSachKtoNr</Column></ColumnList><ParameterList><Parameter Name=""Berater""><SetProperty Name=""Nr"" Value=""" + this.Berater.ToString() + @"""/></Parameter><Parameter Name=""Mandanten""><SetProperty Name=""Nr"" Value=""" + this.Mandant.ToString() + @"""/></Parameter><Parameter Name=""WjBeginn""><SetProperty Name=""Datum"" Value=""" + this.BeginnWJ.ToString("dd.MM.yyyy") + @"""/></Parameter></ParameterList></Service></Command></ServiceProvider>";
            execServiceProviderCommand(dt, strCommand);
        }

        /// <summary>
        /// Sends a fixed command with no instance values; the StapelinhaltsArt property and both
        /// StapelKategorie properties are part of that text.
        /// </summary>
        internal void readServiceProviderBuchungsstapelInfo(System.Data.DataTable dt)
        {
            dt.Clear();

            string strCommand = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Command><Service Name=""BuchungsstapelInfo"" Methode=""GetAuswahlList""><ColumnList Name=""BuchungsstapelViewList""><Column>StapelId</Column><Column>Stapelbezeichnung</Column><Column>PeriodeVon</Column><Column>PeriodeBis</Column><Column>Diktatkuerzel</Column><Column>WjMonatEnde</Column><Column>LfdNr</Column><Column>Stapelkategorie</Column><Column>Unterkategorie</Column><Column>Stapelinhaltsart</Column><Column>BereichsNr</Column><Column>StapelNr</Column></ColumnList><ParameterList><Parameter Name=""BuchungsstapelReadParams""><SetProperty Name=""StapelinhaltsArt"" Value=""ErfassteBelege""/><SetProperty Name=""StapelKategorie"" Value=""VerarbeiteteBelege""/><SetProperty Name=""StapelKategorie"" Value=""VorlaeufigeBelege""/></Parameter></ParameterList></Service></Command></ServiceProvider>";
            execServiceProviderCommand(dt, strCommand);
        }

        /// <summary>
        /// strStapelIds is sent, XML-escaped, as the StapelId list property of the request.
        /// </summary>
        internal void readServiceProviderPrimanota(System.Data.DataTable dt, string strStapelIds)
        {
            dt.Clear();

            string strCommand = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Command><Service Name=""Primanota"" Methode=""GetList""><ColumnList Name=""PrimanotaList""><Column>StapelId</Column><Column>BelegId</Column><Column>Nr</Column><Column>Waehrung</Column><Column>Umsatz</Column><Column>UmsatzSH</Column><Column>Bu</Column><Column>GegenkontoNr</Column><Column>Belegfeld1</Column><Column>Belegfeld2</Column><Column>Datum</Column><Column>KontoNr</Column><Column>Kost1</Column><Column>Kost2</Column><Column>Menge1Wert</Column><Column>Skonto</Column><Column>Text</Column><Column>EuInformationen</Column><Column>WkzBasis</Column><Column>BasisUmsatz</Column><Column>KursKonto</Column><Column>ZI</Column><Column>HerkunftsKz</Column></ColumnList><ParameterList><Parameter Name=""PrimanotaParams""><ListProperty Name=""StapelId"" Value=""" + SecurityElement.Escape(strStapelIds) + @"""/></Parameter></ParameterList></Service></Command></ServiceProvider>";
            execServiceProviderCommand(dt, strCommand);
        }

        /// <summary>
        /// Does not clear dt, so repeated calls add their results to one table; the public overload
        /// relies on this.
        /// </summary>
        private void readServiceProviderVorschlagsbuchen(System.Data.DataTable dt, int intStapelId, int intBelegId)
        {
            string strCommand = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Command><Service Name=""Vorschlagsbuchen"" Methode=""GetBelegVerweis""><ColumnList Name=""BelegVerweisList""><Column>StapelId</Column><Column>BelegId</Column><Column>Quellsystem</Column><Column>BelegLink</Column><Column>Verweisart</Column></ColumnList><ParameterList><Parameter Name=""BelegVerweisParams""><SetProperty Name=""StapelId"" Value=""" + intStapelId.ToString() + @"""/><SetProperty Name=""BelegId"" Value=""" + intBelegId.ToString() + @"""/></Parameter></ParameterList></Service></Command></ServiceProvider>";
            execServiceProviderCommand(dt, strCommand);
        }

        /// <summary>
        /// Needs ds.Primanota to be filled first, for example by readServiceProviderPrimanota. It
        /// sends one request per Primanota row with that row's StapelId and BelegId, then keeps
        /// only references whose Verweisart is exactly the string "1". A null ds returns at once,
        /// and other failures are passed on to the caller.
        /// </summary>
        internal void readServiceProviderVorschlagsbuchen(DataSetServiceProvider ds)
        {
            if (ds == null) return;

            ds.Vorschlagsbuchen.Clear();

            try
            {
                foreach (DataSetServiceProvider.PrimanotaRow r in ds.Primanota)
                {
                    readServiceProviderVorschlagsbuchen(ds.Vorschlagsbuchen, r.StapelId, r.BelegId);
                }

                // Rows to drop are collected first because removing rows from the table while a
                // foreach enumerates it would throw.
                List<DataSetServiceProvider.VorschlagsbuchenRow> l_del = new List<DataSetServiceProvider.VorschlagsbuchenRow>();
                foreach (DataSetServiceProvider.VorschlagsbuchenRow r in ds.Vorschlagsbuchen)
                {
                    if (!r.Verweisart.Equals("1"))
                        l_del.Add(r);
                }
                foreach (DataSetServiceProvider.VorschlagsbuchenRow r in l_del)
                {
                    ds.Vorschlagsbuchen.RemoveVorschlagsbuchenRow(r);
                }
                l_del.Clear();
                l_del = null;

            }
            catch
            {
                throw;
            }
        }

    }
}

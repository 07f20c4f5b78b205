/*
 * Turns a client's booking entries into formatted output rows, reading them either from the local
 * accounting database through OLE DB or through the service provider connection. The local path
 * works in stages. The read* methods fill the tables of ds, and the static update*Temp methods
 * copy them into shared temp tables tagged with a parameter and a data path. getWJ then picks the
 * fiscal year for a date, and updateBuchungen selects the entries linked to a GUID and hands them
 * to prepareOutput. The service path first needs getCurrentDataPathPro or getDataPathPro to set
 * the static consultant, client and fiscal-year fields. readServiceProviderData then fetches year
 * by year into dsLogikSP until createServiceProviderOutput yields rows. Several static fields hold
 * state that every instance shares.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Data;
using System.Collections.Generic;
using Torderel.Bridalio.SystemComponents.ServiceProvider.Interface;

using TORDEREL.Customizing.ClientSelection;
using TORDEREL.Customizing.Data.BiOle;



namespace Logik
{
    /// <summary>
    /// Holds two working data sets: ds for local database tables and the BuchungOutput result, and
    /// dsLogikSP for data returned by the service provider. Both are created empty in the
    /// constructor and cleared and refilled by the read methods.
    /// </summary>
    public class KaReWe : TORDEREL.Customizing.CrwProject
    {
        /// <summary>
        /// Kept open across readBuchungZusatzInfo, readMadMpd, readEinzelbuchung and readVerwaltI,
        /// and replaced whenever the connection string they build differs; endAccess closes it and
        /// sets it to null.
        /// </summary>
        protected BioleDbConnection m_Connection;
        private string _strKompName;

        private DataSetKaReWe ds;
        private DataSetServiceProvider dsLogikSP;


        /// <summary>
        /// Static, so every instance shares these flags; the instance properties CheckLastYear and
        /// CheckNextYear read and write these static values.
        /// </summary>
        private static bool checkLastYear = false; 
        private static bool checkNextYear = false; 
        
        /// <summary>
        /// Set to true by getCurrentDataPathPro and getDataPathPro once the client list has at
        /// least one row; while true, berater, mandant and jahr return the static *SP values
        /// instead of the base class values.
        /// </summary>
        private static bool _isProBestand = false;


        /// <summary>
        /// Per-instance switch for getWJ: when true, getWJ hands out the next unvisited year from
        /// the static availableWJ instead of matching a date.
        /// </summary>
        private bool checkAllWJ; 
        private int foundInWJ;
        /// <summary>
        /// Maps a fiscal year to whether getWJ has already handed it out; static, so all instances
        /// walk the same set of years.
        /// </summary>
        private static Dictionary<int, bool> availableWJ = new Dictionary<int, bool>();
        /// <summary>
        /// Set to true in getWJ once every year in availableWJ has been visited; clearWJDictionary
        /// does not reset it.
        /// </summary>
        private static bool isCompleted = false;


        /// <summary>
        /// Service connection opened by openBRIDALIOConnection and used by every
        /// execServiceProviderCommand call; it stays null until opened and is set back to null by
        /// closeBRIDALIOConnection.
        /// </summary>
        IServiceConnection bridalioConnection;




        /// <summary>
        /// Last client list filled by getClientListDataSet(int, int); it is static and is replaced
        /// on each such call.
        /// </summary>
        private static ClientListDataSet clientListDS;

        /// <summary>
        /// Stay -1 until one of the data-path methods finds a client-list row. _WJBeginnSP holds
        /// the fiscal-year begin as digits in year-month-day order, which is how _JahrSP and
        /// readServiceProviderVerwaltI cut it apart.
        /// </summary>
        public static long _beraterSP = -1;
        public static long _mandantSP = -1;
        private static int _WJBeginnSP = -1;

        /// <summary>
        /// Cache of service-provider results keyed by data path, consultant, client and fiscal-year
        /// string, so a year already read for them is served from here by readServiceProviderData.
        /// </summary>
        public static Dictionary<string, DataSetServiceProvider> readYears = new Dictionary<string, DataSetServiceProvider>();

        /// <summary>
        /// Exposes the static isCompleted flag through an instance property; setting it on one
        /// instance affects all instances.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return isCompleted;
            }
            set
            {
                isCompleted = value;
            }
        }

        
        public bool CheckAllWJ
        {
            get
            {
                return this.checkAllWJ;
            }
            set
            {
                this.checkAllWJ = value;
            }
        }

        public bool CheckLastYear
        {
            get
            {
                return checkLastYear;
            }
            set
            {
                checkLastYear = value;
            }
        }

        public bool CheckNextYear
        {
            get
            {
                return checkNextYear;
            }
            set
            {
                checkNextYear = value;
            }
        }

        private List<string> datenPfadePro = new List<string>();


        /// <summary>
        /// Only stores the component name and creates the two empty data sets; no connection is
        /// opened until a read method or openBRIDALIOConnection runs.
        /// </summary>
        public KaReWe(string inKompID, string strKompName, string sParameter)
            : base(inKompID, sParameter)
        {

            
            this._strKompName = strKompName;

           

            this.ds = new DataSetKaReWe();
            this.dsLogikSP = new DataSetServiceProvider();

            

        }       


        protected override string Komp_Name()
        {
            return this._strKompName;
        }

        public DataSetKaReWe dataSetKaReWe
        {
            get
            {
                return this.ds;
            }
        }

        public DataSetServiceProvider dataSetKaReWeSP
        {
            get
            {
                return this.dsLogikSP;
            }
        }


        /// <summary>
        /// Fills a new client list for the given consultant and client and stores it in the static
        /// clientListDS, so the parameterless overload returns this list afterwards.
        /// </summary>
        static public ClientListDataSet getClientListDataSet(int bnr, int mnr)
        {
            clientListDS = new ClientListDataSet();
            clientListDS.Fill(bnr, mnr);
            return clientListDS;
        }

        /// <summary>
        /// Returns whatever the last fill stored; this is null before getClientListDataSet(int,
        /// int) has run once.
        /// </summary>
        static public ClientListDataSet getClientListDataSet()
        {
            
                return clientListDS;                
        }

        
        /// <summary>
        /// Takes the first four digits of _WJBeginnSP when it has more than four, for example
        /// 20230701 gives 2023. The default -1 has only two characters, so it is returned
        /// unchanged.
        /// </summary>
        private static int _JahrSP
        {
            get
            {
                int hilfeJahr = _WJBeginnSP;
                try
                {
                    if (_WJBeginnSP.ToString().Length > 4)
                    {
                        hilfeJahr = int.Parse(_WJBeginnSP.ToString().Substring(0, 4));
                    }
                }
                catch
                {

                }

                return hilfeJahr;
            }
        }


        
        /// <summary>
        /// Resets the static service state first, then walks the client-list rows. Each row
        /// overwrites the path, the fiscal-year begin and the numbers, so the result comes from the
        /// first row flagged as current, or from the last row if none is flagged. Any exception,
        /// including a non-numeric bnr or mnr, is swallowed, and the method returns "" or whatever
        /// path was set before the failure.
        /// </summary>
        static public String getCurrentDataPathPro(String bnr, String mnr)
        {
            String dataPath = "";
            _isProBestand = false;
            _WJBeginnSP = -1;
            _mandantSP = -1;
            _beraterSP = -1;
            try
            {
                ClientListDataSet _clientListDS = getClientListDataSet(int.Parse(bnr), int.Parse(mnr));


                for (int i = 0; i < _clientListDS.ConsultantClientYearDataTable.Count; i++)
                {
                    dataPath = _clientListDS.ConsultantClientYearDataTable[i][_clientListDS.ConsultantClientYearDataTable.DataPathColumn].ToString();
                    _isProBestand = true;
                    _WJBeginnSP = (int)_clientListDS.ConsultantClientYearDataTable[i][_clientListDS.ConsultantClientYearDataTable.FiscalYearColumn];
                    _beraterSP = long.Parse(bnr);
                    _mandantSP = long.Parse(mnr);
                    // Stops at the current data path so that its fiscal-year begin is the one left
                    // in _WJBeginnSP.
                    if (_clientListDS.ConsultantClientYearDataTable[i][_clientListDS.ConsultantClientYearDataTable.IsCurrentDatenpfadColumn].ToString().Equals("1"))
                    {
                        break;
                    }
                }
            }
            catch (Exception err)
            {
            }
            return dataPath;
        }

        /// <summary>
        /// Returns every row's data path in table order, duplicates included. The static
        /// fiscal-year begin and the numbers end up set from the last row, so a following
        /// readServiceProviderVerwaltI uses that row's year.
        /// </summary>
        static public List<String> getDataPathPro(String bnr, String mnr)
        {

            List<string> result = new List<string>();


            _isProBestand = false;
            _WJBeginnSP = -1;
            _mandantSP = -1;
            _beraterSP = -1;
            // Sits outside the try, so a parse failure on bnr or mnr escapes as the original
            // exception rather than the wrapped one below.
            ClientListDataSet _clientListDS = getClientListDataSet(int.Parse(bnr), int.Parse(mnr));
            try
            {
               
                

                for (int i = 0; i < _clientListDS.ConsultantClientYearDataTable.Count; i++)
                {
                   
                    result.Add(_clientListDS.ConsultantClientYearDataTable[i][_clientListDS.ConsultantClientYearDataTable.DataPathColumn].ToString());
                    _isProBestand = true;
                    _WJBeginnSP = (int)_clientListDS.ConsultantClientYearDataTable[i][_clientListDS.ConsultantClientYearDataTable.FiscalYearColumn];
                    _beraterSP = long.Parse(bnr);
                    _mandantSP = long.Parse(mnr);
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
            return result;
        }
        

        /// <summary>
        /// Returns the numbers set by the data-path methods while _isProBestand is true, otherwise
        /// the base class value; mandant and jahr below follow the same rule, with jahr using the
        /// four-digit year from _JahrSP.
        /// </summary>
        public long berater
        {
            get
            {

                if (_isProBestand)
                {
                    return _beraterSP;
                }
                else
                {
                    return (base.Berater);
                }
            }
        }

        public long mandant
        {
            get
            {
                if (_isProBestand)
                {
                    return _mandantSP;
                }
                else
                {
                    return (base.Mandant);
                }
            }
        }

        public long jahr
        {
            get
            {
                if (_isProBestand)
                {
                    return _JahrSP;
                }
                else
                {
                    return (base.Jahr);
                }
            }
        }

        public int FoundInWJ
        {
            get
            {
                return this.foundInWJ;
            }
            set
            {
                this.foundInWJ = value;
            }
        }

        /// <summary>
        /// Rebuilds ds.MadMpd and ds.Einzelbuchung from the shared temp tables for one parameter
        /// and data path, then formats them through prepareOutput. It returns false without
        /// touching ds when a data set is null or sGuid or sDatum is empty; otherwise it returns
        /// prepareOutput's result.
        /// </summary>
        public bool updateBuchungen(DataSetKaReWe dsTemp,string sParameter, string sDatenpfad, string sGuid,string sDatum)
        {
            bool result = false;
            string sVorlNr = "";
            long lEingabesatznr = 0;
            string sParam = "";
            string sDatenpfadIn = "";

            try
            {
                if (ds != null && dsTemp != null && sGuid != "" && sDatum != "")
                {
                    // MadMpd is cleared first so that prepareOutput reads the base currency of
                    // this parameter's first row and not a leftover one.
                    ds.MadMpd.Clear();
                    for (int i = 0; i < dsTemp.MadMpdTemp.Count; i++)
                    {
                        if (dsTemp.MadMpdTemp[i].Parameter.Equals(sParameter))
                        {
                            try
                            {
                                ds.MadMpd.AddMadMpdRow(dsTemp.MadMpdTemp[i].NameKurz, dsTemp.MadMpdTemp[i].BeginnWJ, dsTemp.MadMpdTemp[i].EndeWJ, dsTemp.MadMpdTemp[i].BasisWkz);
                            }
                            catch (System.Data.StrongTypingException)
                            {
                                ds.MadMpd.AddMadMpdRow(dsTemp.MadMpdTemp[i].NameKurz, dsTemp.MadMpdTemp[i].BeginnWJ, dsTemp.MadMpdTemp[i].BeginnWJ.AddDays(-1).AddYears(1), dsTemp.MadMpdTemp[i].BasisWkz);

                            }
                        }
                    }
                    // filter Original Bedi-Nummer
                    DataSetKaReWe.EinzelbuchungTempDataTable dtTemp = new DataSetKaReWe.EinzelbuchungTempDataTable();
                    // An additional-info row qualifies when its Info text contains the GUID and
                    // its parameter and data path match. Its VorlNr and Bs_zl then identify the
                    // single entries that belong to it.
                    for (int j = 0; j < dsTemp.BuchungZusatzinfoTemp.Rows.Count; j++)
                    {
                        if (dsTemp.BuchungZusatzinfoTemp[j].Info.Contains(sGuid))
                        {
                            if (dsTemp.BuchungZusatzinfoTemp[j].Parameter.Equals(sParameter))
                            {
                                if (dsTemp.BuchungZusatzinfoTemp[j].Datenpfad.Equals(sDatenpfad))
                                {

                                    sVorlNr = (string)dsTemp.BuchungZusatzinfoTemp[j][dsTemp.BuchungZusatzinfoTemp.VorlNrColumn];
                                    lEingabesatznr = (long)dsTemp.BuchungZusatzinfoTemp[j][dsTemp.BuchungZusatzinfoTemp.Bs_zlColumn];
                                    sParam = dsTemp.BuchungZusatzinfoTemp[j].Parameter;
                                    sDatenpfadIn = dsTemp.BuchungZusatzinfoTemp[j].Datenpfad;
                                    // The DataTable expression needs string literals quoted, so
                                    // single quotes in the values are doubled. The Eingabesatznr
                                    // comparison is numeric and left unquoted, for example
                                    // Parameter='P1' AND Datenpfad='X' AND VorlNr='12' AND
                                    // Eingabesatznr=5.
                                    string strFilter = dsTemp.EinzelbuchungTemp.ParameterColumn.ColumnName + "='" +
                                     sParam.Replace("'", "''") + "' AND " + dsTemp.EinzelbuchungTemp.DatenpfadColumn.ColumnName + "='" +
                                     sDatenpfadIn.Replace("'", "''") + "' AND " + dsTemp.EinzelbuchungTemp.VorlNrColumn.ColumnName + "='" + sVorlNr.Replace("'", "''") +
                                     "' AND " + dsTemp.EinzelbuchungTemp.EingabesatznrColumn.ColumnName + "=" + lEingabesatznr.ToString();
                                    DataRow[] drResult = dsTemp.EinzelbuchungTemp.Select(strFilter);

                                    if (drResult != null && drResult.Length != 0)
                                    {
                                        foreach (DataRow dr in drResult)
                                        {
                                            dtTemp.ImportRow(dr);
                                        }
                                    }
                                }
                            }
                        }
                        
                    }

                    if (dtTemp != null)
                    {
                        // The output table is replaced, not appended to. Rows whose StapelId or
                        // BelegId is DBNull get -1, and BediStatus is always stored as an empty
                        // string.
                        ds.Einzelbuchung.Clear();
                        for (int k = 0; k < dtTemp.Rows.Count; k++)
                        {
                            ds.Einzelbuchung.AddEinzelbuchungRow(dtTemp[k].VorlNr, dtTemp[k].Eingabesatznr,
                                                dtTemp[k].BasisUmsatz, dtTemp[k].SH, dtTemp[k].KtoNr, dtTemp[k].GegKtoNr,
                                                dtTemp[k].BelegDatum, dtTemp[k].Belegfeld1, dtTemp[k].Text, dtTemp[k].Kostfeld1,
                                                dtTemp[k].Kostfeld2, dtTemp[k].BuFeld, dtTemp[k].Belegfeld2, dtTemp[k].Skonto,
                                                dtTemp[k].Kostmenge, dtTemp[k].EingegWaehrung, dtTemp[k].HerkunftKZ, dtTemp[k].EuLand,
                                                dtTemp[k].EingegUmsatz, dtTemp[k].EuStsatz2Nks, dtTemp[k].EuUStid, dtTemp[k].FwEuroKurs6Nks,
                                                dtTemp[k].IsStapelIdNull() ? -1 : dtTemp[k].StapelId, dtTemp[k].IsBelegIdNull() ? -1 : dtTemp[k].BelegId, "");
                            
                        }
                        result = prepareOutput(ds.Einzelbuchung);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return result;
        }


        /// <summary>
        /// Maps each single entry into a BuchungOutput row, adds each distinct row once, and
        /// returns true even when nothing was added. It returns false only if an exception is
        /// thrown, which may leave BuchungOutput partly filled.
        /// </summary>
        private bool prepareOutput(DataSetKaReWe.EinzelbuchungDataTable dt)
        {
            bool result = false;
            try
            {
                IList<string> stapelBuchungIDs = new List<string>();
                if (ds != null && dt != null)
                {
                    // The base currency defaults to EUR and is taken from the first MadMpd row
                    // when one exists; entered currencies equal to it are treated as the base.
                    string strWKZStb = "EUR";

                    if (ds.MadMpd != null && ds.MadMpd.Rows.Count > 0)
                    {
                        strWKZStb = (string)ds.MadMpd.Rows[0][ds.MadMpd.BasisWkzColumn.ColumnName];
                    }

                    // Clears earlier output so that repeated calls do not accumulate rows across
                    // GUIDs.
                    ds.BuchungOutput.Rows.Clear();

                    foreach (DataSetKaReWe.EinzelbuchungRow drMT in dt.Rows)
                    {
                        DataSetKaReWe.BuchungOutputRow tmpRow = ds.BuchungOutput.NewBuchungOutputRow();
                        tmpRow.Stapel = drMT.VorlNr;
                        tmpRow.Nr = drMT.Eingabesatznr;
                        // WKZ is filled only for a non-empty entered currency that differs from
                        // the base, so base-currency entries leave the column null.
                        if (drMT.EingegWaehrung != null && drMT.EingegWaehrung.Length > 0 && !drMT.EingegWaehrung.Equals(strWKZStb))
                        {
                            tmpRow.WKZ = drMT.EingegWaehrung;
                        }
                        tmpRow.Umsatz = drMT.IsEingabesatznrNull() ? "" : drMT.EingegUmsatz.ToString("#,###,##0.00");
                        // A value of "72" or "H" is shown as H; every other value, including "S",
                        // becomes S.
                        tmpRow.SH = (drMT.SH.Equals("72") || drMT.SH.Equals("H")) ? "H" : "S";
                        tmpRow.BU = drMT.BuFeld;
                        tmpRow.Gegenkonto = drMT.GegKtoNr;
                        // A Belegfeld1 of "0" is left null, so it shows as empty rather than as a
                        // zero.
                        if (drMT.Belegfeld1 != null && !drMT.Belegfeld1.Equals("0"))
                        {
                            tmpRow.Belegfeld1 = drMT.Belegfeld1;
                        }
                        tmpRow.Belegfeld2 = drMT.Belegfeld2;
                        tmpRow.Datum = drMT.BelegDatum;
                        tmpRow.Konto = drMT.KtoNr;
                        tmpRow.KOST1 = drMT.Kostfeld1;
                        tmpRow.KOST2 = drMT.Kostfeld2;
                        // A quantity that is DBNull or zero stays empty; any other value is
                        // written with default formatting.
                        tmpRow.KOSTMenge = drMT.IsKostmengeNull() || drMT.Kostmenge == 0 ? "" : drMT.Kostmenge.ToString();
                        if (drMT.Skonto > 0)
                        {
                            tmpRow.Skonto = drMT.Skonto.ToString();
                        }
                        tmpRow.Buchungstext = drMT.Text;
                        tmpRow.EUInformationen = "";
                        if (drMT.EuLand != null && drMT.EuLand.Length > 0)
                        {
                            tmpRow.EUInformationen = "EU-Land: " + drMT.EuLand;
                        }
                        // The stored rate is divided by 10000 and formatted as a percentage, for
                        // example 1900 gives 0.19 and is shown as 19.00% in the current culture.
                        // It is appended after any EU-Land text.
                        if (!Convert.IsDBNull(drMT.EuStsatz2Nks) && drMT.EuStsatz2Nks > 0)
                        {
                            tmpRow.EUInformationen = tmpRow.EUInformationen + " Steuersatz: " + (((decimal)drMT.EuStsatz2Nks) / 10000).ToString("0.00%");
                        }
                        // A non-blank VAT ID replaces the whole EU text built so far, including
                        // the rate, with the country followed by the ID.
                        if (!Convert.IsDBNull(drMT.EuUStid) && drMT.EuUStid.Trim().Length > 0)
                        {
                            tmpRow.EUInformationen = "USt-IdNr.: " + drMT.EuLand + " " + drMT.EuUStid;
                        }
                        // For foreign-currency entries, the base-currency amount and the rate are
                        // filled only when the rate string is present and not "0"; the rate has
                        // its dot swapped for a comma.
                        if (drMT.EingegWaehrung != null && drMT.EingegWaehrung.Length > 0 && !drMT.EingegWaehrung.Equals(strWKZStb))
                        {
                            tmpRow.BasisWKZ = strWKZStb;
                            if (drMT.FwEuroKurs6Nks!=null && !drMT.FwEuroKurs6Nks.Equals("0"))
                            {
                                tmpRow.BasiswUmsatz = drMT.IsBasisUmsatzNull() ? "" : drMT.BasisUmsatz.ToString("#,###,##0.00");
                                tmpRow.Kurs = drMT.FwEuroKurs6Nks.Replace(".", ",");
                            }
                        }

                        tmpRow.ZI = "ZI";
                        tmpRow.HK = drMT.HerkunftKZ;
                        tmpRow.Belegsystem = "BEDI";
                        // The semicolon-joined string of all output fields serves as the identity
                        // key, so a row equal in every column to an earlier one is skipped.
                        if (!stapelBuchungIDs.Contains(row2String(tmpRow)))
                        {
                            stapelBuchungIDs.Add(row2String(tmpRow));
                            ds.BuchungOutput.AddBuchungOutputRow(tmpRow);
                        }
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                result = false;
            }
            return result;            
        }


        /// <summary>
        /// Joins the 23 output columns with semicolons in a fixed order and writes DBNull values as
        /// empty strings. An exception leaves whatever part was built so far, which prepareOutput
        /// then uses as its key.
        /// </summary>
        internal static string row2String(DataSetKaReWe.BuchungOutputRow rw)
        {
            string rs="";
            try
            {
                rs = rw.IsStapelNull() ? "" : rw.Stapel;
                rs = rs + ";" + (rw.IsNrNull() ? "" : rw.Nr.ToString());
                rs = rs + ";" + (rw.IsWKZNull() ? "" : rw.WKZ);
                rs = rs + ";" + (rw.IsUmsatzNull() ? "" : rw.Umsatz);
                rs = rs + ";" + (rw.IsSHNull() ? "" : rw.SH);
                rs = rs + ";" + (rw.IsBUNull() ? "" : rw.BU);
                rs = rs + ";" + (rw.IsGegenkontoNull() ? "" : rw.Gegenkonto.ToString());
                rs = rs + ";" + (rw.IsBelegfeld1Null() ? "" : rw.Belegfeld1);
                rs = rs + ";" + (rw.IsBelegfeld2Null() ? "" : rw.Belegfeld2);
                rs = rs + ";" + (rw.IsDatumNull() ? "" : rw.Datum.ToString());
                rs = rs + ";" + (rw.IsKontoNull() ? "" : rw.Konto.ToString());
                rs = rs + ";" + (rw.IsKOST1Null() ? "" : rw.KOST1);
                rs = rs + ";" + (rw.IsKOST2Null() ? "" : rw.KOST2);
                rs = rs + ";" + (rw.IsKOSTMengeNull() ? "" : rw.KOSTMenge);
                rs = rs + ";" + (rw.IsSkontoNull() ? "" : rw.Skonto);
                rs = rs + ";" + (rw.IsBuchungstextNull() ? "" : rw.Buchungstext);
                rs = rs + ";" + (rw.IsEUInformationenNull() ? "" : rw.EUInformationen);
                rs = rs + ";" + (rw.IsBasisWKZNull() ? "" : rw.BasisWKZ);
                rs = rs + ";" + (rw.IsBasiswUmsatzNull() ? "" : rw.BasiswUmsatz);
                rs = rs + ";" + (rw.IsKursNull() ? "" : rw.Kurs);
                rs = rs + ";" + (rw.IsZINull() ? "" : rw.ZI);
                rs = rs + ";" + (rw.IsHKNull() ? "" : rw.HK);
                rs = rs + ";" + (rw.IsBelegsystemNull() ? "" : rw.Belegsystem);

                
            }
            catch
            {

            }
            return rs;
        }



        /// <summary>
        /// Fills ds.BuchungZusatzinfo from the local database and returns its row count; any
        /// failure comes back as a new Exception holding the full text of the original.
        /// </summary>
        public int readBuchungZusatzInfo(string sGuid)
        {
            int iRows=0;
            try
            {


                // The connection string uses the base class Berater, Mandant and Jahr, not the
                // berater, mandant and jahr properties that switch to the service values.
                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Original);

                // A new instance is fetched only when no connection exists or the key values
                // changed, so consecutive reads for the same client and year share one connection.
                if (m_Connection == null || !m_Connection.ConnectionString.Equals(connStrB.ToString()))
                {
                    this.m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                   
                }

                // The generated column list is stripped of this exact substring, so these columns
                // are not requested and stay empty in the filled table. This works only while they
                // stay adjacent in this order in the data set definition.
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.BuchungZusatzinfo).Replace(",StapelId,BelegId,Typ", ""), this.m_Connection);

                ds.BuchungZusatzinfo.Clear();
                dataAdapter.Fill(ds.BuchungZusatzinfo);
                iRows = ds.BuchungZusatzinfo.Rows.Count;
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
            return iRows;
        }

        public int readMadMpd()
        {
            int iRows = 0;
            try
            {


                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Original);

                if (m_Connection == null || !m_Connection.ConnectionString.Equals(connStrB.ToString()))
                {
                    this.m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                // Unlike the other reads, this one keeps the original exception instead of
                // wrapping its text.
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.MadMpd), this.m_Connection);

                ds.MadMpd.Clear();
                dataAdapter.Fill(ds.MadMpd);
                iRows = ds.MadMpd.Rows.Count;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iRows;
        }

        public int readEinzelbuchung()
        {
            int iRows = 0;
            try
            {
                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Original);

                if (m_Connection == null || !m_Connection.ConnectionString.Equals(connStrB.ToString()))
                {
                    this.m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }


                // Removes three generated columns the same way, and keeps only rows with Satzart 1
                // through the appended WHERE.
                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.Einzelbuchung).Replace(",StapelId,BelegId,BediStatus", "") + " WHERE Satzart=1", this.m_Connection);

                ds.Einzelbuchung.Clear();
                dataAdapter.Fill(ds.Einzelbuchung);
                iRows = ds.Einzelbuchung.Rows.Count;
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
            return iRows;
        }




        public int readVerwaltI()
        {
            int iRows = 0;
            try
            {
                BioleDbConnectionStringBuilder connStrB = new BioleDbConnectionStringBuilder(this.Berater, this.Mandant, this.Jahr, this.ImportPfad, KrDatenbestand.Original);

                if (m_Connection == null || !m_Connection.ConnectionString.Equals(connStrB.ToString()))
                {
                    this.m_Connection = BioleDbConnection.getInstance(connStrB.ToString());
                }

                OleDbDataAdapter dataAdapter = new OleDbDataAdapter(getQuery(ds.VerwaltI), this.m_Connection);

                ds.VerwaltI.Clear();
                dataAdapter.Fill(ds.VerwaltI);
                iRows = ds.VerwaltI.Rows.Count;

            }
            catch (Exception ex)
            {
                throw (ex);
            }
            return iRows;
        }

       

        /// <summary>
        /// Closes the shared connection if it is not already closed and drops the reference, so the
        /// next read method fetches a fresh one.
        /// </summary>
        public void endAccess()
        {
            if (this.m_Connection != null)
            {
                if (this.m_Connection.State != System.Data.ConnectionState.Closed)
                {
                    this.m_Connection.Close();
                }

                this.m_Connection = null;
            }
        }

        /// <summary>
        /// Builds SELECT col1,col2,... FROM TableName from the typed table's own columns, so the
        /// query always matches the data set definition. It returns an empty string for a null
        /// table or one without columns.
        /// </summary>
        private string getQuery(DataTable dt)
        {
            string result = "";
            try
            {
                if (dt != null)
                {
                    if (dt.TableName != null)
                    {
                        if (dt.Columns != null && dt.Columns.Count>0)
                        {
                            result = "SELECT ";
                            foreach (DataColumn dc in dt.Columns)
                            {
                                // "SELECT " is seven characters long, so a comma is added before
                                // every column except the first.
                                if (result.Length > 7)
                                {
                                    result = result + ",";
                                }
                                result = result + dc.ColumnName;
                            }

                            result = result + " FROM " + dt.TableName;
                        }
                    }
                }
            }
            catch (Exception err)
            {
            }
            return result;
        }


        /// <summary>
        /// Both data-path lookups always throw, whatever the input.
        /// </summary>
        public static string[] getDatenpfade()
        {
            throw new Exception("COM Komponente. Kein Zugriff auf Datenpfad");
        }

        public static string getDefaultDatenpfad()
        {
            throw new Exception("COM Komponente. Kein Zugriff auf Datenpfad");
        }

        /// <summary>
        /// Resets the year walk for all instances, because availableWJ is static. isCompleted keeps
        /// its value.
        /// </summary>
        public void clearWJDictionary()
        {
            try
            {
                checkAllWJ = false;
                availableWJ.Clear();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
       

        /// <summary>
        /// Picks the fiscal year as a string in one of two modes. With checkAllWJ it hands out the
        /// next unvisited year from availableWJ, or returns "-1" once none is left. Otherwise it
        /// fills ds.VerwaltI from the temp table for the path, consultant and client, and matches
        /// the given date against each year's begin. Any exception is rethrown as a new Exception
        /// with the original text.
        /// </summary>
        public string getWJ(DataSetKaReWe dsTemp, string sDatenpfad, string strBerater, string strMandant, string datum)
        {
            string result="";

         
            DataSetKaReWe.VerwaltIDataTable dtTemp;
            Hashtable htWJBeginn = new Hashtable();
            try
            {

                if (checkAllWJ)
                {
                    int hit = 0;
                    // The flag is cleared up front, so each call in walk mode hands out at most
                    // one year and the caller has to set CheckAllWJ again for the next one.
                    checkAllWJ = false;
                    
                    if (availableWJ.Count < 1)
                    {
                        checkAllWJ = false;
                        clearWJDictionary();
                        result = "-1";
                    }
                    else
                    {
                        // The dictionary entry is changed inside the foreach, and the break right
                        // after stops enumeration before it would continue. When the last entry is
                        // reached already visited, isCompleted is set.
                        foreach (KeyValuePair<int, bool> kvp in availableWJ)
                        {
                            hit++;
                            if (!kvp.Value)
                            {
                                result = kvp.Key.ToString();
                                availableWJ[kvp.Key] = true;
                                break;
                            }
                            else if (hit == availableWJ.Count)
                            {
                                isCompleted = true;
                            }
                        }

                        if (isCompleted)
                        {
                            checkAllWJ = false;
                            clearWJDictionary();
                            result = "-1";
                        }
                    }
                }
                else
                {

                    
                    // ds.VerwaltI is cleared and refilled only when dsTemp is given; with a null
                    // dsTemp the rows from the previous call or readVerwaltI are used.
                    if (dsTemp!=null)
                    {
                            ds.VerwaltI.Clear();
                        for (int i = 0; i < dsTemp.VerwaltITemp.Count; i++)
                        {
                            if (dsTemp.VerwaltITemp[i].Datenpfad.Equals(sDatenpfad))
                            {
                                if (dsTemp.VerwaltITemp[i].Bnr.ToString().Equals(strBerater))
                                {
                                    if (dsTemp.VerwaltITemp[i].Mnr.ToString().Equals(strMandant))
                                    {
                                        ds.VerwaltI.AddVerwaltIRow(dsTemp.VerwaltITemp[i].Zmsds_nr,
                                            dsTemp.VerwaltITemp[i].Name, dsTemp.VerwaltITemp[i].Bnr, dsTemp.VerwaltITemp[i].Mnr,
                                            dsTemp.VerwaltITemp[i].Jahr, dsTemp.VerwaltITemp[i].BeginnWJ);
                                    }
                                }
                            }
                        }
                    }

                    if (this.dataSetKaReWe != null && this.dataSetKaReWe.VerwaltI != null && this.dataSetKaReWe.VerwaltI.Count > 0)
                    {
                        dtTemp = (DataSetKaReWe.VerwaltIDataTable)this.dataSetKaReWe.VerwaltI.Copy();
                        //filter berater and mandant

                        for (int i = 0; i < dtTemp.Count; i++)
                        {
                            if (dtTemp[i].Bnr.ToString().Equals(strBerater))
                            {
                                if (dtTemp[i].Mnr.ToString().Equals(strMandant))
                                {
                                    continue;
                                }
                            }
                            // Rows for other consultants or clients are marked deleted on a copy,
                            // and AcceptChanges removes them, so ds.VerwaltI itself stays intact.
                            dtTemp[i].Delete();
                        }
                        dtTemp.AcceptChanges();

                        // availableWJ is seeded only while it is empty, so a later call does not
                        // restart the walk. A year that appears twice makes Add throw, and the
                        // exception comes back wrapped.
                        if (availableWJ.Count == 0)
                        {
                            for (int i = 0; i < dtTemp.Count; i++)
                            {
                                availableWJ.Add(dtTemp[i].Jahr, false);
                            }
                        }

                        // Only the first begin date seen for each year is kept.
                        for (int i = 0; i < dtTemp.Count; i++)
                        {
                            if (!htWJBeginn.Contains(dtTemp[i].Jahr))
                            {
                                htWJBeginn.Add(dtTemp[i].Jahr, dtTemp[i].BeginnWJ);
                            }
                        }
                        // The date is parsed with the current culture.
                        DateTime datTest = DateTime.Parse(datum);

                        // The date's own calendar year is chosen when that year begins before the
                        // date. For example, 15.03.2023 with a 2023 begin of 01.01.2023 gives
                        // 2023.
                        if (htWJBeginn.Contains(datTest.Year) && (DateTime)htWJBeginn[datTest.Year] < datTest)
                        {
                            result = datTest.Year.ToString();
                        }

                        // Otherwise, the previous year is chosen when its begin lies after the
                        // same date one year earlier. For example, 15.03.2023 with a 2022 begin of
                        // 01.07.2022, later than 15.03.2022, gives 2022, because the date falls in
                        // that fiscal year.
                        if (result.Equals("") && htWJBeginn.Contains(datTest.Year - 1) && (DateTime)htWJBeginn[datTest.Year - 1] > datTest.AddYears(-1))
                        {
                            result = (datTest.Year - 1).ToString();
                        }

                    }

                    // With no match, or with no VerwaltI rows at all, the calendar year of the
                    // date is returned.
                    if (result.Equals(""))
                    {
                        result = DateTime.Parse(datum).Year.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }

            return result;

        }

        /// <summary>
        /// These four static methods append every original row to the shared temp table, tagged
        /// with the parameter and the data path, so several sources can sit side by side and be
        /// filtered later. Existing temp rows are kept, and the returned value is always false.
        /// </summary>
        public static bool updateVerwaltITemp(DataSetKaReWe.VerwaltIDataTable dtVerwaltIOrig, DataSetKaReWe.VerwaltITempDataTable dtVerwaltITemp, string sParameter, string sDatenpfad)
        {
            bool result = false;
            if (dtVerwaltIOrig != null && dtVerwaltITemp != null)
            {
                for (int i = 0; i < dtVerwaltIOrig.Count; i++)
                {
                    dtVerwaltITemp.AddVerwaltITempRow(sParameter, sDatenpfad, dtVerwaltIOrig[i].Zmsd_nr, dtVerwaltIOrig[i].Name,
                            dtVerwaltIOrig[i].Bnr, dtVerwaltIOrig[i].Mnr, dtVerwaltIOrig[i].Jahr, dtVerwaltIOrig[i].BeginnWJ);
                }
            }

            return result;
        }

        public static bool updateEinzelbuchungTemp(DataSetKaReWe.EinzelbuchungDataTable dtEinzelbuchungOrig, DataSetKaReWe.EinzelbuchungTempDataTable dtEinzelbuchungTemp, string sParameter, string sDatenpfad)
        {
            bool result = false;
            if (dtEinzelbuchungOrig != null && dtEinzelbuchungTemp != null)
            {
                for (int i = 0; i < dtEinzelbuchungOrig.Count; i++)
                {
                    dtEinzelbuchungTemp.AddEinzelbuchungTempRow(sParameter, sDatenpfad, dtEinzelbuchungOrig[i].VorlNr, dtEinzelbuchungOrig[i].Eingabesatznr,
                        dtEinzelbuchungOrig[i].BasisUmsatz, dtEinzelbuchungOrig[i].SH, dtEinzelbuchungOrig[i].KtoNr, dtEinzelbuchungOrig[i].GegKtoNr,
                        dtEinzelbuchungOrig[i].BelegDatum, dtEinzelbuchungOrig[i].Belegfeld1, dtEinzelbuchungOrig[i].Text, dtEinzelbuchungOrig[i].Kostfeld1,
                        dtEinzelbuchungOrig[i].Kostfeld2, dtEinzelbuchungOrig[i].BuFeld, dtEinzelbuchungOrig[i].Belegfeld2, dtEinzelbuchungOrig[i].Skonto,
                        dtEinzelbuchungOrig[i].Kostmenge, dtEinzelbuchungOrig[i].EingegWaehrung, dtEinzelbuchungOrig[i].HerkunftKZ, dtEinzelbuchungOrig[i].EuLand,
                        dtEinzelbuchungOrig[i].EingegUmsatz, dtEinzelbuchungOrig[i].EuStsatz2Nks, dtEinzelbuchungOrig[i].EuUStid, dtEinzelbuchungOrig[i].FwEuroKurs6Nks,
                        dtEinzelbuchungOrig[i].IsStapelIdNull() ? -1 : dtEinzelbuchungOrig[i].StapelId, dtEinzelbuchungOrig[i].IsBelegIdNull() ? -1 : dtEinzelbuchungOrig[i].BelegId,
                        dtEinzelbuchungOrig[i].BediStatus);
                }
            }
            return result;
        }

        public static bool updateBuchungsZusatzInfoTemp(DataSetKaReWe.BuchungZusatzinfoDataTable dtBuchungsZusatzInfoOrig, DataSetKaReWe.BuchungZusatzinfoTempDataTable dtBuchungsZusatzinfoTemp, string sParameter, string sDatenpfad)
        {
            bool result = false;

            if (dtBuchungsZusatzInfoOrig != null && dtBuchungsZusatzinfoTemp != null)
            {
                for (int i = 0; i < dtBuchungsZusatzInfoOrig.Count; i++)
                {
                    dtBuchungsZusatzinfoTemp.AddBuchungZusatzinfoTempRow(sParameter, sDatenpfad, dtBuchungsZusatzInfoOrig[i].VorlNr, dtBuchungsZusatzInfoOrig[i].Bs_zl, dtBuchungsZusatzInfoOrig[i].Info,
                        dtBuchungsZusatzInfoOrig[i].IsStapelIdNull() ? -1 : dtBuchungsZusatzInfoOrig[i].StapelId, dtBuchungsZusatzInfoOrig[i].IsBelegIdNull() ? -1 : dtBuchungsZusatzInfoOrig[i].BelegId);
                }
            }

            return result;
        }

        public static bool updateMadMpdTemp(DataSetKaReWe.MadMpdDataTable dtMadMpdOrig, DataSetKaReWe.MadMpdTempDataTable dtMadMpdTemp, string sParameter, string sDatenpfad)
        {
            bool result = false;
            if (dtMadMpdOrig != null && dtMadMpdTemp != null)
            {
                for (int i = 0; i < dtMadMpdOrig.Count; i++)
                {
                    try
                    {
                        dtMadMpdTemp.AddMadMpdTempRow(sParameter, sDatenpfad, dtMadMpdOrig[i].NameKurz, dtMadMpdOrig[i].BeginnWJ, dtMadMpdOrig[i].EndeWJ, dtMadMpdOrig[i].BasisWkz);
                    }
                    catch (System.Data.StrongTypingException)
                    {
                        dtMadMpdTemp.AddMadMpdTempRow(sParameter, sDatenpfad, dtMadMpdOrig[i].NameKurz, dtMadMpdOrig[i].BeginnWJ, dtMadMpdOrig[i].BeginnWJ.AddDays(-1).AddYears(1), dtMadMpdOrig[i].BasisWkz);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the context XML from the path, consultant, client and fiscal-year begin, escaping
        /// each value for XML. It opens a connection only when none exists, so switching the
        /// context requires closeBRIDALIOConnection first.
        /// </summary>
        public void openBRIDALIOConnection(string datapath, string strBerater, string strMandant, string beginnWJ)
        {
            string connectionString = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServiceProvider><Context><DataPath>" + System.Security.SecurityElement.Escape(datapath) + "</DataPath>"
                           + "<Consultant>" + System.Security.SecurityElement.Escape(strBerater) + "</Consultant><Client>" + System.Security.SecurityElement.Escape(strMandant) + "</Client><WjBegin>" + System.Security.SecurityElement.Escape(beginnWJ) + "</WjBegin></Context></ServiceProvider>";
            try
            {
                if (bridalioConnection == null)
                {
                    bridalioConnection = ServiceProviderFactory.GetObject(typeof(IServiceConnection)) as IServiceConnection;
                    bridalioConnection.Open(connectionString);
                }
            }
            catch (Exception err)
            {
                throw new Exception(err.ToString());
            }
        }
        /// <summary>
        /// Closes, disposes and drops the service connection; errors during closing are swallowed,
        /// so the reference may stay set if Close throws.
        /// </summary>
        public void closeBRIDALIOConnection()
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
        /// Runs one service command on the open bridalioConnection and fills dt. A null table is ignored
        /// and any failure is swallowed, leaving dt with whatever was filled before the error.
        /// </summary>
        private void execServiceProviderCommand(DataTable dt, string strCommand)
        {
            try
            {
                if (dt == null)
                {
                    return;
                }

                IServiceDataAdapter dataAdapter = ServiceProviderFactory.GetObject(typeof(IServiceDataAdapter)) as IServiceDataAdapter;
                dataAdapter.Open(strCommand, bridalioConnection);
                dataAdapter.Fill(dt);
                dataAdapter.Close();
            }
            catch
            {

            }
        }

        private void readServiceProviderVerwaltI()
        {
            readServiceProviderVerwaltI(this.dsLogikSP.VerwaltI);
        }
        /// <summary>
        /// The WjBeginn date is cut from _WJBeginnSP as day.month.year, for example 20230701 gives
        /// 01.07.2023. With the default -1, Substring throws, and the exception reaches the caller,
        /// so a data-path method has to have run first.
        /// </summary>
        private void readServiceProviderVerwaltI(DataTable dt)
        {
            string cmdInclude;

            cmdInclude = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServiceProvider><Command><Service Name=\"Context\" Methode=\"GetBmj\"><ColumnList Name=\"Verwalti\">"
                       + "<Column>ZmsdNr</Column><Column>Name</Column><Column>BeraterNr</Column><Column>MandantenNr</Column><Column>Jahr</Column>"
                       + "<Column>WjBeginn</Column><Column>WjEnde</Column><Column>Basiswaehrung</Column><Column>LaengeSachKtoNr</Column></ColumnList>"
                       + "<ParameterList><Parameter Name=\"Berater\"><SetProperty Name=\"Nr\" Value=\"" + berater.ToString() + "\"/></Parameter>"
                       + "<Parameter Name=\"Mandanten\"><SetProperty Name=\"Nr\" Value=\"" + mandant.ToString() + "\"/></Parameter>"
                       + "<Parameter Name=\"WjBeginn\"><SetProperty Name=\"Datum\" Value=\"" + _WJBeginnSP.ToString().Substring(6, 2) + "." + _WJBeginnSP.ToString().Substring(4, 2) + "." + _WJBeginnSP.ToString().Substring(0, 4) + "\"/></Parameter>"
                       + "</ParameterList></Service></Command></ServiceProvider>";

            execServiceProviderCommand(dt, cmdInclude);

         
        }


        private void readServiceProviderBuchungsstapelInfo()
        {
            readServiceProviderBuchungsstapelInfo(this.dsLogikSP.BuchungsstapelInfo);
           
        }


        /// <summary>
        /// Requests batches holding entered documents, in both the processed and the preliminary
        /// category; the batch IDs that come back drive the Primanota request.
        /// </summary>
        private void readServiceProviderBuchungsstapelInfo(DataTable dt)
        {
            string cmdInclude;

            cmdInclude = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServiceProvider><Command><Service Name=\"BuchungsstapelInfo\" Methode=\"GetAuswahlList\"><ColumnList Name=\"BuchungsstapelViewList\"><Column>StapelId</Column><Column>Stapelbezeichnung</Column><Column>PeriodeVon</Column><Column>PeriodeBis</Column><Column>Diktatkuerzel</Column><Column>WjMonatEnde</Column><Column>LfdNr</Column><Column>Stapelkategorie</Column><Column>Unterkategorie</Column><Column>Stapelinhaltsart</Column><Column>BereichsNr</Column><Column>StapelNr</Column></ColumnList><ParameterList><Parameter Name=\"BuchungsstapelReadParams\"><SetProperty Name=\"StapelinhaltsArt\" Value=\"ErfassteBelege\"/><SetProperty Name=\"StapelKategorie\" Value=\"VerarbeiteteBelege\"/><SetProperty Name=\"StapelKategorie\" Value=\"VorlaeufigeBelege\"/></Parameter></ParameterList></Service></Command></ServiceProvider>";

            execServiceProviderCommand(dt, cmdInclude);
        }

        /// <summary>
        /// Joins the distinct, non-null StapelId values in table order with semicolons, for example
        /// 5, 7, 5 gives "5;7". This becomes the ListProperty value of the Primanota request.
        /// </summary>
        private string getStapelIDs()
        {
            string result = "";

            IList<string> stapelIDs = new List<string>();

            try
            {
                foreach (DataSetServiceProvider.BuchungsstapelInfoRow dr in this.dsLogikSP.BuchungsstapelInfo)
                {
                    if (!dr.IsStapelIdNull())
                    {
                        if (!stapelIDs.Contains(dr.StapelId.ToString()))
                        {
                            stapelIDs.Add(dr.StapelId.ToString());
                            if (result.Length > 0)
                            {
                                result = result + ";";
                            }
                            result = result + dr.StapelId.ToString();
                        }
                    }
                }
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Needs BuchungsstapelInfo to be filled first, because the batch list is taken from it;
        /// with no batches the request gets an empty StapelId list.
        /// </summary>
        private void readServiceProviderPrimanota()
        {
            string cmdInclude;
            string strStapelIds = getStapelIDs();

            cmdInclude = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServiceProvider><Command>"
                      + "<Service Name=\"Primanota\" Methode=\"GetList\">"
                      + "<ColumnList Name=\"PrimanotaList\"><Column>StapelId</Column><Column>BelegId</Column><Column>Nr</Column><Column>Waehrung</Column><Column>Umsatz</Column><Column>UmsatzSH</Column><Column>Bu</Column><Column>GegenkontoNr</Column><Column>Belegfeld1</Column><Column>Belegfeld2</Column><Column>Datum</Column><Column>KontoNr</Column><Column>Kost1</Column><Column>Kost2</Column><Column>Menge1Wert</Column><Column>Skonto</Column><Column>Text</Column><Column>EuInformationen</Column><Column>WkzBasis</Column><Column>BasisUmsatz</Column><Column>KursKonto</Column><Column>ZI</Column><Column>HerkunftsKz</Column></ColumnList>"
                      + "<ParameterList><Parameter Name=\"PrimanotaParams\"><ListProperty Name=\"StapelId\" Value=\"" + strStapelIds + "\"/></Parameter></ParameterList></Service></Command></ServiceProvider>";

            execServiceProviderCommand(this.dsLogikSP.Primanota, cmdInclude);
        }


        /// <summary>
        /// Sends one service request per Primanota row, each appending the document links for that
        /// batch and document to the same Vorschlagsbuchen table. A failure ends the loop quietly,
        /// and the rows read so far remain.
        /// </summary>
        private void readVorschlagsbuchen()
        {
            if (dsLogikSP == null)
            {
                return;
            }
            try
            {
                foreach (DataSetServiceProvider.PrimanotaRow dr in this.dsLogikSP.Primanota)
                {
                    readServiceProviderVorschlagsbuchen(this.dsLogikSP.Vorschlagsbuchen, dr.StapelId, dr.BelegId);
             
                }
            }
            catch
            {

            }
        }

        private void readServiceProviderVorschlagsbuchen(DataTable dt, int intStapelId, int intBelegId)
        {
            string cmdInclude;

            cmdInclude = "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServiceProvider><Command><Service Name=\"Vorschlagsbuchen\" Methode=\"GetBelegVerweis\"><ColumnList Name=\"BelegVerweisList\"><Column>StapelId</Column><Column>BelegId</Column><Column>Quellsystem</Column><Column>BelegLink</Column></ColumnList><ParameterList><Parameter Name=\"BelegVerweisParams\"><SetProperty Name=\"StapelId\" Value=\"" + intStapelId.ToString() + "\"/><SetProperty Name=\"BelegId\" Value=\"" + intBelegId.ToString() + "\"/></Parameter></ParameterList></Service></Command></ServiceProvider>";

            execServiceProviderCommand(dt, cmdInclude);
        }


        /// <summary>
        /// Tries each fiscal year recorded for the data path, taking client-list rows from last to
        /// first. A year is served from readYears or read fresh from the service, then matched
        /// against the GUID. The loop stops at the first year that yields output rows. Errors are
        /// swallowed per year, so a failing year moves on to the next one, and a failure outside
        /// the loop ends the method quietly.
        /// </summary>
        public void readServiceProviderData(string strDatapath, string strBerater, string strMandant, string guid,
                                            string belegJahr, ClientListDataSet clientListDS, bool readServiceProviderAgain)
        {
            
            
            try
            {
                int jahr = int.Parse(belegJahr);
                
                List<string> years = new List<string>();

                for (int i = clientListDS.ConsultantClientYearDataTable.Count - 1; i >= 0; i--)
                {
                    if (clientListDS.ConsultantClientYearDataTable[i][clientListDS.ConsultantClientYearDataTable.DataPathColumn].ToString().Equals(strDatapath))
                    {
                        years.Add(clientListDS.ConsultantClientYearDataTable[i][clientListDS.ConsultantClientYearDataTable.FiscalYearColumn].ToString());
                    }
                }
               

                foreach(string year in years)
                {
                    try
                    {
                            try
                            {
                                    if (readYears == null)
                                    {
                                        readYears = new Dictionary<string, DataSetServiceProvider>();
                                    }   
   
                                // Cached years are imported into the cleared dsLogikSP, so no
                                // service call is made for them. A year is cached per data path
                                // and client, e.g. DATEN1;29098;10001;20230101.
                                string key = strDatapath + ";" + strBerater + ";" + strMandant + ";" + year;
                                if (readYears.ContainsKey(key))
                                    {
                                        this.dsLogikSP.Clear();
                                        foreach (DataSetServiceProvider.PrimanotaRow dr in readYears[key].Primanota)
                                        {
                                            this.dsLogikSP.Primanota.ImportRow(dr);
                                        }

                                        foreach (DataSetServiceProvider.VerwaltIRow dr in readYears[key].VerwaltI)
                                        {
                                            this.dsLogikSP.VerwaltI.ImportRow(dr);
                                        }

                                        foreach (DataSetServiceProvider.BuchungsstapelInfoRow dr in readYears[key].BuchungsstapelInfo)
                                        {
                                            this.dsLogikSP.BuchungsstapelInfo.ImportRow(dr);
                                        }

                                        foreach (DataSetServiceProvider.VorschlagsbuchenRow dr in readYears[key].Vorschlagsbuchen)
                                        {
                                            this.dsLogikSP.Vorschlagsbuchen.ImportRow(dr);
                                        }
                                    }
                                else
                                {
                                    // The earlier connection is closed first because
                                    // openBRIDALIOConnection opens only when no connection exists. The
                                    // read order matters: batches before Primanota, and Primanota
                                    // before the document links.
                                    this.closeBRIDALIOConnection();

                                    this.dsLogikSP.Clear();
                                    this.openBRIDALIOConnection(strDatapath, strBerater, strMandant, year);
                                    this.readServiceProviderVerwaltI();
                                    this.readServiceProviderBuchungsstapelInfo();
                                    this.readServiceProviderPrimanota();

                                    this.readVorschlagsbuchen();

                                // The rows are imported into a separate data set, so the cache
                                // entry survives the dsLogikSP.Clear of later years.
                                DataSetServiceProvider dsYear = new DataSetServiceProvider();

                                foreach (DataSetServiceProvider.PrimanotaRow dr in dsLogikSP.Primanota)
                                {
                                    dsYear.Primanota.ImportRow(dr);
                                }

                                foreach (DataSetServiceProvider.VerwaltIRow dr in dsLogikSP.VerwaltI)
                                {
                                    dsYear.VerwaltI.ImportRow(dr);
                                }

                                foreach (DataSetServiceProvider.BuchungsstapelInfoRow dr in dsLogikSP.BuchungsstapelInfo)
                                {
                                    dsYear.BuchungsstapelInfo.ImportRow(dr);
                                }

                                foreach (DataSetServiceProvider.VorschlagsbuchenRow dr in dsLogikSP.Vorschlagsbuchen)
                                    {
                                        dsYear.Vorschlagsbuchen.ImportRow(dr);
                                    }

                                    readYears.Add(key, dsYear);
                                }

                        this.createServiceProviderOutput(guid);

                        if (this.ds.BuchungOutput.Rows.Count > 0)
                        {
                            break;
                        }
                            }
                            catch (Exception ex)
                            {
                       
                            }
                    }
                    finally
                    {
                        // The connection is closed after every year, whether the year was cached,
                        // read or failed.
                        this.closeBRIDALIOConnection();
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Reads all service tables for one given fiscal-year begin, without caching or output, and
        /// swallows any error, leaving dsLogikSP partly filled.
        /// </summary>
        public void readServiceProvider(string strDatapath, string strBerater, string strMandant, string searchYear)
        {
            try
            {
                this.closeBRIDALIOConnection();

                this.openBRIDALIOConnection(strDatapath, strBerater, strMandant, searchYear);
                this.readServiceProviderVerwaltI();
                this.readServiceProviderBuchungsstapelInfo();
                this.readServiceProviderPrimanota();

                this.readVorschlagsbuchen();

            }
            catch (Exception ex)
            {
            }

        }

        


        /// <summary>
        /// Takes the account-number length from the first VerwaltI row and falls back to 4 when
        /// there is no row or the value cannot be read.
        /// </summary>
        private int getSachKtoNrLngSP()
        {
            int result = 4;
            try
            {
                if (dsLogikSP != null && dsLogikSP.VerwaltI != null && dsLogikSP.VerwaltI.Count > 0)
                {
                    result = dsLogikSP.VerwaltI[0].LaengeSachKtoNr;
                }


            }
            catch
            {

            }
            return result;

        }

        /// <summary>
        /// Shortens an account number to the configured length, taking one digit more when the
        /// number has an odd count of digits. With a length of 4, 12000000 (eight digits) gives
        /// 1200 and 123456789 (nine digits) gives 12345. A number shorter than that makes Substring
        /// throw, and the original value is kept.
        /// </summary>
        private int adjustKtoNr(int ktoNr)
        {
            int result = ktoNr;
            try
            {
                int iLng = getSachKtoNrLngSP();
                if (ktoNr.ToString().Length % 2 == 0)
                {
                    result = int.Parse(ktoNr.ToString().Substring(0, iLng));
                }
                else
                {
                    result = int.Parse(ktoNr.ToString().Substring(0, iLng + 1));
                }

            }
            catch
            {

            }

            return result;
        }



        /// <summary>
        /// Returns the StapelNr of the first BuchungsstapelInfo row with this ID, or an empty
        /// string when none matches.
        /// </summary>
        private string getStapelNrSP(int stapelId)
        {
            string result = "";
            try
            {
                if (dsLogikSP != null)
                {
                    if (dsLogikSP.BuchungsstapelInfo != null)
                    {
                        if (result.Equals(""))
                        {
                            foreach (DataSetServiceProvider.BuchungsstapelInfoRow dr in dsLogikSP.BuchungsstapelInfo)
                            {
                                if (dr.StapelId==stapelId)
                                {
                                    result = dr.StapelNr;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch
            {

            }
            return result;
        }
        /// <summary>
        /// Replaces BuchungOutput with one row per document link whose BelegLink equals the GUID
        /// exactly, in contrast to the Contains match in updateBuchungen. Each row is built from
        /// the first Primanota row with the same StapelId and BelegId.
        /// </summary>
        public void createServiceProviderOutput(string strGuid)
        {

            int stapelId=-1;
            int belegId=-1;

            try
            {
               
                ds.BuchungOutput.Clear();

                foreach (DataSetServiceProvider.VorschlagsbuchenRow rwBelegVerweis in this.dsLogikSP.Vorschlagsbuchen)
                {
                    if (rwBelegVerweis.BelegLink.Equals(strGuid))
                    {
                        // The Select looks for a Vorlauf value equal to the StapelId of the
                        // previous match, which starts at -1, and a link is processed only when no
                        // such output row exists.
                        if(this.ds.BuchungOutput.Select("Vorlauf='"+stapelId.ToString()+"'").Length==0)
                        {
                            
                            stapelId = rwBelegVerweis.StapelId;
                            belegId = rwBelegVerweis.BelegId;
                            foreach (DataSetServiceProvider.PrimanotaRow rw in dsLogikSP.Primanota)
                            {
                                if (rw.StapelId.Equals(stapelId) && rw.BelegId == belegId)
                                {
                                    // DBNull values map to -1, 0 or empty strings, an UmsatzSH of
                                    // 72 becomes H and any other value, null included, becomes S.
                                    // Account numbers pass through adjustKtoNr, and a ZI of 0 is
                                    // shown as empty.
                                    this.ds.BuchungOutput.AddBuchungOutputRow(getStapelNrSP(rw.StapelId), rw.IsNrNull() ? -1 : rw.Nr,
                                        rw.IsWaehrungNull() ? "" : rw.Waehrung, rw.IsUmsatzNull() ? "" : rw.Umsatz.ToString(),
                                        rw.IsUmsatzSHNull() ? "S" : rw.UmsatzSH == 72 ? "H" : "S", rw.IsBuNull() ? "" : rw.Bu.ToString(), rw.IsGegenkontoNrNull() ? 0 : adjustKtoNr(rw.GegenkontoNr),
                                       rw.IsBelegfeld1Null() ? "" : rw.Belegfeld1, rw.IsBelegfeld2Null() ? "" : rw.Belegfeld2, rw.Datum, rw.IsKontoNrNull() ? 0 : adjustKtoNr(rw.KontoNr),
                                       rw.IsKost1Null() ? "" : rw.Kost1.ToString(), rw.IsKost2Null() ? "" : rw.Kost2, rw.IsMenge1WertNull() ? "" : rw.Menge1Wert.ToString(),
                                       rw.IsSkontoNull() ? "" : rw.Skonto.ToString(), rw.IsTextNull() ? "" : rw.Text, rw.IsEuInformationenNull() ? "" : rw.EuInformationen,rw.IsWkzBasisNull() ? "" : rw.WkzBasis,
                                       rw.IsBasisUmsatzNull() ? "" : rw.BasisUmsatz.ToString(), rw.IsKursKontoNull() ? "" : rw.KursKonto.ToString(), rw.IsZINull() || rw.ZI==0 ? "" : rw.ZI.ToString(), rw.IsHerkunftsKzNull() ? "" : rw.HerkunftsKz,
                                       "BEDI", "");
                                // Only the first matching Primanota row is used for each document
                                // link.
                                break;
                                }
                            }
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.ToString());
            }
        }

       
    }
}

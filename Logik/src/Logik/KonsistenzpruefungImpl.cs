/*
 * Loads posting batches, postings and their receipt links into two typed DataSets, asks a receipt
 * web service for the state of each linked receipt, and builds a flat table of the affected
 * postings that can be pasted into a spreadsheet. There are two data paths: when the project
 * reports a Pro dataset, rows are read through the service-provider connection into dsLogikSP and
 * then copied into dsLogik by the copyPro methods; otherwise the project reads straight into
 * dsLogik. All later steps work only on dsLogik, so its VorlaufBuchung, BuchungZusatzinfo,
 * Einzelbuchung and BuchungOutput tables are the state the public methods share. In the Pro path
 * readVorlaeufe has to run first, because batch numbers and the account number length are looked
 * up in the rows it loads. analyseBuchungen only sees what readBelegIDs, checkBelegIDs and
 * readBuchungen have left in the tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using TORDEREL.BEDI;
using TORDEREL.Customizing;
using System.Text.RegularExpressions;

namespace Logik
{
    /// <summary>
    /// Objects are made only through the static getKonsistenzpruefungImpl, because the constructor
    /// is private. Each instance keeps its own DataSets, so every instance holds an independent
    /// check run.
    /// </summary>
    public class KonsistenzpruefungImpl : IKonsistenzpruefung
    {
        /// <summary>
        /// Every read, BRIDALIO connection, trace and message box goes through this project object. Its
        /// isProBestand flag decides which of the two data paths each method takes.
        /// </summary>
        MyCRWProject myCRWProject;
        /// <summary>
        /// Holds the working tables that the UI binds to through dtVorlaeufe, dtBelegIDs and
        /// dtBuchungen. Both data paths end up here.
        /// </summary>
        DataSetKaReWe dsLogik;
        /// <summary>
        /// Receives the raw service-provider rows in the Pro path. VerwaltI and BuchungsstapelInfo
        /// stay here after reading, because later copy steps look up account length and batch
        /// numbers in them.
        /// </summary>
        DataSetServiceProvider dsLogikSP;
        private string _strKompName;
        private string _strKompVersion;
        /// <summary>
        /// Created on first use by whichever service call runs first, then reused by the later
        /// ones.
        /// </summary>
        private IBwWSClient ibwClient;

        //#########################################################################################
        #region Konstruktor
        private KonsistenzpruefungImpl(String inKompID, String strKompName, String strKompVersion, String sParameter, String strLogFilename)
        {
            // strLogFilename must not be null, because Equals is called on it below. Pass an empty
            // string to leave tracing switched off.
            this.myCRWProject = new MyCRWProject(inKompID, strKompName, sParameter);
            this.dsLogik = new DataSetKaReWe();
            this.dsLogikSP = new DataSetServiceProvider();
            // A non-empty log file name switches tracing on, and appendTrace calls elsewhere then
            // write to that file.
            if (!strLogFilename.Equals(String.Empty))
            {
                this.myCRWProject.isTracing = true;
                this.myCRWProject.strTraceFilename = strLogFilename;
                this.myCRWProject.initTrace();
            }

            this._strKompName = strKompName;
            this._strKompVersion = strKompVersion;
        }

        /// <summary>
        /// Only entry point for creating an instance. The arguments are passed through to the
        /// private constructor unchanged.
        /// </summary>
        public static KonsistenzpruefungImpl getKonsistenzpruefungImpl(String inKompID, String strKompName, String strKompVersion, String sParameter, String strLogFilename)
        {
            return new KonsistenzpruefungImpl(inKompID, strKompName, strKompVersion, sParameter, strLogFilename);
        }
        #endregion

        #region neue Methoden
        /// <summary>
        /// Counts receipts from one source system. In the Pro path a Vorschlagsbuchen row counts
        /// when its Quellsystem equals DDMS exactly. Otherwise a BuchungZusatzinfo row counts when
        /// its Info starts with DDMS. Any failure returns 0, the same as when no row matches.
        /// </summary>
        public int getAnzahlDDMSBelege()
        {
            int count = 0;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    count = this.dsLogikSP.Vorschlagsbuchen.Select(this.dsLogikSP.Vorschlagsbuchen.QuellsystemColumn + " = 'DDMS'").Length;
                }
                else
                {
                    count = this.dsLogik.BuchungZusatzinfo.Select(this.dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName + " like 'DDMS%'").Length;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// Same counting as getAnzahlDDMSBelege, but for the DORG source system; errors also give
        /// 0.
        /// </summary>
        public int getAnzahlDORGBelege()
        {
            int count = 0;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    count = this.dsLogikSP.Vorschlagsbuchen.Select(this.dsLogikSP.Vorschlagsbuchen.QuellsystemColumn + " = 'DORG'").Length;
                }
                else
                {
                    count = this.dsLogik.BuchungZusatzinfo.Select(this.dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName + " like 'DORG%'").Length;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }

        /// <summary>
        /// Same counting as getAnzahlDDMSBelege, but for the BEDI source system; errors also give
        /// 0.
        /// </summary>
        public int getAnzahlBEDIBelege()
        {
            int count = 0;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    count = this.dsLogikSP.Vorschlagsbuchen.Select(this.dsLogikSP.Vorschlagsbuchen.QuellsystemColumn + " = 'BEDI'").Length;
                }
                else
                {
                    count = this.dsLogik.BuchungZusatzinfo.Select(this.dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName + " like 'BEDI%'").Length;
                }
            }
            catch (Exception)
            {
            }
            return count;
        }


        /// <summary>
        /// berater, mandant, jahr and isPro read through to the project object on every access, so
        /// they show its current values.
        /// </summary>
        public long berater
        {
            get
            {
                return this.myCRWProject.Berater;
            }
        }

        public long mandant
        {
            get
            {
                return this.myCRWProject.Mandant;
            }
        }

        public long jahr
        {
            get
            {
                return this.myCRWProject.Jahr;
            }
        }

        public bool isPro
        {
            get
            {
                return this.myCRWProject.isProBestand;
            }
        }
        #region Vorlaufstatus
        /// <summary>
        /// Gibt den Vorlaufstatus als String für den übergebenen Statuswert zurück.
        /// </summary>
        /// <param name="status">Statuswert des Vorlaufs</param>
        /// <returns>{
        ///     "gebucht" : 49,
        ///     "gesendet" : 50,
        ///     "festgeschrieben": 52 }</returns>
        public string getStatus(int status)
        {
            String statiString = "";
            try
            {
                // Maps 49, 50 and 52 to their status words. Any other value, such as 51, falls to
                // the default branch and returns an empty string.
                switch (status)
                {
                    case 49:
                       statiString =  VORLAUF_STATUS_49;
                        break;
                    case 50:
                        statiString = VORLAUF_STATUS_50;
                        break;
                    case 52:
                        statiString =  VORLAUF_STATUS_52;
                        break;
                    default:
                        break;
                }
            }
            catch
            {

            }
            return statiString;
        }
        /// <summary>
        /// The status words shown for the three known batch status values.
        /// </summary>
        private const String VORLAUF_STATUS_49 = "gebucht";
        private const String VORLAUF_STATUS_50 = "gesendet";
        private const String VORLAUF_STATUS_52 = "festgeschrieben";
        #endregion

        /// <summary>
        /// vorbereiten der eindeutigen VorlNr für objektorientiertes Datagrid
        /// </summary>
        /// <param name="vorlNrArray">VorlNrs</param>
        /// <returns>ist das Lesen erfolgt</returns>
        public bool readBelegIDs(String[] vorlNrArray)
        {
            // Returns false only when an exception is raised; the exception is also shown in a
            // message box. In the non-Pro path an empty or null vorlNrArray reads nothing and
            // still returns true.
            bool result = false;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    //Datenbestand API

                    this.myCRWProject.openBRIDALIOConnection(
                        this.datenpfad,
                        this.berater.ToString(),
                        this.mandant.ToString(), 
                        this.myCRWProject.BeginnWJ.ToString("yyyyMMdd"));
                    // Fills dsLogikSP.Vorschlagsbuchen for the whole fiscal year. The connection
                    // is opened with the import path, advisor, client and fiscal year start
                    // formatted as yyyyMMdd, for example 20240101.
                    this.myCRWProject.readServiceProviderVorschlagsbuchen(this.dsLogikSP); 
                    this.myCRWProject.closeBRIDALIOConnection();
                    // Copies only the proposal rows that carry a receipt link into
                    // BuchungZusatzinfo. The batch filter in vorlNrArray is not applied in this
                    // branch.
                    this.copyProBelege();
                }
                else if (vorlNrArray != null && vorlNrArray.Length != 0)
                {
                    // Reads every BuchungZusatzinfo row. The loop below then keeps only receipt
                    // links that belong to the selected batches.
                    this.myCRWProject.readBuchungZusatzinfo(this.dsLogik);

                    #region löschen von friss das Original-SP Ergebnis

                    //Löschen der nicht BEDI Nummern in dsLogik.BuchungZusatzinfo

                    if (this.dsLogik.BuchungZusatzinfo != null)
                    {
                        // Delete only marks a row, and the index keeps moving forward. The
                        // AcceptChanges after the loop then commits all the marks at once.
                        for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                        {
                            bool isToDeleteRow = true;

                            //Position 2 des Array entspricht Info - Zeile
                            if (!Regex.IsMatch(dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName].ToString(), "(BEDI|DORG|DDMS) \"[0-9A-F-]*\""))
                            {
                                // Rows whose Info does not contain a source prefix followed by a
                                // quoted hex-and-dash id are dropped. For example, DDMS "0A1B-2C"
                                // is kept and a plain note is removed. The match is not anchored,
                                // so surrounding text is allowed.
                                dsLogik.BuchungZusatzinfo.Rows[i].Delete();
                                continue;
                            }

                            // A row survives only if its VorlNr equals one of the selected batch
                            // numbers. Rows with a DBNull VorlNr never match and are deleted.
                            for (int r = 0; r < vorlNrArray.Length; r++)
                            {
                                if (!Convert.IsDBNull(dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.VorlNrColumn.ColumnName])
                                    && dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.VorlNrColumn.ColumnName].ToString().Equals(vorlNrArray[r]))
                                {
                                    isToDeleteRow = false;
                                }
                            }

                            if (isToDeleteRow)
                            {
                                dsLogik.BuchungZusatzinfo.Rows[i].Delete();
                            }
                        }
                        // Commits the deletions so later steps such as checkBelegIDs and
                        // getAnzahl* see only the kept rows.
                        dsLogik.BuchungZusatzinfo.AcceptChanges();
                    }
                    #endregion

                }
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                this.myCRWProject.closeBRIDALIOConnection();
                this.MessageBox(e.ToString());
            }

            return result;
        }

        public bool analyseBuchungen()
        {
            // Returns false and shows the exception message if any cast or lookup fails.
            // BuchungOutput may then be partly filled.
            bool result = false;

            String vorlNr = "";
            long bsnr;
            int stapelId, belegId;

            try
            {
                // String forms of output rows already added, used below to skip exact duplicates.
                IList<String> alreadyAppendedUIDs = new List<string>();

                // Collects copies of the postings that have a receipt link, kept separate from
                // dsLogik.Einzelbuchung. The output loop then reads them with their BediStatus
                // already set.
                DataSetKaReWe.EinzelbuchungDataTable einzelbuchungsInfo = new DataSetKaReWe.EinzelbuchungDataTable();

                #region fuege BediStatus an die Primanoten

                if (this.dsLogik == null)
                {
                    this.dsLogik = new DataSetKaReWe();
                }

                // Each receipt row is compared with every posting, so the cost grows with receipts
                // times postings. The casts require VorlNr, Bs_zl and Info to be non-null in every
                // remaining row.
                for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                {
                    vorlNr = (String)dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.VorlNrColumn];
                    bsnr = (long)dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.Bs_zlColumn];
                    String buchungZusatzinfoString = (String)dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.InfoColumn];
                    stapelId = 0;
                    belegId = 0;
                    // StapelId and BelegId exist on both tables only in the Pro path, where
                    // copyProBelege and copyProBuchungen fill them from the same service-provider
                    // ids.
                    if (this.myCRWProject.isProBestand)
                    {
                        //vom SP als Info - Tabelle
                        stapelId = (int)dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.StapelIdColumn];
                        belegId = (int)dsLogik.BuchungZusatzinfo.Rows[i][dsLogik.BuchungZusatzinfo.BelegIdColumn];
                    }

                    // A posting matches when its batch number and, in the Pro path, its batch id
                    // and receipt id, otherwise its input record number (Bs_zl), equal those of
                    // the receipt row. In the Pro path both tables get VorlNr from getStapelNrSP,
                    // so the numbers line up.
                    for (int j = 0; j < dsLogik.Einzelbuchung.Rows.Count; j++)
                    {
                        if ((myCRWProject.isProBestand
                            ? stapelId == (int)dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.StapelIdColumn]
                              && belegId == (int)dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.BelegIdColumn]
                            : bsnr == dsLogik.Einzelbuchung[j].Eingabesatznr)
                            && vorlNr.Equals((String)dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.VorlNrColumn]))
                        {
                            DataSetKaReWe.EinzelbuchungRow newRow = einzelbuchungsInfo.NewEinzelbuchungRow();

                            // Stores the receipt status written by checkBelegIDs on the original
                            // posting before copying it, so the copy carries it as BediStatus.
                            dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.BediStatusColumn] = dsLogik.BuchungZusatzinfo[i][dsLogik.BuchungZusatzinfo.TypColumn];

                            // Copies the values column by column because a DataRow cannot be added
                            // to a second table. Column order matches, since both are
                            // Einzelbuchung tables.
                            object[] itemArray = new object[dsLogik.Einzelbuchung.Columns.Count];
                            for (int t = 0; t < dsLogik.Einzelbuchung.Columns.Count; t++)
                            {
                                if (dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.Columns[t].ColumnName] != null)
                                {
                                    itemArray[t] = dsLogik.Einzelbuchung.Rows[j][dsLogik.Einzelbuchung.Columns[t].ColumnName];
                                }
                            }
                            newRow.ItemArray = itemArray;

                            einzelbuchungsInfo.AddEinzelbuchungRow(newRow);
                        }
                    }
                }
                #endregion

                // Falls back to EUR when MadMpd has no row. In the Pro path readBuchungen never
                // calls readMadMpd, so that path always uses EUR unless MadMpd was filled earlier.
                String sWKZMandDefault = "EUR";
                if (this.dsLogik.MadMpd != null && this.dsLogik.MadMpd.Rows.Count > 0)
                {
                    sWKZMandDefault = (String)this.dsLogik.MadMpd.Rows[0][this.dsLogik.MadMpd.BasisWkzColumn];
                }

                #region erstelle den BuchungsoutputRow mit der Gegenkontonummer aus dem Gegenkontenfeld

                // Rebuilds the output from scratch on every call, so repeated analyses don't pile
                // up rows.
                this.dsLogik.BuchungOutput.Rows.Clear();

                foreach (DataSetKaReWe.EinzelbuchungRow eiRow in einzelbuchungsInfo.Rows)
                {
                    DataSetKaReWe.BuchungOutputRow buchOutRow = this.dsLogik.BuchungOutput.NewBuchungOutputRow();

                    buchOutRow.Stapel = eiRow.VorlNr;

                    buchOutRow.Nr = eiRow.Eingabesatznr;

                    //Erfasster Umsatz darf nicht gleich dem Basisumsatz sein
                    if (eiRow.EingegWaehrung != null && eiRow.EingegWaehrung.Length > 0 && !eiRow.EingegWaehrung.Equals(sWKZMandDefault))
                    {
                        // The currency column is filled only for foreign-currency postings. A
                        // posting in the base currency or without a currency leaves WKZ empty.
                        buchOutRow.WKZ = eiRow.EingegWaehrung;
                    }

                    // Uses the current culture's group and decimal separators, so 1234.5 becomes
                    // 1.234,50 under German settings; a null amount gives an empty string.
                    buchOutRow.Umsatz = eiRow.IsEingegUmsatzNull() ? "" : eiRow.EingegUmsatz.ToString("#,###,##0.00");
                    // Both the stored value 72 and the letter H count as credit; everything else,
                    // including an empty value, becomes S. A Pro posting with UmsatzSH 72 arrives
                    // here as H and stays H.
                    buchOutRow.SH = (eiRow.SH.Equals("72") || eiRow.SH.Equals("H")) ? "H" : "S";
                    buchOutRow.BU = eiRow.BuFeld;
                    buchOutRow.Gegenkonto = eiRow.GegKtoNr;
                    // A document field of 0 is treated as empty and left out.
                    if (eiRow.Belegfeld1 != null && !eiRow.Belegfeld1.Equals("0"))
                    {
                        buchOutRow.Belegfeld1 = eiRow.Belegfeld1;
                    }

                    buchOutRow.Belegfeld2 = eiRow.Belegfeld2;
                    buchOutRow.Datum = eiRow.BelegDatum;
                    buchOutRow.Konto = eiRow.KtoNr;

                    buchOutRow.KOST1 = eiRow.Kostfeld1;
                    buchOutRow.KOST2 = eiRow.Kostfeld2;
                    // A missing or zero quantity shows as blank rather than 0.
                    buchOutRow.KOSTMenge = ((eiRow.IsKostmengeNull()) || eiRow.Kostmenge == 0) ? "" : eiRow.Kostmenge.ToString();
                    if (eiRow.Skonto > 0)
                    {
                        buchOutRow.Skonto = eiRow.Skonto.ToString();
                    }
                    buchOutRow.Buchungstext = eiRow.Text;

                    buchOutRow.EUInformationen = "";
                    // The EU text is built in steps: first the country, then the tax rate is
                    // appended, and a VAT id replaces the whole text.
                    if (eiRow.EuLand != null && eiRow.EuLand.Length > 0)
                    {
                        buchOutRow.EUInformationen = "EU-Land: " + eiRow.EuLand;
                    }

                    if (!Convert.IsDBNull(eiRow.EuStsatz2Nks) && eiRow.EuStsatz2Nks > 0)
                    {
                        // The stored rate is divided by 10000, and the percent format then
                        // multiplies by 100. A stored 1900 gives 0.19, shown as 19.00% with the
                        // current culture's separator.
                        buchOutRow.EUInformationen = buchOutRow.EUInformationen + " Steuersatz: " + ((((decimal)eiRow.EuStsatz2Nks) / new decimal(10000)).ToString("0.00%"));
                    }

                    if (!Convert.IsDBNull(eiRow.EuUStid) && eiRow.EuUStid.Trim().Length > 0)
                    {
                        // When a VAT id is present, this assignment replaces the text built so
                        // far, including any appended tax rate.
                        buchOutRow.EUInformationen = "USt-IdNr.: " + eiRow.EuLand + " " + eiRow.EuUStid;
                    }

                    //Erfasster Umsatz darf nicht gleich dem Basisumsatz sein
                    if (eiRow.EingegWaehrung != null && eiRow.EingegWaehrung.Length > 0 && !eiRow.EingegWaehrung.Equals(sWKZMandDefault))
                    {
                        // Base currency, base amount and rate are filled only for foreign-currency
                        // postings. Amount and rate also need a rate that is not the string 0.
                        buchOutRow.BasisWKZ = sWKZMandDefault;
                        if (eiRow.FwEuroKurs6Nks != null && !eiRow.FwEuroKurs6Nks.Equals("0"))
                        {
                            buchOutRow.BasiswUmsatz = eiRow.IsBasisUmsatzNull() ? "" : eiRow.BasisUmsatz.ToString("#,###,##0.00");
                            // Swaps the dot for a comma, so a rate 1.234567 is shown as 1,234567.
                            buchOutRow.Kurs = eiRow.FwEuroKurs6Nks.Replace(".", ",");
                        }
                    }

                    buchOutRow.ZI = "ZI";
                    buchOutRow.HK = eiRow.HerkunftKZ;
                    // The Pro path looks up the source system by batch and receipt id. The other
                    // path reads it from the receipt's Info text by batch number and input record
                    // number.
                    buchOutRow.Belegsystem = (this.myCRWProject.isProBestand) ? this.getBelegsystemPro(eiRow.StapelId, eiRow.BelegId) : this.getBelegsystem(eiRow.VorlNr, eiRow.Eingabesatznr);
                    buchOutRow.BediStatus = eiRow.BediStatus;

                    // KaReWe.row2String produces the comparison string. A row whose string matches
                    // one already added is not added again, so a posting linked by several
                    // receipts with the same output appears once.
                    if (!alreadyAppendedUIDs.Contains(KaReWe.row2String(buchOutRow)))
                    {
                        alreadyAppendedUIDs.Add(KaReWe.row2String(buchOutRow));
                        this.dsLogik.BuchungOutput.AddBuchungOutputRow(buchOutRow);
                    }
                }
                #endregion
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                this.MessageBox(e.Message);

            }
            return result;
        }

        /// <summary>
        /// Returns the Quellsystem of the proposal row with this batch and receipt id. No match,
        /// several matches or any error give an empty string.
        /// </summary>
        private String getBelegsystemPro(int stapelId, int belegId)
        {
            String result = "";

            try
            {
                if (this.dsLogikSP == null
                    || this.dsLogikSP.Vorschlagsbuchen == null
                    || this.dsLogik.BuchungZusatzinfo == null)
                {
                    return "";
                }

                DataRow[] resultDRs;
                // The filter uses plain integer comparisons, so no quoting is needed for the two
                // ids.
                resultDRs = this.dsLogikSP.Vorschlagsbuchen.Select(this.dsLogikSP.Vorschlagsbuchen.StapelIdColumn.ColumnName + "=" + stapelId.ToString()
                                                                   + " AND " + this.dsLogikSP.Vorschlagsbuchen.BelegIdColumn.ColumnName + "=" + belegId.ToString());
                // Exactly one row must match, so an ambiguous pair of ids yields no source system.
                if (resultDRs.Length == 1)
                {
                    result = ((DataSetServiceProvider.VorschlagsbuchenRow)resultDRs[0]).Quellsystem;
                }

            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Finds the receipt row for a batch number and input record number, then reduces its Info
        /// to the bare source prefix. Zero or several matches, or any error, give an empty string.
        /// </summary>
        private String getBelegsystem(String vorlnr, long bsnr)
        {
            String result = "";

            try
            {
                if (this.dsLogik == null
                    || this.dsLogik.Einzelbuchung == null
                    || this.dsLogik.BuchungZusatzinfo == null)
                {
                    return "";
                }

                //BuchungZusatzinfo//Info//DDMS bzw BEDI
                DataRow[] resultDRs;
                // The batch number is placed in single quotes because VorlNr is compared as text,
                // while Bs_zl is numeric.
                resultDRs = this.dsLogik.BuchungZusatzinfo.Select(this.dsLogik.BuchungZusatzinfo.VorlNrColumn.ColumnName + "='" + vorlnr + "' AND "
                                                                    + this.dsLogik.BuchungZusatzinfo.Bs_zlColumn.ColumnName + "=" + bsnr.ToString());
                if (resultDRs.Length == 1)
                {
                    // Replaces the prefix and quoted id with just the prefix, so BEDI "0A1B-2C"
                    // becomes BEDI. Any other text in Info is kept.
                    result = Regex.Replace(((DataSetKaReWe.BuchungZusatzinfoRow)resultDRs[0]).Info, "(BEDI|DORG|DDMS) \"[0-9A-F-]*\"", "$1");
                }
            }
            catch
            {

            }
            return result;
        }

        /// <summary>
        /// Removes every receipt row whose Info contains DORG or DDMS anywhere, leaving only other
        /// links for the check. Returns false only when there is no table to filter.
        /// </summary>
        public bool removeDORG_DDMS()
        {
            if (this.dsLogik == null || this.dsLogik.BuchungZusatzinfo == null)
            {
                return false;
            }

            // Rows are only marked inside the loop, so Count and the index stay in step until
            // AcceptChanges below.
            for (int i = 0; i < this.dsLogik.BuchungZusatzinfo.Count; i++)
            {
                if (this.dsLogik.BuchungZusatzinfo[i][dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName].ToString().Contains("DORG")
                    || this.dsLogik.BuchungZusatzinfo[i][dsLogik.BuchungZusatzinfo.InfoColumn.ColumnName].ToString().Contains("DDMS"))
                {
                    this.dsLogik.BuchungZusatzinfo[i].Delete();
                }
            }
            // Commits the deletions, so the rows are gone before checkBelegIDs reads the table.
            this.dsLogik.BuchungZusatzinfo.AcceptChanges();
            return true;
        }

        public bool checkBelegIDs(IWin32Window owner)
        {
            // Returns true once the table has been processed and false if BuchungZusatzinfo is
            // null. Errors are traced and rethrown, not returned.
            bool result = false;

            String[] guids;
            string[] papierKorb = null;
            string[] geloescht = null;
            string[] ungebucht = null;
            String resultString = "";
            Dictionary<string, string[]> hashReply = new Dictionary<string, string[]>();
            try
            {
                if (this.dsLogik.BuchungZusatzinfo != null)
                {
                    //aufsplitten in einzelne Guids
                    guids = new String[this.dsLogik.BuchungZusatzinfo.Rows.Count];

                    // Builds one id per receipt row from column 2, the Info text, by removing the
                    // source prefix and the quotes. BEDI "0A1B-2C" becomes 0A1B-2C. resultString
                    // collects the ids comma-separated, but only guids is sent.
                    for (int i = 0; i < this.dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                    {
                        if (i > 0)
                        {
                            resultString = resultString + ",";
                        }
                        //Guids ohne BEDI
                        guids[i] = this.dsLogik.BuchungZusatzinfo.Rows[i][2].ToString().Replace("BEDI ", "").Replace("DORG ", "").Replace("DDMS ", "").Replace("\"", "");
                        resultString = resultString + guids[i];
                    }

                    // Sends all ids in one request. The reply must contain the keys PAPIERKORB,
                    // GELOESCHT and UNGEBUCHT, because a missing key throws on the lookups below.
                    hashReply = this.checkBelegIdsDetailed(owner, 
                                                            this.myCRWProject.Berater.ToString(), 
                                                            this.myCRWProject.Mandant.ToString(), 
                                                            guids);



                    // These three lists name the ids that are in the recycle bin, deleted or
                    // unposted. Any id not listed is treated as fine.
                    papierKorb = hashReply["PAPIERKORB"];
                    geloescht = hashReply["GELOESCHT"];
                    ungebucht = hashReply["UNGEBUCHT"];
                    int count = papierKorb.Length + geloescht.Length + ungebucht.Length;

                    // If no receipt is in any list, there is nothing to report and every receipt
                    // row is removed.
                    if (hashReply["PAPIERKORB"].Length == 0 && hashReply["GELOESCHT"].Length == 0 && hashReply["UNGEBUCHT"].Length == 0)
                    {
                        //gesamte Tabelle leeren
                        this.dsLogik.BuchungZusatzinfo.Rows.Clear();
                    }
                    else if (count <= guids.Length)
                    {
                        //nach der PAPIERKORB suchen
                        if (papierKorb.Length != 0)
                        {
                            // Writes the status into column 5, which copyProBelege fills with an
                            // empty string, for every row whose stripped id appears in the list.
                            // The three passes run in a fixed order, so an id listed twice keeps
                            // the last status written: GELOESCHT over UNGEBUCHT over PAPIERKORB.
                            for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                            {
                                for (int t = 0; t < papierKorb.Length; t++)
                                {
                                    if (dsLogik.BuchungZusatzinfo.Rows[i][2].ToString().Replace("BEDI ", "").Replace("DORG ", "").Replace("DDMS ", "").Replace("\"", "").Equals(papierKorb[t]))
                                    {
                                        dsLogik.BuchungZusatzinfo.Rows[i][5] = "PAPIERKORB";
                                        break;
                                    }
                                }
                            }
                        }
                        //nach den Ungebuchten
                        if (ungebucht.Length != 0)
                        {
                            for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                            {
                                for (int t = 0; t < ungebucht.Length; t++)
                                {
                                    if (dsLogik.BuchungZusatzinfo.Rows[i][2].ToString().Replace("BEDI ", "").Replace("DORG ", "").Replace("DDMS ", "").Replace("\"", "").Equals(ungebucht[t]))
                                    {
                                        dsLogik.BuchungZusatzinfo.Rows[i][5] = "UNGEBUCHT";
                                        break;
                                    }
                                }
                            }
                        }
                        //nach den Geloeschten
                        if (geloescht.Length != 0)
                        {
                            for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                            {
                                for (int t = 0; t < geloescht.Length; t++)
                                {
                                    if (dsLogik.BuchungZusatzinfo.Rows[i][2].ToString().Replace("BEDI ", "").Replace("DORG ", "").Replace("DDMS ", "").Replace("\"", "").Equals(geloescht[t]))
                                    {
                                        dsLogik.BuchungZusatzinfo.Rows[i][5] = "GELOESCHT";
                                        break;
                                    }
                                }
                            }
                        }

                        //lösche die nicht belegten Zeilen
                        for (int i = 0; i < dsLogik.BuchungZusatzinfo.Rows.Count; i++)
                        {
                            // Rows that received no status are marked for deletion. Only problem
                            // receipts remain for analyseBuchungen to join with postings.
                            if (dsLogik.BuchungZusatzinfo.Rows[i][5].ToString().Equals("") || dsLogik.BuchungZusatzinfo.Rows[i][5].ToString() == null)
                            {
                                dsLogik.BuchungZusatzinfo.Rows[i].Delete();
                            }
                        }

                    }
                    // Commits the marks. When the reply lists more ids than were sent, neither
                    // branch runs and the table is kept unchanged.
                    dsLogik.BuchungZusatzinfo.AcceptChanges();
                    result = true;
                }
            }
            catch (Exception e)
            {
                result = false;
                myCRWProject.appendTrace(e.Message, "Error");
                // An empty message comes from the cancelled smart card prompt in
                // checkBelegIdsDetailed, so it is replaced with a readable text before being
                // passed on.
                if (e.Message.Equals(String.Empty))
                {
                    throw new Exception("Es ist ein Fehler beim Prüfen der Belege aufgetreten.");
                }
                else
                {
                    throw e;
                }
            }
            
            return result;
        }

        /// <summary>
        /// The import path from the project, used as the data path when opening the BRIDALIO connection.
        /// </summary>
        public String datenpfad
        {
            get
            {
                return this.myCRWProject.ImportPfad;
            }
        }

        /// <summary>
        /// Exposes the live tables, so a grid bound to them follows every later change made by the
        /// read and check methods.
        /// </summary>
        public DataTable dtVorlaeufe
        {
            get
            {
                return this.dsLogik.VorlaufBuchung;
            }
        }

        public DataTable dtBelegIDs
        {
            get
            {
                return this.dsLogik.BuchungZusatzinfo;
            }
        }

        public DataTable dtBuchungen
        {
            get
            {
                return this.dsLogik.BuchungOutput;
            }
        }

        /// <summary>
        /// Aufruf mit allen ausgewählten StapelIds aus der Benutzeroberflaeche
        /// </summary>
        public bool readBuchungen(String[] stapelIdArray)
        {
            // Returns false and shows the stack trace on any exception. The selected batch ids are
            // only used in the Pro path; the other path reads all postings.
            bool result = false;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    //Datenbestand API

                    this.myCRWProject.openBRIDALIOConnection(
                        this.datenpfad, 
                        this.berater.ToString(), 
                        this.mandant.ToString(),
                        this.myCRWProject.BeginnWJ.ToString("yyyyMMdd"));
                    // Passes the selected batch ids as one semicolon-separated string, so 3 and 7
                    // become 3;7.
                    this.myCRWProject.readServiceProviderPrimanota(this.dsLogikSP.Primanota, String.Join(";", stapelIdArray));
                    this.myCRWProject.closeBRIDALIOConnection();
                    // Maps the read postings into Einzelbuchung. This relies on VerwaltI and
                    // BuchungsstapelInfo loaded earlier by readVorlaeufe.
                    this.copyProBuchungen();
                }
                else
                {
                    // MadMpd is read first so analyseBuchungen can take the client's base currency
                    // from its first row.
                    this.myCRWProject.readMadMpd(this.dsLogik);
                    this.myCRWProject.readEinzelbuchung(this.dsLogik);
                }
                result = true;
            }
            catch (Exception e)
            {
                result = false;
                this.myCRWProject.closeBRIDALIOConnection();
                this.MessageBox(e.StackTrace);
            }
            return result;
        }
        #endregion

        #region kopiere XYZ_DFVSP
        /// <summary>
        /// Rebuilds VorlaufBuchung from the batch info rows, storing the numeric batch id as text
        /// in the third column. An exception leaves the rows added so far and is swallowed.
        /// </summary>
        private void copyProVorlaeufe()
        {
            try
            {
                this.dsLogik.VorlaufBuchung.Clear();
                foreach (DataSetServiceProvider.BuchungsstapelInfoRow currentRow in this.dsLogikSP.BuchungsstapelInfo.Rows)
                {
                    this.dsLogik.VorlaufBuchung.AddVorlaufBuchungRow(
                        currentRow.StapelNr,
                        currentRow.Stapelbezeichnung,
                        currentRow.StapelId.ToString(),
                        currentRow.PeriodeVon,
                        currentRow.PeriodeBis,
                        currentRow.Diktatkuerzel);
                    // Committing after each row leaves every copied row unchanged, so a later
                    // Delete marks it instead of removing it at once.
                    this.dsLogik.AcceptChanges();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Rebuilds BuchungZusatzinfo from the proposal rows. The source system and link are joined
        /// into Info in the same prefix-space-id form that the non-Pro rows use. Errors stop the
        /// copy and are passed on to the caller.
        /// </summary>
        private void copyProBelege()
        {
            try
            {
                this.dsLogik.BuchungZusatzinfo.Clear();
                foreach (DataSetServiceProvider.VorschlagsbuchenRow currentRow in this.dsLogikSP.Vorschlagsbuchen.Rows)
                {
                    // Proposals without a receipt link carry nothing to check and are skipped.
                    if (currentRow.IsBelegLinkNull() || String.IsNullOrEmpty(currentRow.BelegLink))
                    {
                        continue;
                    }
                    // The receipt id goes into the second column and again as BelegId. The empty
                    // last value is the status column that checkBelegIDs fills later.
                    this.dsLogik.BuchungZusatzinfo.AddBuchungZusatzinfoRow(
                        this.getStapelNrSP(currentRow.StapelId),
                        currentRow.BelegId,
                        currentRow.Quellsystem + " " + currentRow.BelegLink, 
                        currentRow.StapelId,
                        currentRow.BelegId,
                        "");
                    this.dsLogik.AcceptChanges();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds Einzelbuchung from the primanota rows, replacing service-provider nulls with 0
        /// or empty strings. An exception stops the copy and is passed on to the caller.
        /// </summary>
        private void copyProBuchungen()
        {
            try
            {
                this.dsLogik.Einzelbuchung.Clear();
                foreach (DataSetServiceProvider.PrimanotaRow currentRow in this.dsLogikSP.Primanota.Rows)
                {
                    // UmsatzSH maps null to S, 72 to H and any other value to an empty string.
                    // analyseBuchungen later shows that empty value as S. Account numbers are
                    // shortened by adjustKtoNr.
                    this.dsLogik.Einzelbuchung.AddEinzelbuchungRow(
                        this.getStapelNrSP(currentRow.StapelId),
                        currentRow.Nr,
                        currentRow.IsBasisUmsatzNull() ? 0 : currentRow.BasisUmsatz,
                        currentRow.IsUmsatzSHNull() ? "S" : (currentRow.UmsatzSH == 72 ? "H" : ""),
                        this.adjustKtoNr(currentRow.KontoNr),
                        this.adjustKtoNr(currentRow.GegenkontoNr),
                        currentRow.Datum,
                        currentRow.IsBelegfeld1Null() ? "" : currentRow.Belegfeld1,
                        currentRow.IsTextNull() ? "" : currentRow.Text,
                        currentRow.IsKost1Null() ? "" : currentRow.Kost1.ToString(),
                        currentRow.IsKost2Null() ? "" : currentRow.Kost2.ToString(),
                        currentRow.IsBuNull() ? "" : currentRow.Bu.ToString(),
                        currentRow.IsBelegfeld2Null() ? "" : currentRow.Belegfeld2,
                        currentRow.IsSkontoNull() ? 0 : currentRow.Skonto,
                        currentRow.IsMenge1WertNull() ? 0 : currentRow.Menge1Wert,
                        currentRow.IsWaehrungNull() ? "" : currentRow.Waehrung,
                        currentRow.IsHerkunftsKzNull() ? "" : currentRow.HerkunftsKz,
                        currentRow.IsEuInformationenNull() ? "" : currentRow.EuInformationen,
                        currentRow.IsUmsatzNull() ? 0 : currentRow.Umsatz,
                        0,
                        "",
                        currentRow.IsKursKontoNull() ? "" : currentRow.KursKonto.ToString(),
                        currentRow.StapelId,
                        currentRow.BelegId,
                        "");
                    this.dsLogik.AcceptChanges();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the general ledger account length from the first VerwaltI row, which readVorlaeufe
        /// loads. Without that row, or on any error, the length stays 4.
        /// </summary>
        private int getSachKtoNrLngSP()
        {
            int laenge = 4;

            try
            {
                if (this.dsLogikSP != null
                    && this.dsLogikSP.VerwaltI != null
                    && this.dsLogikSP.VerwaltI.Count > 0)
                {
                    laenge = this.dsLogikSP.VerwaltI[0].LaengeSachKtoNr;
                }
            }
            catch
            {
                
            }
            return laenge;
        }

        /// <summary>
        /// Shortens an account number to the ledger account length, or one digit more when the
        /// number has an odd digit count. An exception keeps the number unchanged; 0 is returned as
        /// is.
        /// </summary>
        private int adjustKtoNr(int ktoNr)
        {
            int result = ktoNr;

            try
            {
                int laenge = this.getSachKtoNrLngSP();
                if (ktoNr == 0)
                {
                    return 0;
                }
                // With length 4, 12345678 has eight digits and becomes 1234, while 123456789 has
                // nine and becomes 12345. A number shorter than the cut, such as 12, makes
                // Substring throw and is kept as 12.
                if (ktoNr.ToString().Length % 2 == 0)
                {
                    result = int.Parse(ktoNr.ToString().Substring(0, laenge));
                }
                else
                {
                    result = int.Parse(ktoNr.ToString().Substring(0, laenge + 1));
                }
            }
            catch
            {
                
            }

            return result;
        }

        /// <summary>
        /// Linear search for the batch number of a batch id among the loaded batch info rows.
        /// Returns an empty string when readVorlaeufe has not loaded the id or an error occurs.
        /// </summary>
        private string getStapelNrSP(int stapelId)
        {
            string result = "";

            try
            {
                if (this.dsLogikSP != null
                    && this.dsLogikSP.BuchungsstapelInfo != null
                    && result.Equals(""))
                {
                    foreach (DataSetServiceProvider.BuchungsstapelInfoRow currentRow in this.dsLogikSP.BuchungsstapelInfo.Rows)
                    {
                        if (currentRow.StapelId == stapelId)
                        {
                            result = currentRow.StapelNr;
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
            return result;
        }
        #endregion

        #region Service-Provider	
        public bool readVorlaeufe()
        {
            // Returns false after showing the stack trace if reading fails.
            bool result = false;
            try
            {
                if (this.myCRWProject.isProBestand)
                {
                    //Datenbestand API

                    this.myCRWProject.openBRIDALIOConnection(
                        this.datenpfad,
                        this.berater.ToString(), 
                        this.mandant.ToString(), 
                        this.myCRWProject.BeginnWJ.ToString("yyyyMMdd"));
                    // The ledger account length and the batch list are read in one connection.
                    // copyPro methods look up both later, which is why this call has to come
                    // before readBelegIDs and readBuchungen in the Pro path.
                    this.myCRWProject.readServiceProviderVerwaltI(this.dsLogikSP.VerwaltI);
                    this.myCRWProject.readServiceProviderBuchungsstapelInfo(this.dsLogikSP.BuchungsstapelInfo);
                    this.myCRWProject.closeBRIDALIOConnection();
                    // Copies the batch list into VorlaufBuchung, the table the UI shows for
                    // selection.
                    this.copyProVorlaeufe();
                }
                else
                {
                    this.myCRWProject.readVorlaufBuchung(this.dsLogik);
                }
                result = true;
            }
            catch (Exception e)
            {
                this.myCRWProject.closeBRIDALIOConnection();
                MessageBox(e.StackTrace);
            }
            return result;
        }
        #endregion

        #region Allgemeine Methoden

        #region Excel Export
        public bool exportExcel(DataGridView dgv)
        {
            // Starts the spreadsheet application through COM late binding, so no interop assembly
            // is referenced. Start and end are traced.
            bool result = false;
            try
            {
                myCRWProject.appendTrace("Start", "Info");
                // A null type means no COM class is registered for this ProgID. The else branch
                // then shows the KEIN_EXCEL_VORHANDEN message.
                Type typeofExcel = Type.GetTypeFromProgID("Excel.Application");
                object excelApp = (typeofExcel != null) ? Activator.CreateInstance(typeofExcel) : null;
                if (excelApp != null)
                {
                    object workBooks = excelApp.GetType().InvokeMember("Workbooks",
                        BindingFlags.GetProperty, null, excelApp, null);
                    object workBook = workBooks.GetType().InvokeMember("Add",
                        BindingFlags.InvokeMethod, null, workBooks, null);
                    // Getting Sheets with the argument 1 selects the first sheet, whatever its name
                    // in the installed language.
                    object workSheets = workBook.GetType().InvokeMember("Sheets",
                        BindingFlags.GetProperty, null, workBook, new object[] { 1 });
                    object range = workSheets.GetType().InvokeMember("Range",
                        BindingFlags.GetProperty, null, workSheets, new object[] { "A1" });
                    // The grid is copied as tab-separated text through the clipboard and pasted at
                    // A1, so each tab starts a new cell and each line a new row. This replaces
                    // whatever the clipboard held, and Clipboard calls need an STA thread.
                    Clipboard.SetText(DGVToString(dgv));
                    workSheets.GetType().InvokeMember("Paste",
                        BindingFlags.InvokeMethod, null, workSheets, new object[] { range });
                    // Empties the clipboard after pasting, so the exported text does not stay on
                    // it.
                    Clipboard.Clear();
                    excelApp.GetType().InvokeMember("Visible",
                        BindingFlags.SetProperty, null, excelApp, new object[] { true });
                    range = null;
                    workSheets = null;
                    workBook = null;
                    workBooks = null;
                    excelApp = null;
                    result = true;
                }
                else
                {
                    this.MessageBox(MessageIDs.KEIN_EXCEL_VORHANDEN);
                    myCRWProject.appendTrace(MessageIDs.KEIN_EXCEL_VORHANDEN, "Error");
                }
                myCRWProject.appendTrace("End", "Info");
            }
            catch (Exception e)
            {
                this.MessageBox(e.StackTrace);
                myCRWProject.appendTrace(e.ToString(), "Error");
            }

            return result;
        }
        #endregion

        /// <summary>
        /// All four overloads pass straight through to the project's message box methods and return
        /// the button the user chose.
        /// </summary>
        public DialogResult MessageBox(String Message)
        {
            return myCRWProject.MessageBox(Message);
        }
        public DialogResult MessageBox(System.Windows.Forms.IWin32Window owner, String Message)
        {
            return myCRWProject.MessageBox(owner,Message);
        }
        public DialogResult MessageBox(System.Windows.Forms.IWin32Window owner, String Message, System.Windows.Forms.MessageBoxButtons inButtons, System.Windows.Forms.MessageBoxIcon inIcon)
        {
            return myCRWProject.MessageBox(owner, Message, inButtons, inIcon);
        }
        public DialogResult MessageBox(String Message, System.Windows.Forms.MessageBoxButtons inButtons, System.Windows.Forms.MessageBoxIcon inIcon)
        {
            return myCRWProject.MessageBox(Message, inButtons, inIcon);
        }

        #region gain information from bedi-Webservice

        /// <summary>
        /// Asks the web service which of the given ids it does not know. A smart card prompt may
        /// retry the call. Other service errors are rethrown with any error-code suffix removed.
        /// </summary>
        private String[] checkBelegIds(IWin32Window owner, String berater, String mandant, String[] guids)
        {
            // Stays as an array with one empty string only if the service call fails before
            // assigning; every failure path throws, so this value is not returned then.
            String[] result = new String[] { "" };
            try
            {
                if (this.ibwClient == null)
                {
                    this.ibwClient = new IBwWSClient();
                }

                result = this.ibwClient.getNichtvorhandeneBelegIds(berater, mandant, guids);
            }
            catch (BEDIHttpException e)
            {
                // Each OK on the smart card prompt runs the whole call again, so the user can
                // retry as often as needed. Cancel throws an exception with an empty message.
                if (e.Message.Contains("Für diese Aktion wird die SmartCard benötigt"))
                {
                    if (MessageBox(owner, MessageIDs.SMARTCARD_ERFORDERLICH, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        result = this.checkBelegIds(owner, berater, mandant, guids);
                    }
                    else
                    {
                        // Thrown from inside a catch block, so the sibling catch below does not
                        // trace it; it goes straight to the caller.
                        throw new Exception(""); //Aktion Abgebrochen
                    }
                }
                else
                {
                    // Bei Pattern "Fehlercode*" den Teil löschen, ansonsten werfen wir die komplette Fehlermeldung wieder über den Stack. Wenn kein Fehlercode gesetzt ist, ist die letzte Fehlermeldung schon die Fehlermeldung des BediWS.
                    if (Regex.IsMatch(e.Message, "Fehlercode"))
                    {
                        // Cuts the message from Fehlercode to the end of that line. A message such
                        // as Zugriff verweigert Fehlercode 17 becomes Zugriff verweigert followed
                        // by a space.
                        throw new BEDIHttpException(Regex.Replace(e.Message, "Fehlercode.*", ""));
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                // Only exceptions other than BEDIHttpException arrive here and are traced before
                // being rethrown.
                this.myCRWProject.appendTrace(e.Message + "\n" + e.StackTrace, "Error");
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Same retry and error handling as checkBelegIds, but returns the per-status id lists that
        /// checkBelegIDs reads. The empty-message exception on cancel is what checkBelegIDs turns
        /// into its generic error text.
        /// </summary>
        private Dictionary<String, String[]> checkBelegIdsDetailed(IWin32Window owner, String berater, String mandant, String[] guids)
        {
            Dictionary<String, String[]> result = new Dictionary<String, String[]>();
            try
            {
                if (this.ibwClient == null)
                {
                    this.ibwClient = new IBwWSClient();
                }

                // The returned dictionary replaces the empty one; checkBelegIDs expects it to
                // contain all three status keys.
                result = this.ibwClient.getCheckedBelege(berater, mandant, guids);
            }
            catch (BEDIHttpException e)
            {
                if (e.Message.Contains("Für diese Aktion wird die SmartCard benötigt"))
                {
                    if (MessageBox(owner, MessageIDs.SMARTCARD_ERFORDERLICH, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        result = this.checkBelegIdsDetailed(owner, berater, mandant, guids);
                    }
                    else
                    {
                        throw new Exception(""); //Aktion Abgebrochen
                    }
                }
                else
                {
                    // Bei Pattern "Fehlercode*" den Teil löschen, ansonsten werfen wir die komplette Fehlermeldung wieder über den Stack. Wenn kein Fehlercode gesetzt ist, ist die letzte Fehlermeldung schon die Fehlermeldung des BediWS.
                    if (Regex.IsMatch(e.Message, "Fehlercode"))
                    {
                        throw new BEDIHttpException(Regex.Replace(e.Message, "Fehlercode.*", ""));
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                this.myCRWProject.appendTrace(e.Message + "\n" + e.StackTrace, "Error");
                throw e;
            }

            return result;
        }

        /// <summary>
        /// Passes proxy address and credentials to the service client and returns its answer. No
        /// exceptions are caught here.
        /// </summary>
        public bool checkProxy(string proxy, string user, string pw)
        {
            if (this.ibwClient == null)
            {
                this.ibwClient = new IBwWSClient();
            }
            return ibwClient.checkProxy(proxy, user, pw);
        }

        /// <summary>
        /// Checks the component version against the web service. Smart card and error-code handling
        /// follow checkBelegIds; a rejected request becomes an Aktion abgebrochen exception.
        /// </summary>
        public bool checkVersion(IWin32Window owner, String version)
        {
            bool result = false;
            try
            {
                // Strips the V. prefix, so V.1.5.0.0 is sent as 1.5.0.0.
                version = version.Replace("V.", "");
                if (this.ibwClient == null)
                {
                    this.ibwClient = new IBwWSClient();
                }

                result = this.ibwClient.checkVersion(version);
            }
            catch (BEDIHttpException e)
            {
                // A request the client reports as aborted is turned into Aktion abgebrochen, so
                // the caller gets one message for it.
                if (e.Message.Contains("Die Anfrage wurde abgebrochen: Es konnte kein"))
                {
                    throw new Exception("Aktion abgebrochen"); //Aktion Abgebrochen
                }
                else if (e.Message.Contains("Für diese Aktion wird die SmartCard benötigt"))
                {
                    if (MessageBox(owner, MessageIDs.SMARTCARD_ERFORDERLICH, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
                    {
                        version = version.Replace("V.", "");
                        // The version has no V. prefix by now, so the repeated Replace changes
                        // nothing. The recursive call retries after the smart card prompt.
                        result = this.checkVersion(owner, version);
                    }
                    else
                    {
                        throw new Exception("Aktion abgebrochen"); //Aktion Abgebrochen
                    }
                }
                else
                {
                    // Bei Pattern "Fehlercode*" den Teil löschen, ansonsten werfen wir die komplette Fehlermeldung wieder über den Stack. Wenn kein Fehlercode gesetzt ist, ist die letzte Fehlermeldung schon die Fehlermeldung des BediWS.
                    if (Regex.IsMatch(e.Message, "Fehlercode"))
                    {
                        throw new BEDIHttpException(Regex.Replace(e.Message, "Fehlercode.*", ""));
                    }
                    else
                    {
                        throw e;
                    }
                }
            }
            catch (Exception e)
            {
                this.myCRWProject.appendTrace(e.Message + "\n" + e.StackTrace, "Error");
                throw e;
            }

            return result;
        }

        #endregion

        #region DGV and Datatable ToString
        /// <summary>
        /// Export des textuellen Inhaltes eines DataGridViews
        /// </summary>
        private String DGVToString(DataGridView dgv)
        {
            // Produces a header line of column titles and one line per grid row, each value
            // followed by a tab. Cells holding DBNull stay empty; other cells use their formatted
            // display text.
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn dgvColumn in dgv.Columns)
            {
                sb.Append(dgvColumn.HeaderText);
                sb.Append("\t");
            }
            sb.Append(Environment.NewLine);

            foreach (DataGridViewRow dgvRow in dgv.Rows)
            {
                for (int iCell = 0; iCell < dgvRow.Cells.Count; iCell++)
                {
                    // FormattedValue is used so the export shows the same text as the grid, for
                    // example formatted amounts.
                    if (dgvRow.Cells[iCell].Value != DBNull.Value)
                    {
                        sb.Append(dgvRow.Cells[iCell].FormattedValue.ToString());
                    }
                    sb.Append("\t");
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Export des textuellen Inhaltes eines DataTable
        /// </summary>
        private String DataTableToString(DataTable dt)
        {
            // Same layout as DGVToString, but with column names as headers and raw values
            // converted by ToString; DBNull values give empty cells.
            StringBuilder sb = new StringBuilder();
            foreach (DataColumn dtColumn in dt.Columns)
            {
                sb.Append(dtColumn.ColumnName);
                sb.Append("\t");
            }
            sb.Append(Environment.NewLine);
            foreach (DataRow row in dt.Rows)
            {
                foreach (Object o in row.ItemArray)
                {
                    if (o != DBNull.Value)
                    {
                        sb.Append(o.ToString());
                    }
                    sb.Append("\t");
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }
        #endregion
        #endregion
    }
}

/*
 * Typed DataSet of the accounting tables that Logik reads (VorlaufBuchung, BuchungZusatzinfo,
 * Einzelbuchung, MadMpd, VerwaltI), the output table BuchungOutput the forms show, and the four
 * *Temp tables that keep rows of several parameters and data paths side by side. Column names
 * are the database's; the SQL readers build their column lists from them.
 */
using System;
using System.Data;

namespace Logik
{
    /// <summary>
    /// Each nested table type passes its own table name and its columns to the TypedDataTable base,
    /// and each row type reads its values by column name, so the strings in the constructors, the
    /// property getters and the SQL column lists must stay spelled alike.
    /// </summary>
    public class DataSetKaReWe : DataSet
    {
        public DataSetKaReWe()
        {
            // The DataSetName is fixed here, so every instance carries the same name whichever
            // caller creates it.
            this.DataSetName = "DataSetKaReWe";
            // One instance of each of the ten tables is added once per DataSet; the typed
            // properties below find them by name, so the order of these Adds does not change what
            // the properties return.
            this.Tables.Add(new VorlaufBuchungDataTable());
            this.Tables.Add(new BuchungZusatzinfoDataTable());
            this.Tables.Add(new EinzelbuchungDataTable());
            this.Tables.Add(new MadMpdDataTable());
            this.Tables.Add(new VerwaltIDataTable());
            this.Tables.Add(new BuchungOutputDataTable());
            this.Tables.Add(new VerwaltITempDataTable());
            this.Tables.Add(new EinzelbuchungTempDataTable());
            this.Tables.Add(new BuchungZusatzinfoTempDataTable());
            this.Tables.Add(new MadMpdTempDataTable());
        }

        /// <summary>
        /// The lookup uses the table name passed to the base constructor; if that name changed, the
        /// DataTableCollection indexer would find nothing and the property would return null
        /// instead of the table.
        /// </summary>
        public VorlaufBuchungDataTable VorlaufBuchung => (VorlaufBuchungDataTable)this.Tables["VorlaufBuchung"];
        public BuchungZusatzinfoDataTable BuchungZusatzinfo => (BuchungZusatzinfoDataTable)this.Tables["BuchungZusatzinfo"];
        public EinzelbuchungDataTable Einzelbuchung => (EinzelbuchungDataTable)this.Tables["Einzelbuchung"];
        public MadMpdDataTable MadMpd => (MadMpdDataTable)this.Tables["MadMpd"];
        public VerwaltIDataTable VerwaltI => (VerwaltIDataTable)this.Tables["VerwaltI"];
        public BuchungOutputDataTable BuchungOutput => (BuchungOutputDataTable)this.Tables["BuchungOutput"];
        public VerwaltITempDataTable VerwaltITemp => (VerwaltITempDataTable)this.Tables["VerwaltITemp"];
        public EinzelbuchungTempDataTable EinzelbuchungTemp => (EinzelbuchungTempDataTable)this.Tables["EinzelbuchungTemp"];
        public BuchungZusatzinfoTempDataTable BuchungZusatzinfoTemp => (BuchungZusatzinfoTempDataTable)this.Tables["BuchungZusatzinfoTemp"];
        public MadMpdTempDataTable MadMpdTemp => (MadMpdTempDataTable)this.Tables["MadMpdTemp"];

        /// <summary>
        /// The Einzelbuchung columns after the leading ones of a table, in database order.
        /// </summary>
        private static object[] einzelbuchungColumns(params object[] leading)
        {
            // Name and type alternate, so these 25 columns make 50 elements; a column inserted
            // here must also be inserted in the same place in the argument lists of
            // AddEinzelbuchungRow and AddEinzelbuchungTempRow.
            object[] columns = {
                "VorlNr", typeof(string), "Eingabesatznr", typeof(long), "BasisUmsatz", typeof(decimal), "SH", typeof(string),
                "KtoNr", typeof(int), "GegKtoNr", typeof(int), "BelegDatum", typeof(DateTime), "Belegfeld1", typeof(string),
                "Text", typeof(string), "Kostfeld1", typeof(string), "Kostfeld2", typeof(string), "BuFeld", typeof(string),
                "Belegfeld2", typeof(string), "Skonto", typeof(decimal), "Kostmenge", typeof(decimal), "EingegWaehrung", typeof(string),
                "HerkunftKZ", typeof(string), "EuLand", typeof(string), "EingegUmsatz", typeof(decimal), "EuStsatz2Nks", typeof(int),
                "EuUStid", typeof(string), "FwEuroKurs6Nks", typeof(string), "StapelId", typeof(int), "BelegId", typeof(int),
                "BediStatus", typeof(string) };
            // With no leading arguments the result has 0 + 50 elements and equals the shared list;
            // for the Temp table, Parameter and Datenpfad add 4 elements, giving 54.
            object[] result = new object[leading.Length + columns.Length];
            // The leading pairs are copied first so the extra key columns come before VorlNr,
            // matching the order in which AddEinzelbuchungTempRow hands over its values.
            leading.CopyTo(result, 0);
            columns.CopyTo(result, leading.Length);
            return result;
        }

        #region VorlaufBuchung
        /// <summary>
        /// Holds one row per Vorlauf with its number, description, id, date range and Diktatkürzel,
        /// and is the only table besides BuchungOutput that sets captions.
        /// </summary>
        public class VorlaufBuchungDataTable : TypedDataTable<VorlaufBuchungRow>
        {
            public VorlaufBuchungDataTable()
                : base("VorlaufBuchung", "VorlNr", typeof(string), "Bezeichnung", typeof(string), "VorlaufId", typeof(string),
                       "DatumVon", typeof(DateTime), "DatumBis", typeof(DateTime), "Diktatkuerzel", typeof(string))
            {
                // Captions go in column order, one per column: VorlNr is shown as Stapel and
                // VorlaufId as Stapel-Id, the others keep a readable form of their names.
                setCaptions("Stapel", "Bezeichnung", "Stapel-Id", "Datum von", "Datum bis", "Diktatkürzel");
            }

            public VorlaufBuchungRow AddVorlaufBuchungRow(string VorlNr, string Bezeichnung, string VorlaufId, DateTime DatumVon, DateTime DatumBis, string Diktatkuerzel)
            {
                // Values are handed on positionally, so the parameter order has to match the
                // column order declared in the constructor above.
                return addRow(VorlNr, Bezeichnung, VorlaufId, DatumVon, DatumBis, Diktatkuerzel);
            }
        }

        /// <summary>
        /// The row type declares no typed getters, so its values are reached only through the
        /// members it inherits.
        /// </summary>
        public class VorlaufBuchungRow : TypedDataRow
        {
            internal VorlaufBuchungRow(DataRowBuilder rb) : base(rb) { }
        }
        #endregion

        #region BuchungZusatzinfo
        /// <summary>
        /// Carries additional text per booking, keyed by VorlNr and Bs_zl and optionally by
        /// StapelId and BelegId; Typ is declared as a column here but has no accessor on the row
        /// type.
        /// </summary>
        public class BuchungZusatzinfoDataTable : TypedDataTable<BuchungZusatzinfoRow>
        {
            public BuchungZusatzinfoDataTable()
                : base("BuchungZusatzinfo", "VorlNr", typeof(string), "Bs_zl", typeof(long), "Info", typeof(string),
                       "StapelId", typeof(int), "BelegId", typeof(int), "Typ", typeof(string))
            {
            }

            /// <summary>
            /// Each column property looks the column up by name on every call rather than caching
            /// it.
            /// </summary>
            public DataColumn VorlNrColumn => this.Columns["VorlNr"];
            public DataColumn Bs_zlColumn => this.Columns["Bs_zl"];
            public DataColumn InfoColumn => this.Columns["Info"];
            public DataColumn StapelIdColumn => this.Columns["StapelId"];
            public DataColumn BelegIdColumn => this.Columns["BelegId"];
            public DataColumn TypColumn => this.Columns["Typ"];

            /// <summary>
            /// Six values in column order: VorlNr, Bs_zl, Info, StapelId, BelegId, Typ.
            /// </summary>
            public BuchungZusatzinfoRow AddBuchungZusatzinfoRow(string VorlNr, long Bs_zl, string Info, int StapelId, int BelegId, string Typ)
            {
                return addRow(VorlNr, Bs_zl, Info, StapelId, BelegId, Typ);
            }
        }

        public class BuchungZusatzinfoRow : TypedDataRow
        {
            internal BuchungZusatzinfoRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// The getters go through the base get&lt;T&gt; by name; IsStapelIdNull and
            /// IsBelegIdNull let a caller test for DBNull before reading those int columns.
            /// </summary>
            public string VorlNr => get<string>("VorlNr");
            public long Bs_zl => get<long>("Bs_zl");
            public string Info => get<string>("Info");
            public int StapelId => get<int>("StapelId");
            public int BelegId => get<int>("BelegId");
            public bool IsStapelIdNull() { return this.IsNull("StapelId"); }
            public bool IsBelegIdNull() { return this.IsNull("BelegId"); }
        }
        #endregion

        #region Einzelbuchung
        /// <summary>
        /// Built from the shared column list with no leading columns, so it has exactly the 25
        /// Einzelbuchung columns.
        /// </summary>
        public class EinzelbuchungDataTable : TypedDataTable<EinzelbuchungRow>
        {
            public EinzelbuchungDataTable()
                : base("Einzelbuchung", einzelbuchungColumns())
            {
            }

            public DataColumn VorlNrColumn => this.Columns["VorlNr"];
            public DataColumn StapelIdColumn => this.Columns["StapelId"];
            public DataColumn BelegIdColumn => this.Columns["BelegId"];
            public DataColumn BediStatusColumn => this.Columns["BediStatus"];

            /// <summary>
            /// NewRow only creates a detached row with this table's schema; it joins the table only
            /// after AddEinzelbuchungRow(row). The cast requires the table to create rows of type
            /// EinzelbuchungRow.
            /// </summary>
            public EinzelbuchungRow NewEinzelbuchungRow()
            {
                return (EinzelbuchungRow)this.NewRow();
            }

            /// <summary>
            /// DataRowCollection.Add rejects a row that already belongs to this or another table,
            /// so each row from NewEinzelbuchungRow can be added only once.
            /// </summary>
            public void AddEinzelbuchungRow(EinzelbuchungRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// Takes all 25 values in the order of einzelbuchungColumns; two adjacent parameters of
            /// the same type, such as KtoNr and GegKtoNr, would be stored swapped without any error
            /// if passed in the wrong order.
            /// </summary>
            public EinzelbuchungRow AddEinzelbuchungRow(string VorlNr, long Eingabesatznr, decimal BasisUmsatz, string SH, int KtoNr, int GegKtoNr,
                DateTime BelegDatum, string Belegfeld1, string Text, string Kostfeld1, string Kostfeld2, string BuFeld, string Belegfeld2,
                decimal Skonto, decimal Kostmenge, string EingegWaehrung, string HerkunftKZ, string EuLand, decimal EingegUmsatz,
                int EuStsatz2Nks, string EuUStid, string FwEuroKurs6Nks, int StapelId, int BelegId, string BediStatus)
            {
                // The values go to the base addRow in the same sequence as the columns; the
                // returned row is the one just added.
                return addRow(VorlNr, Eingabesatznr, BasisUmsatz, SH, KtoNr, GegKtoNr, BelegDatum, Belegfeld1, Text, Kostfeld1, Kostfeld2,
                    BuFeld, Belegfeld2, Skonto, Kostmenge, EingegWaehrung, HerkunftKZ, EuLand, EingegUmsatz, EuStsatz2Nks, EuUStid,
                    FwEuroKurs6Nks, StapelId, BelegId, BediStatus);
            }
        }

        /// <summary>
        /// Also the base of EinzelbuchungTempRow, whose table has the same columns after Parameter
        /// and Datenpfad.
        /// </summary>
        public class EinzelbuchungRow : TypedDataRow
        {
            /// <summary>
            /// The constructor is internal and takes a DataRowBuilder, so rows come from the
            /// table's NewRow or addRow, not from outside code.
            /// </summary>
            internal EinzelbuchungRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Every getter reads by the column name from einzelbuchungColumns, which is why
            /// EinzelbuchungTempRow can inherit them unchanged even though its table puts two
            /// columns in front.
            /// </summary>
            public string VorlNr => get<string>("VorlNr");
            public long Eingabesatznr => get<long>("Eingabesatznr");
            public decimal BasisUmsatz => get<decimal>("BasisUmsatz");
            public string SH => get<string>("SH");
            public int KtoNr => get<int>("KtoNr");
            public int GegKtoNr => get<int>("GegKtoNr");
            public DateTime BelegDatum => get<DateTime>("BelegDatum");
            public string Belegfeld1 => get<string>("Belegfeld1");
            public string Text => get<string>("Text");
            public string Kostfeld1 => get<string>("Kostfeld1");
            public string Kostfeld2 => get<string>("Kostfeld2");
            public string BuFeld => get<string>("BuFeld");
            public string Belegfeld2 => get<string>("Belegfeld2");
            public decimal Skonto => get<decimal>("Skonto");
            public decimal Kostmenge => get<decimal>("Kostmenge");
            public string EingegWaehrung => get<string>("EingegWaehrung");
            public string HerkunftKZ => get<string>("HerkunftKZ");
            public string EuLand => get<string>("EuLand");
            public decimal EingegUmsatz => get<decimal>("EingegUmsatz");
            public int EuStsatz2Nks => get<int>("EuStsatz2Nks");
            public string EuUStid => get<string>("EuUStid");
            public string FwEuroKurs6Nks => get<string>("FwEuroKurs6Nks");
            public int StapelId => get<int>("StapelId");
            public int BelegId => get<int>("BelegId");
            public string BediStatus => get<string>("BediStatus");
            /// <summary>
            /// Only these six columns have a null test; the other getters offer no such check
            /// before get&lt;T&gt; is called.
            /// </summary>
            public bool IsEingabesatznrNull() { return this.IsNull("Eingabesatznr"); }
            public bool IsBasisUmsatzNull() { return this.IsNull("BasisUmsatz"); }
            public bool IsKostmengeNull() { return this.IsNull("Kostmenge"); }
            public bool IsEingegUmsatzNull() { return this.IsNull("EingegUmsatz"); }
            public bool IsStapelIdNull() { return this.IsNull("StapelId"); }
            public bool IsBelegIdNull() { return this.IsNull("BelegId"); }
        }
        #endregion

        #region MadMpd
        /// <summary>
        /// One row per Mandant record with short name, fiscal year start and end and the base
        /// currency code.
        /// </summary>
        public class MadMpdDataTable : TypedDataTable<MadMpdRow>
        {
            public MadMpdDataTable()
                : base("MadMpd", "NameKurz", typeof(string), "BeginnWJ", typeof(DateTime), "EndeWJ", typeof(DateTime), "BasisWkz", typeof(string))
            {
            }

            /// <summary>
            /// BasisWkz is the only column of this table exposed as a DataColumn property.
            /// </summary>
            public DataColumn BasisWkzColumn => this.Columns["BasisWkz"];

            public MadMpdRow AddMadMpdRow(string NameKurz, DateTime BeginnWJ, DateTime EndeWJ, string BasisWkz)
            {
                return addRow(NameKurz, BeginnWJ, EndeWJ, BasisWkz);
            }
        }

        public class MadMpdRow : TypedDataRow
        {
            internal MadMpdRow(DataRowBuilder rb) : base(rb) { }

            public string NameKurz => get<string>("NameKurz");
            public DateTime BeginnWJ => get<DateTime>("BeginnWJ");
            public DateTime EndeWJ => get<DateTime>("EndeWJ");
            public string BasisWkz => get<string>("BasisWkz");
        }
        #endregion

        #region VerwaltI
        /// <summary>
        /// Key data per entry: Zmsd_nr, name, Bnr, Mnr, year and fiscal year start; the Temp
        /// counterpart names the first int column Zmsds_nr, so code that copies between the two
        /// tables has to map that name.
        /// </summary>
        public class VerwaltIDataTable : TypedDataTable<VerwaltIRow>
        {
            public VerwaltIDataTable()
                : base("VerwaltI", "Zmsd_nr", typeof(int), "Name", typeof(string), "Bnr", typeof(int), "Mnr", typeof(int),
                       "Jahr", typeof(int), "BeginnWJ", typeof(DateTime))
            {
            }

            /// <summary>
            /// Six values in column order; Bnr and Mnr are both int, so their order matters and is
            /// not checked.
            /// </summary>
            public VerwaltIRow AddVerwaltIRow(int Zmsd_nr, string Name, int Bnr, int Mnr, int Jahr, DateTime BeginnWJ)
            {
                return addRow(Zmsd_nr, Name, Bnr, Mnr, Jahr, BeginnWJ);
            }
        }

        public class VerwaltIRow : TypedDataRow
        {
            internal VerwaltIRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Read-only getters; the table's values are set only when a row is added.
            /// </summary>
            public int Zmsd_nr => get<int>("Zmsd_nr");
            public string Name => get<string>("Name");
            public int Bnr => get<int>("Bnr");
            public int Mnr => get<int>("Mnr");
            public int Jahr => get<int>("Jahr");
            public DateTime BeginnWJ => get<DateTime>("BeginnWJ");
        }
        #endregion

        #region BuchungOutput
        /// <summary>
        /// The first column is named Vorlauf in the table and reached through the Stapel property;
        /// the captions are the headers the forms show.
        /// </summary>
        public class BuchungOutputDataTable : TypedDataTable<BuchungOutputRow>
        {
            /// <summary>
            /// Holds the rows the forms show: amounts such as Umsatz, Skonto, KOSTMenge,
            /// BasiswUmsatz and Kurs are typed string, so they are formatted before they are
            /// stored, while Nr, Gegenkonto, Konto and Datum keep numeric and date types.
            /// </summary>
            public BuchungOutputDataTable()
                : base("BuchungOutput", "Vorlauf", typeof(string), "Nr", typeof(long), "WKZ", typeof(string), "Umsatz", typeof(string),
                       "SH", typeof(string), "BU", typeof(string), "Gegenkonto", typeof(int), "Belegfeld1", typeof(string),
                       "Belegfeld2", typeof(string), "Datum", typeof(DateTime), "Konto", typeof(int), "KOST1", typeof(string),
                       "KOST2", typeof(string), "KOSTMenge", typeof(string), "Skonto", typeof(string), "Buchungstext", typeof(string),
                       "EUInformationen", typeof(string), "BasisWKZ", typeof(string), "BasiswUmsatz", typeof(string), "Kurs", typeof(string),
                       "ZI", typeof(string), "HK", typeof(string), "Belegsystem", typeof(string), "BediStatus", typeof(string))
            {
                // 24 captions for 24 columns, in the same order; Vorlauf is shown as Stapel and
                // BediStatus as Status, so a caption added or moved here must follow its column.
                setCaptions("Stapel", "Nr", "WKZ", "Umsatz", "S/H", "BU", "Gegenkonto", "Belegfeld1", "Belegfeld2", "Datum", "Konto",
                    "KOST1", "KOST2", "KOST-Menge", "Skonto", "Buchungstext", "EU-Informationen", "Basis-WKZ", "Basisumsatz", "Kurs",
                    "ZI", "HK", "Belegsystem", "Status");
            }

            /// <summary>
            /// StapelColumn returns the column named Vorlauf; code looking for a column named
            /// Stapel would not find it.
            /// </summary>
            public DataColumn StapelColumn => this.Columns["Vorlauf"];
            public DataColumn BelegsystemColumn => this.Columns["Belegsystem"];

            /// <summary>
            /// The detached row can be filled through the setters below and then passed to
            /// AddBuchungOutputRow(row); the cast requires the table to create BuchungOutputRow
            /// instances.
            /// </summary>
            public BuchungOutputRow NewBuchungOutputRow()
            {
                return (BuchungOutputRow)this.NewRow();
            }

            public void AddBuchungOutputRow(BuchungOutputRow row)
            {
                this.Rows.Add(row);
            }

            /// <summary>
            /// The first parameter Stapel fills the Vorlauf column; all 24 values go to addRow in
            /// column order.
            /// </summary>
            public BuchungOutputRow AddBuchungOutputRow(string Stapel, long Nr, string WKZ, string Umsatz, string SH, string BU, int Gegenkonto,
                string Belegfeld1, string Belegfeld2, DateTime Datum, int Konto, string KOST1, string KOST2, string KOSTMenge, string Skonto,
                string Buchungstext, string EUInformationen, string BasisWKZ, string BasiswUmsatz, string Kurs, string ZI, string HK,
                string Belegsystem, string BediStatus)
            {
                return addRow(Stapel, Nr, WKZ, Umsatz, SH, BU, Gegenkonto, Belegfeld1, Belegfeld2, Datum, Konto, KOST1, KOST2, KOSTMenge,
                    Skonto, Buchungstext, EUInformationen, BasisWKZ, BasiswUmsatz, Kurs, ZI, HK, Belegsystem, BediStatus);
            }
        }

        public class BuchungOutputRow : TypedDataRow
        {
            internal BuchungOutputRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Unlike the input rows, these properties have setters that write through the DataRow
            /// indexer by column name, which lets the output rows be built field by field after
            /// NewBuchungOutputRow.
            /// </summary>
            public string Stapel { get => get<string>("Vorlauf"); set => this["Vorlauf"] = value; }
            public long Nr { get => get<long>("Nr"); set => this["Nr"] = value; }
            public string WKZ { get => get<string>("WKZ"); set => this["WKZ"] = value; }
            public string Umsatz { get => get<string>("Umsatz"); set => this["Umsatz"] = value; }
            public string SH { get => get<string>("SH"); set => this["SH"] = value; }
            public string BU { get => get<string>("BU"); set => this["BU"] = value; }
            public int Gegenkonto { get => get<int>("Gegenkonto"); set => this["Gegenkonto"] = value; }
            public string Belegfeld1 { get => get<string>("Belegfeld1"); set => this["Belegfeld1"] = value; }
            public string Belegfeld2 { get => get<string>("Belegfeld2"); set => this["Belegfeld2"] = value; }
            public DateTime Datum { get => get<DateTime>("Datum"); set => this["Datum"] = value; }
            public int Konto { get => get<int>("Konto"); set => this["Konto"] = value; }
            public string KOST1 { get => get<string>("KOST1"); set => this["KOST1"] = value; }
            public string KOST2 { get => get<string>("KOST2"); set => this["KOST2"] = value; }
            public string KOSTMenge { get => get<string>("KOSTMenge"); set => this["KOSTMenge"] = value; }
            public string Skonto { get => get<string>("Skonto"); set => this["Skonto"] = value; }
            public string Buchungstext { get => get<string>("Buchungstext"); set => this["Buchungstext"] = value; }
            public string EUInformationen { get => get<string>("EUInformationen"); set => this["EUInformationen"] = value; }
            public string BasisWKZ { get => get<string>("BasisWKZ"); set => this["BasisWKZ"] = value; }
            public string BasiswUmsatz { get => get<string>("BasiswUmsatz"); set => this["BasiswUmsatz"] = value; }
            public string Kurs { get => get<string>("Kurs"); set => this["Kurs"] = value; }
            public string ZI { get => get<string>("ZI"); set => this["ZI"] = value; }
            public string HK { get => get<string>("HK"); set => this["HK"] = value; }
            public string Belegsystem { get => get<string>("Belegsystem"); set => this["Belegsystem"] = value; }
            public string BediStatus { get => get<string>("BediStatus"); set => this["BediStatus"] = value; }
            /// <summary>
            /// IsStapelNull tests the Vorlauf column, following the same name mapping as the Stapel
            /// property.
            /// </summary>
            public bool IsStapelNull() { return this.IsNull("Vorlauf"); }
            public bool IsNrNull() { return this.IsNull("Nr"); }
            public bool IsWKZNull() { return this.IsNull("WKZ"); }
            public bool IsUmsatzNull() { return this.IsNull("Umsatz"); }
            public bool IsSHNull() { return this.IsNull("SH"); }
            public bool IsBUNull() { return this.IsNull("BU"); }
            public bool IsGegenkontoNull() { return this.IsNull("Gegenkonto"); }
            public bool IsBelegfeld1Null() { return this.IsNull("Belegfeld1"); }
            public bool IsBelegfeld2Null() { return this.IsNull("Belegfeld2"); }
            public bool IsDatumNull() { return this.IsNull("Datum"); }
            public bool IsKontoNull() { return this.IsNull("Konto"); }
            public bool IsKOST1Null() { return this.IsNull("KOST1"); }
            public bool IsKOST2Null() { return this.IsNull("KOST2"); }
            public bool IsKOSTMengeNull() { return this.IsNull("KOSTMenge"); }
            public bool IsSkontoNull() { return this.IsNull("Skonto"); }
            public bool IsBuchungstextNull() { return this.IsNull("Buchungstext"); }
            public bool IsEUInformationenNull() { return this.IsNull("EUInformationen"); }
            public bool IsBasisWKZNull() { return this.IsNull("BasisWKZ"); }
            public bool IsBasiswUmsatzNull() { return this.IsNull("BasiswUmsatz"); }
            public bool IsKursNull() { return this.IsNull("Kurs"); }
            public bool IsZINull() { return this.IsNull("ZI"); }
            public bool IsHKNull() { return this.IsNull("HK"); }
            public bool IsBelegsystemNull() { return this.IsNull("Belegsystem"); }
        }
        #endregion

        #region Temp-Tabellen
        /// <summary>
        /// Like VerwaltI, but the first two columns Parameter and Datenpfad tell which start
        /// parameter and data path each row was read for, so rows of several runs can sit in one
        /// table.
        /// </summary>
        public class VerwaltITempDataTable : TypedDataTable<VerwaltITempRow>
        {
            public VerwaltITempDataTable()
                : base("VerwaltITemp", "Parameter", typeof(string), "Datenpfad", typeof(string), "Zmsds_nr", typeof(int), "Name", typeof(string),
                       "Bnr", typeof(int), "Mnr", typeof(int), "Jahr", typeof(int), "BeginnWJ", typeof(DateTime))
            {
            }

            /// <summary>
            /// Parameter and Datenpfad come first, then the six VerwaltI values in the order of
            /// this table's columns.
            /// </summary>
            public VerwaltITempRow AddVerwaltITempRow(string Parameter, string Datenpfad, int Zmsds_nr, string Name, int Bnr, int Mnr, int Jahr, DateTime BeginnWJ)
            {
                return addRow(Parameter, Datenpfad, Zmsds_nr, Name, Bnr, Mnr, Jahr, BeginnWJ);
            }
        }

        /// <summary>
        /// Exposes Datenpfad and the VerwaltI values as getters, each read by its column name.
        /// </summary>
        public class VerwaltITempRow : TypedDataRow
        {
            internal VerwaltITempRow(DataRowBuilder rb) : base(rb) { }

            public string Datenpfad => get<string>("Datenpfad");
            public int Zmsds_nr => get<int>("Zmsds_nr");
            public string Name => get<string>("Name");
            public int Bnr => get<int>("Bnr");
            public int Mnr => get<int>("Mnr");
            public int Jahr => get<int>("Jahr");
            public DateTime BeginnWJ => get<DateTime>("BeginnWJ");
        }

        /// <summary>
        /// Gets the 25 Einzelbuchung columns behind the two leading pairs Parameter and Datenpfad,
        /// 27 columns in all.
        /// </summary>
        public class EinzelbuchungTempDataTable : TypedDataTable<EinzelbuchungTempRow>
        {
            public EinzelbuchungTempDataTable()
                : base("EinzelbuchungTemp", einzelbuchungColumns("Parameter", typeof(string), "Datenpfad", typeof(string)))
            {
            }

            /// <summary>
            /// Parameter, Datenpfad, VorlNr and Eingabesatznr are the columns exposed as DataColumn
            /// properties for this table.
            /// </summary>
            public DataColumn ParameterColumn => this.Columns["Parameter"];
            public DataColumn DatenpfadColumn => this.Columns["Datenpfad"];
            public DataColumn VorlNrColumn => this.Columns["VorlNr"];
            public DataColumn EingabesatznrColumn => this.Columns["Eingabesatznr"];

            /// <summary>
            /// 27 values: the two key strings first, then the Einzelbuchung values in the order of
            /// einzelbuchungColumns.
            /// </summary>
            public EinzelbuchungTempRow AddEinzelbuchungTempRow(string Parameter, string Datenpfad, string VorlNr, long Eingabesatznr, decimal BasisUmsatz,
                string SH, int KtoNr, int GegKtoNr, DateTime BelegDatum, string Belegfeld1, string Text, string Kostfeld1, string Kostfeld2,
                string BuFeld, string Belegfeld2, decimal Skonto, decimal Kostmenge, string EingegWaehrung, string HerkunftKZ, string EuLand,
                decimal EingegUmsatz, int EuStsatz2Nks, string EuUStid, string FwEuroKurs6Nks, int StapelId, int BelegId, string BediStatus)
            {
                return addRow(Parameter, Datenpfad, VorlNr, Eingabesatznr, BasisUmsatz, SH, KtoNr, GegKtoNr, BelegDatum, Belegfeld1, Text,
                    Kostfeld1, Kostfeld2, BuFeld, Belegfeld2, Skonto, Kostmenge, EingegWaehrung, HerkunftKZ, EuLand, EingegUmsatz,
                    EuStsatz2Nks, EuUStid, FwEuroKurs6Nks, StapelId, BelegId, BediStatus);
            }
        }

        /// <summary>
        /// Derives from EinzelbuchungRow, so all 25 getters and null tests work on this table
        /// because the shared column names are unchanged.
        /// </summary>
        public class EinzelbuchungTempRow : EinzelbuchungRow
        {
            internal EinzelbuchungTempRow(DataRowBuilder rb) : base(rb) { }
        }

        /// <summary>
        /// BuchungZusatzinfo prefixed by Parameter and Datenpfad; this table has no Typ column.
        /// </summary>
        public class BuchungZusatzinfoTempDataTable : TypedDataTable<BuchungZusatzinfoTempRow>
        {
            public BuchungZusatzinfoTempDataTable()
                : base("BuchungZusatzinfoTemp", "Parameter", typeof(string), "Datenpfad", typeof(string), "VorlNr", typeof(string),
                       "Bs_zl", typeof(long), "Info", typeof(string), "StapelId", typeof(int), "BelegId", typeof(int))
            {
            }

            public DataColumn VorlNrColumn => this.Columns["VorlNr"];
            public DataColumn Bs_zlColumn => this.Columns["Bs_zl"];

            /// <summary>
            /// Seven values: Parameter, Datenpfad, then VorlNr, Bs_zl, Info, StapelId and BelegId.
            /// </summary>
            public BuchungZusatzinfoTempRow AddBuchungZusatzinfoTempRow(string Parameter, string Datenpfad, string VorlNr, long Bs_zl, string Info, int StapelId, int BelegId)
            {
                return addRow(Parameter, Datenpfad, VorlNr, Bs_zl, Info, StapelId, BelegId);
            }
        }

        /// <summary>
        /// Inherits the BuchungZusatzinfo getters, which all name columns this table also has, and
        /// adds Parameter and Datenpfad.
        /// </summary>
        public class BuchungZusatzinfoTempRow : BuchungZusatzinfoRow
        {
            internal BuchungZusatzinfoTempRow(DataRowBuilder rb) : base(rb) { }

            public string Parameter => get<string>("Parameter");
            public string Datenpfad => get<string>("Datenpfad");
        }

        /// <summary>
        /// MadMpd prefixed by Parameter and Datenpfad, with the same four data columns.
        /// </summary>
        public class MadMpdTempDataTable : TypedDataTable<MadMpdTempRow>
        {
            public MadMpdTempDataTable()
                : base("MadMpdTemp", "Parameter", typeof(string), "Datenpfad", typeof(string), "NameKurz", typeof(string),
                       "BeginnWJ", typeof(DateTime), "EndeWJ", typeof(DateTime), "BasisWkz", typeof(string))
            {
            }

            public MadMpdTempRow AddMadMpdTempRow(string Parameter, string Datenpfad, string NameKurz, DateTime BeginnWJ, DateTime EndeWJ, string BasisWkz)
            {
                return addRow(Parameter, Datenpfad, NameKurz, BeginnWJ, EndeWJ, BasisWkz);
            }
        }

        /// <summary>
        /// Inherits NameKurz, BeginnWJ, EndeWJ and BasisWkz from MadMpdRow and adds a getter for
        /// Parameter.
        /// </summary>
        public class MadMpdTempRow : MadMpdRow
        {
            internal MadMpdTempRow(DataRowBuilder rb) : base(rb) { }

            public string Parameter => get<string>("Parameter");
        }
        #endregion
    }
}

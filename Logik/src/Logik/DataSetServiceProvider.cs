/*
 * Typed DataSet of the service provider's answers: VerwaltI (Context/GetBmj), BuchungsstapelInfo
 * (BuchungsstapelInfo/GetAuswahlList), Primanota (Primanota/GetList) and Vorschlagsbuchen
 * (Vorschlagsbuchen/GetBelegVerweis). The column names are those of the commands' ColumnLists.
 */
using System;
using System.Data;

namespace Logik
{
    /// <summary>
    /// Each of the four tables is built in the constructor with fixed column names and types, and
    /// the typed properties find them again by table name, so a table's name in its base
    /// constructor call and in its property must stay the same.
    /// </summary>
    public class DataSetServiceProvider : DataSet
    {
        /// <summary>
        /// Tables are added in the order VerwaltI, BuchungsstapelInfo, Primanota, Vorschlagsbuchen,
        /// so Tables[0] to Tables[3] follow that order; every table starts empty.
        /// </summary>
        public DataSetServiceProvider()
        {
            this.DataSetName = "DataSetServiceProvider";
            this.Tables.Add(new VerwaltIDataTable());
            this.Tables.Add(new BuchungsstapelInfoDataTable());
            this.Tables.Add(new PrimanotaDataTable());
            this.Tables.Add(new VorschlagsbuchenDataTable());
        }

        /// <summary>
        /// Tables[name] gives null when no table has that name, and the cast then passes the null
        /// through; a table of another class under the same name makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public VerwaltIDataTable VerwaltI => (VerwaltIDataTable)this.Tables["VerwaltI"];
        public BuchungsstapelInfoDataTable BuchungsstapelInfo => (BuchungsstapelInfoDataTable)this.Tables["BuchungsstapelInfo"];
        public PrimanotaDataTable Primanota => (PrimanotaDataTable)this.Tables["Primanota"];
        public VorschlagsbuchenDataTable Vorschlagsbuchen => (VorschlagsbuchenDataTable)this.Tables["Vorschlagsbuchen"];

        #region VerwaltI
        /// <summary>
        /// Nine columns in the order given, which is also the order of a row's ItemArray; the base
        /// constructor reads its arguments as name and type pairs.
        /// </summary>
        public class VerwaltIDataTable : TypedDataTable<VerwaltIRow>
        {
            public VerwaltIDataTable()
                : base("VerwaltI", "ZmsdNr", typeof(int), "Name", typeof(string), "BeraterNr", typeof(int), "MandantenNr", typeof(int),
                       "Jahr", typeof(int), "WjBeginn", typeof(DateTime), "WjEnde", typeof(DateTime), "Basiswaehrung", typeof(string),
                       "LaengeSachKtoNr", typeof(int))
            {
            }
        }

        public class VerwaltIRow : TypedDataRow
        {
            /// <summary>
            /// Rows are created only through the table: TypedDataTable.NewRowFromBuilder finds this
            /// non-public constructor by reflection with a single DataRowBuilder argument, so that
            /// parameter list must stay as it is.
            /// </summary>
            internal VerwaltIRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// get&lt;T&gt; throws StrongTypingException when the cell is DBNull and otherwise
            /// unboxes the value, so T must be exactly the column's type, int here; the other eight
            /// columns have no typed getter and are reached only through the DataRow indexer.
            /// </summary>
            public int LaengeSachKtoNr => get<int>("LaengeSachKtoNr");
        }
        #endregion

        #region BuchungsstapelInfo
        /// <summary>
        /// Twelve columns; LfdNr, Stapelkategorie, Unterkategorie and BereichsNr are short, so a
        /// typed getter for them would need get&lt;short&gt;, because unboxing an Int16 as int
        /// throws InvalidCastException.
        /// </summary>
        public class BuchungsstapelInfoDataTable : TypedDataTable<BuchungsstapelInfoRow>
        {
            public BuchungsstapelInfoDataTable()
                : base("BuchungsstapelInfo", "StapelId", typeof(int), "Stapelbezeichnung", typeof(string), "PeriodeVon", typeof(DateTime),
                       "PeriodeBis", typeof(DateTime), "Diktatkuerzel", typeof(string), "WjMonatEnde", typeof(DateTime), "LfdNr", typeof(short),
                       "Stapelkategorie", typeof(short), "Unterkategorie", typeof(short), "Stapelinhaltsart", typeof(string),
                       "BereichsNr", typeof(short), "StapelNr", typeof(string))
            {
            }
        }

        public class BuchungsstapelInfoRow : TypedDataRow
        {
            internal BuchungsstapelInfoRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Reading StapelId on a row whose StapelId is DBNull throws StrongTypingException;
            /// IsStapelIdNull lets callers test first.
            /// </summary>
            public int StapelId => get<int>("StapelId");
            public string Stapelbezeichnung => get<string>("Stapelbezeichnung");
            /// <summary>
            /// PeriodeVon and PeriodeBis have no Is...Null companion, so reading either on a DBNull
            /// cell throws; DataRow.IsNull with the column name is the test to use first.
            /// </summary>
            public DateTime PeriodeVon => get<DateTime>("PeriodeVon");
            public DateTime PeriodeBis => get<DateTime>("PeriodeBis");
            public string Diktatkuerzel => get<string>("Diktatkuerzel");
            public string StapelNr => get<string>("StapelNr");
            public bool IsStapelIdNull() { return this.IsNull("StapelId"); }
        }
        #endregion

        #region Primanota
        /// <summary>
        /// Twenty-three columns, each with a typed getter below; Umsatz, Menge1Wert, Skonto,
        /// BasisUmsatz and KursKonto are decimal, and UmsatzSH is held as an int.
        /// </summary>
        public class PrimanotaDataTable : TypedDataTable<PrimanotaRow>
        {
            public PrimanotaDataTable()
                : base("Primanota", "StapelId", typeof(int), "BelegId", typeof(int), "Nr", typeof(int), "Waehrung", typeof(string),
                       "Umsatz", typeof(decimal), "UmsatzSH", typeof(int), "Bu", typeof(int), "GegenkontoNr", typeof(int),
                       "Belegfeld1", typeof(string), "Belegfeld2", typeof(string), "Datum", typeof(DateTime), "KontoNr", typeof(int),
                       "Kost1", typeof(string), "Kost2", typeof(string), "Menge1Wert", typeof(decimal), "Skonto", typeof(decimal),
                       "Text", typeof(string), "EuInformationen", typeof(string), "WkzBasis", typeof(string), "BasisUmsatz", typeof(decimal),
                       "KursKonto", typeof(decimal), "ZI", typeof(int), "HerkunftsKz", typeof(string))
            {
            }
        }

        public class PrimanotaRow : TypedDataRow
        {
            internal PrimanotaRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// StapelId, BelegId and Datum have no Is...Null companion, unlike the other columns of
            /// this row, so reading them on a DBNull cell throws StrongTypingException; callers
            /// test with DataRow.IsNull and the column name.
            /// </summary>
            public int StapelId => get<int>("StapelId");
            public int BelegId => get<int>("BelegId");
            public int Nr => get<int>("Nr");
            public string Waehrung => get<string>("Waehrung");
            public decimal Umsatz => get<decimal>("Umsatz");
            public int UmsatzSH => get<int>("UmsatzSH");
            public int Bu => get<int>("Bu");
            public int GegenkontoNr => get<int>("GegenkontoNr");
            public string Belegfeld1 => get<string>("Belegfeld1");
            public string Belegfeld2 => get<string>("Belegfeld2");
            public DateTime Datum => get<DateTime>("Datum");
            public int KontoNr => get<int>("KontoNr");
            public string Kost1 => get<string>("Kost1");
            public string Kost2 => get<string>("Kost2");
            public decimal Menge1Wert => get<decimal>("Menge1Wert");
            public decimal Skonto => get<decimal>("Skonto");
            public string Text => get<string>("Text");
            public string EuInformationen => get<string>("EuInformationen");
            public string WkzBasis => get<string>("WkzBasis");
            public decimal BasisUmsatz => get<decimal>("BasisUmsatz");
            public decimal KursKonto => get<decimal>("KursKonto");
            public int ZI => get<int>("ZI");
            public string HerkunftsKz => get<string>("HerkunftsKz");
            /// <summary>
            /// Each Is...Null method tests the named cell for DBNull and is the guard to call
            /// before the matching getter, which would otherwise throw.
            /// </summary>
            public bool IsNrNull() { return this.IsNull("Nr"); }
            public bool IsWaehrungNull() { return this.IsNull("Waehrung"); }
            public bool IsUmsatzNull() { return this.IsNull("Umsatz"); }
            public bool IsUmsatzSHNull() { return this.IsNull("UmsatzSH"); }
            public bool IsBuNull() { return this.IsNull("Bu"); }
            public bool IsGegenkontoNrNull() { return this.IsNull("GegenkontoNr"); }
            public bool IsBelegfeld1Null() { return this.IsNull("Belegfeld1"); }
            public bool IsBelegfeld2Null() { return this.IsNull("Belegfeld2"); }
            public bool IsKontoNrNull() { return this.IsNull("KontoNr"); }
            public bool IsKost1Null() { return this.IsNull("Kost1"); }
            public bool IsKost2Null() { return this.IsNull("Kost2"); }
            public bool IsMenge1WertNull() { return this.IsNull("Menge1Wert"); }
            public bool IsSkontoNull() { return this.IsNull("Skonto"); }
            public bool IsTextNull() { return this.IsNull("Text"); }
            public bool IsEuInformationenNull() { return this.IsNull("EuInformationen"); }
            public bool IsWkzBasisNull() { return this.IsNull("WkzBasis"); }
            public bool IsBasisUmsatzNull() { return this.IsNull("BasisUmsatz"); }
            public bool IsKursKontoNull() { return this.IsNull("KursKonto"); }
            public bool IsZINull() { return this.IsNull("ZI"); }
            public bool IsHerkunftsKzNull() { return this.IsNull("HerkunftsKz"); }
        }
        #endregion

        #region Vorschlagsbuchen
        /// <summary>
        /// Five columns: StapelId and BelegId are int, the other three strings.
        /// </summary>
        public class VorschlagsbuchenDataTable : TypedDataTable<VorschlagsbuchenRow>
        {
            public VorschlagsbuchenDataTable()
                : base("Vorschlagsbuchen", "StapelId", typeof(int), "BelegId", typeof(int), "Quellsystem", typeof(string),
                       "BelegLink", typeof(string), "Verweisart", typeof(string))
            {
            }

            /// <summary>
            /// Columns[name] returns the DataColumn object itself, for code that needs column
            /// references rather than values; it gives null when the name is not a column.
            /// </summary>
            public DataColumn StapelIdColumn => this.Columns["StapelId"];
            public DataColumn BelegIdColumn => this.Columns["BelegId"];
            public DataColumn QuellsystemColumn => this.Columns["Quellsystem"];

            /// <summary>
            /// DataRowCollection.Remove is the same as Delete followed by AcceptChanges on that
            /// row, so the row leaves the table at once and is not kept in the Deleted state for a
            /// later RejectChanges.
            /// </summary>
            public void RemoveVorschlagsbuchenRow(VorschlagsbuchenRow row)
            {
                this.Rows.Remove(row);
            }
        }

        public class VorschlagsbuchenRow : TypedDataRow
        {
            internal VorschlagsbuchenRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// StapelId, BelegId, Quellsystem and Verweisart throw StrongTypingException on DBNull;
            /// within this row only BelegLink has a null test.
            /// </summary>
            public int StapelId => get<int>("StapelId");
            public int BelegId => get<int>("BelegId");
            public string Quellsystem => get<string>("Quellsystem");
            public string BelegLink => get<string>("BelegLink");
            public string Verweisart => get<string>("Verweisart");
            public bool IsBelegLinkNull() { return this.IsNull("BelegLink"); }
        }
        #endregion
    }
}

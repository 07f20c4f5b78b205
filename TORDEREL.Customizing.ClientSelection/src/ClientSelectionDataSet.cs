/*
 * The rows the ConsultantSelection dialog lists: consultant, client, fiscal-year begin (yyyyMMdd),
 * client name and data path.
 */
using System;
using System.Data;

namespace TORDEREL.Customizing.ClientSelection
{
    public class ClientSelectionDataSet : DataSet
    {
        public ClientSelectionDataSet()
        {
            this.DataSetName = "ClientSelectionDataSet";
            // The table is named "BMJTable", the name the BMJTable accessor looks up.
            this.Tables.Add(new BMJTableDataTable());
        }

        public BMJTableDataTable BMJTable
        {
            get { return (BMJTableDataTable)this.Tables["BMJTable"]; }
        }

        public class BMJTableDataTable : DataTable
        {
            public BMJTableDataTable() : base("BMJTable")
            {
                // Each column gets a Caption next to its name, and for WJBeginn the Caption
                // "WJ-Beginn" differs from the column name.
                this.Columns.Add("Berater", typeof(int)).Caption = "Berater";
                this.Columns.Add("Mandant", typeof(int)).Caption = "Mandant";
                this.Columns.Add("WJBeginn", typeof(int)).Caption = "WJ-Beginn";
                this.Columns.Add("Mandantenname", typeof(string)).Caption = "Mandantenname";
                this.Columns.Add("Datenpfad", typeof(string)).Caption = "Datenpfad";
            }

            public BMJTableRow AddBMJTableRow(int berater, int mandant, int wjBeginn, string mandantenname, string datenpfad)
            {
                // NewRow goes through NewRowFromBuilder, so the cast to BMJTableRow holds.
                BMJTableRow row = (BMJTableRow)this.NewRow();
                // The ItemArray order must follow the column order: Berater, Mandant, WJBeginn,
                // Mandantenname, Datenpfad. A call with 29098 and 10001 puts 29098 in Berater and
                // 10001 in Mandant.
                row.ItemArray = new object[] { berater, mandant, wjBeginn, mandantenname, datenpfad };
                this.Rows.Add(row);
                return row;
            }

            protected override Type GetRowType()
            {
                return typeof(BMJTableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new BMJTableRow(builder);
            }
        }

        public class BMJTableRow : DataRow
        {
            internal BMJTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The int getters throw InvalidCastException on DBNull, while the string getters fall
            /// back to "".
            /// </summary>
            public int Berater { get { return (int)this["Berater"]; } }
            public int Mandant { get { return (int)this["Mandant"]; } }
            public int WJBeginn { get { return (int)this["WJBeginn"]; } }
            public string Mandantenname { get { return this["Mandantenname"] as string ?? ""; } }
            public string Datenpfad { get { return this["Datenpfad"] as string ?? ""; } }
        }
    }
}

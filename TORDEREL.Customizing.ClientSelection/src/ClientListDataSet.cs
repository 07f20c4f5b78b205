/*
 * The host's client list: one row per consultant, client and fiscal year with the client's name,
 * its data path and whether that path is the current one. Fill reads it through the service
 * provider with one command, for all clients or for one consultant and client.
 */
using System;
using System.Data;
using Torderel.Bridalio.SystemComponents.ServiceProvider.Interface;

namespace TORDEREL.Customizing.ClientSelection
{
    public class ClientListDataSet : DataSet
    {
        public ClientListDataSet()
        {
            this.DataSetName = "ClientListDataSet";
            // The table is registered under the name "ConsultantClientYearDataTable", and the
            // accessor below finds it by that same name, so both must stay in step or the accessor
            // returns null.
            this.Tables.Add(new ConsultantClientYearDataTableDataTable());
        }

        public ConsultantClientYearDataTableDataTable ConsultantClientYearDataTable
        {
            // The cast holds because the constructor adds an instance of this typed table and
            // nothing else under that name.
            get { return (ConsultantClientYearDataTableDataTable)this.Tables["ConsultantClientYearDataTable"]; }
        }

        /// <summary>
        /// Liest die Mandantenliste aller Berater und Mandanten.
        /// </summary>
        public void Fill()
        {
            // An empty string leaves the ParameterList element empty, so the command carries no
            // consultant or client filter.
            fill("");
        }

        /// <summary>
        /// Liest die Wirtschaftsjahre und Datenpfade eines Mandanten.
        /// </summary>
        public void Fill(int bnr, int mnr)
        {
            // For bnr 29098 and mnr 10001 this yields two Parameter elements, one setting Nr to
            // "29098" for "Berater" and one setting Nr to "10001" for "Mandanten". Plain int
            // values need no XML escaping.
            fill(@"<Parameter Name=""Berater""><SetProperty Name=""Nr"" Value=""" + bnr.ToString() + @"""/></Parameter><Parameter Name=""Mandanten""><SetProperty Name=""Nr"" Value=""" + mnr.ToString() + @"""/></Parameter>");
        }

        private void fill(string parameters)
        {
            // Clearing first stops rows from an earlier Fill call from piling up next to the new
            // ones.
            this.ConsultantClientYearDataTable.Clear();
            // The ColumnList names match the six columns the table's constructor adds, so a column
            // renamed in one place must be renamed in the other.
            string command = @"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Command><Service Name=""Context"" Methode=""GetClientList""><ColumnList Name=""ConsultantClientYear""><Column>Consultant</Column><Column>Client</Column><Column>FiscalYear</Column><Column>ClientName</Column><Column>DataPath</Column><Column>IsCurrentDatenpfad</Column></ColumnList><ParameterList>" + parameters + @"</ParameterList></Service></Command></ServiceProvider>";

            using (IServiceConnection connection = ServiceProviderFactory.GetObject(typeof(IServiceConnection)) as IServiceConnection)
            {
                // The connection is opened with an empty Context element before the adapter is
                // opened on it.
                connection.Open(@"<?xml version=""1.0"" encoding=""utf-8""?><ServiceProvider><Context></Context></ServiceProvider>");
                IServiceDataAdapter adapter = ServiceProviderFactory.GetObject(typeof(IServiceDataAdapter)) as IServiceDataAdapter;
                adapter.Open(command, connection);
                // Rows the adapter adds are created through NewRowFromBuilder, so each is a
                // ConsultantClientYearDataTableRow.
                adapter.Fill(this.ConsultantClientYearDataTable);
                adapter.Close();
                connection.Close();
            }
            // AcceptChanges marks the loaded rows Unchanged, so the freshly filled set has no
            // pending changes.
            this.AcceptChanges();
        }

        public class ConsultantClientYearDataTableDataTable : DataTable
        {
            public ConsultantClientYearDataTableDataTable() : base("ConsultantClientYearDataTable")
            {
                this.Columns.Add("Consultant", typeof(int));
                this.Columns.Add("Client", typeof(int));
                this.Columns.Add("FiscalYear", typeof(int));
                this.Columns.Add("ClientName", typeof(string));
                this.Columns.Add("DataPath", typeof(string));
                // IsCurrentDatenpfad is stored as an int and only reachable through its column
                // accessor, since the row class has no property for it.
                this.Columns.Add("IsCurrentDatenpfad", typeof(int));
            }

            public int Count { get { return this.Rows.Count; } }

            /// <summary>
            /// The cast is valid because GetRowType and NewRowFromBuilder make every row of this
            /// table the typed row class.
            /// </summary>
            public ConsultantClientYearDataTableRow this[int index] { get { return (ConsultantClientYearDataTableRow)this.Rows[index]; } }

            public DataColumn FiscalYearColumn { get { return this.Columns["FiscalYear"]; } }
            public DataColumn DataPathColumn { get { return this.Columns["DataPath"]; } }
            public DataColumn IsCurrentDatenpfadColumn { get { return this.Columns["IsCurrentDatenpfad"]; } }

            protected override Type GetRowType()
            {
                return typeof(ConsultantClientYearDataTableRow);
            }

            /// <summary>
            /// DataTable calls this whenever it builds a row, both for NewRow and for rows the
            /// adapter loads.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ConsultantClientYearDataTableRow(builder);
            }
        }

        public class ConsultantClientYearDataTableRow : DataRow
        {
            internal ConsultantClientYearDataTableRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// These int casts throw InvalidCastException when the cell holds DBNull.
            /// </summary>
            public int Consultant { get { return (int)this["Consultant"]; } }
            public int Client { get { return (int)this["Client"]; } }
            public int FiscalYear { get { return (int)this["FiscalYear"]; } }
            /// <summary>
            /// A DBNull cell fails the "as string" test and becomes null, which ?? turns into "".
            /// </summary>
            public string ClientName { get { return this["ClientName"] as string ?? ""; } }
            public string DataPath { get { return this["DataPath"] as string ?? ""; } }
        }
    }
}

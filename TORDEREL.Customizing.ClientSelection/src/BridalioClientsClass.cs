/*
 * Resolves the active client record from a comma-separated selection of advisor number, client
 * number, fiscal year and data path. Setting ActiveClient reloads the client list and looks for
 * exactly one matching row; otherwise it opens a selection dialog filled from the same list.
 * ActiveClientName is set along the way, and reading an empty ActiveClient starts the same
 * resolution.
 */
using System;
using System.Text;

namespace TORDEREL.Customizing.ClientSelection
{
    public class BridalioClientsClass
    {
        private ClientListDataSet clientListBridalio;

        private string activeClient;
        public string ActiveClient 
        {
            get
            {
                // Assigning empty text forces the setter's fallback, because "" splits into a
                // single item and so opens the dialog.
                if (activeClient == "")
                {
                    this.ActiveClient = "";
                }
                return activeClient;
            }

            set
            {
                string selection = value;
                // The list is filled before GetClientFromGui can run, since the dialog rows are
                // copied from it.
                clientListBridalio = new ClientListDataSet();
                clientListBridalio.Fill();

                // Aufbau Übergabeparameter
                // Berater-Nr., Mandanten-Nr., WJ-Beginn, Datenpfad
                string[] selectionItems = selection.Split(',');
                // Fewer than four items, such as "a,b,c", go straight to the dialog; items after
                // the fourth are left out of the query.
                if (selectionItems.Length >= 4)
                {
                    StringBuilder query = new StringBuilder();
                    query.Append("((Consultant=");
                    query.Append(selectionItems[0]);
                    query.Append(") AND (Client=");
                    query.Append(selectionItems[1]);
                    query.Append(") AND (FiscalYear=");
                    query.Append(selectionItems[2]);
                    query.Append(") AND (DataPath='");
                    // Doubling single quotes keeps the data path a valid string literal inside the
                    // filter expression.
                    query.Append(selectionItems[3].Replace("'", "''"));
                    query.Append("'))");

                    // Zero matching rows and several matching rows are both treated as no match.
                    if (clientListBridalio.ConsultantClientYearDataTable.Select(query.ToString()) is ClientListDataSet.ConsultantClientYearDataTableRow[] clients && clients.Length == 1)
                    {
                        activeClient = selection;
                        activeClientName = clients[0].ClientName;
                    }
                    else
                    {
                        activeClient = GetClientFromGui();
                    }
                }
                else
                {
                    activeClient = GetClientFromGui();
                }
            }
        }

        private string activeClientName;
        public string ActiveClientName
        {
            get { return activeClientName; }
        }

        public BridalioClientsClass() 
        {
            activeClient = "";
        }

        public BridalioClientsClass(string parameter) 
        {
            this.ActiveClient = parameter;
        }

        private string GetClientFromGui()
        {
            using (ConsultantSelection dialog = new ConsultantSelection())
            {
                foreach (ClientListDataSet.ConsultantClientYearDataTableRow row in clientListBridalio.ConsultantClientYearDataTable.Rows)
                {
                    dialog.clientSelectionDataSet.BMJTable.AddBMJTableRow(row.Consultant, row.Client, row.FiscalYear, row.ClientName, row.DataPath);
                }
                // On cancel the result is "", and activeClientName keeps its earlier value.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    activeClientName = dialog.SelectedItem.Mandantenname;
                    return dialog.ToString();
                }
                return "";
            }
        }
    }
}

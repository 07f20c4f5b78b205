/*
 * Dialog that lists the rows of clientSelectionDataSet.BMJTable for the user to pick one client
 * and fiscal year. OK closes it with the picked row in SelectedItem;
 * ToString then gives that row as "Berater,Mandant,WJ,Pfad".
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace TORDEREL.Customizing.ClientSelection
{
    public partial class ConsultantSelection : Form
    {
        public ConsultantSelection()
        {
            InitializeComponent();
            dataGridViewClients.DataSource = clientSelectionDataSet.BMJTable;
        }

        /// <summary>
        /// The row under the grid's current cell, or null when the list is empty.
        /// </summary>
        public ClientSelectionDataSet.BMJTableRow SelectedItem
        {
            get
            {
                if (dataGridViewClients.CurrentRow == null || !(dataGridViewClients.CurrentRow.DataBoundItem is DataRowView))
                {
                    return null;
                }
                return (ClientSelectionDataSet.BMJTableRow)((DataRowView)dataGridViewClients.CurrentRow.DataBoundItem).Row;
            }
        }

        public override string ToString()
        {
            ClientSelectionDataSet.BMJTableRow row = SelectedItem;
            if (row == null)
            {
                return "";
            }
            return row.Berater.ToString() + "," + row.Mandant.ToString() + "," + row.WJBeginn.ToString() + "," + row.Datenpfad;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SelectedItem != null)
            {
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}

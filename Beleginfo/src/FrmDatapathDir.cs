/*
 * Lets the user pick another data path of the classic route after a receipt was not found in the
 * current one. init fills the list, OK hands the picked path back in datenpfad.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Beleginfo
{
    /// <summary>
    /// Dialog that shows the data paths and hands the chosen one back in datenpfad. It is closed by
    /// OK, by a double-click on the list, or by Abbrechen, which goes through CancelButton.
    /// </summary>
    public class FrmDatapathDir : Form
    {
        /// <summary>Picked data path, set when the dialog closes with OK</summary>
        internal string datenpfad = "";

        private Label lbAktuell;
        private ListBox lbDatenpfade;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Sets the owner to the form holding the control, so CenterParent places the dialog over
        /// that form.
        /// </summary>
        public FrmDatapathDir(COMControl comControl)
        {
            InitializeComponent();
            this.Text = COMControl.KOMP_NAME + " " + COMControl.KOMP_VERSION;
            this.Owner = comControl.FindForm();
        }

        /// <summary>
        /// Lists all data paths, names the one just searched and selects the start path.
        /// </summary>
        internal void init(string[] datenpfade, string startDatenpfad, string aktDatenpfad)
        {
            this.lbAktuell.Text = "Im Datenpfad " + aktDatenpfad + " wurde der Buchungssatz nicht gefunden. Bitte wählen Sie einen Datenpfad:";
            this.lbDatenpfade.Items.Clear();
            this.lbDatenpfade.Items.AddRange(datenpfade);
            // If startDatenpfad is not among the entries, SelectedIndex stays -1 and the next step
            // selects the first path. With an empty list nothing is selected, and OK does nothing.
            this.lbDatenpfade.SelectedItem = startDatenpfad;
            if (this.lbDatenpfade.SelectedIndex < 0 && this.lbDatenpfade.Items.Count > 0)
            {
                this.lbDatenpfade.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// OK and a double-click both land here. Without a selection the dialog stays open and
        /// datenpfad keeps its last value.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.lbDatenpfade.SelectedItem != null)
            {
                this.datenpfad = this.lbDatenpfade.SelectedItem.ToString();
                // Setting DialogResult ends the modal ShowDialog with OK.
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.lbAktuell = new Label();
            this.lbDatenpfade = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lbAktuell
            // 
            this.lbAktuell.Location = new Point(12, 9);
            this.lbAktuell.Name = "lbAktuell";
            this.lbAktuell.Size = new Size(360, 30);
            // 
            // lbDatenpfade
            // 
            this.lbDatenpfade.Location = new Point(12, 42);
            this.lbDatenpfade.Name = "lbDatenpfade";
            this.lbDatenpfade.Size = new Size(360, 108);
            this.lbDatenpfade.TabIndex = 0;
            this.lbDatenpfade.DoubleClick += new EventHandler(this.btnOK_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(216, 160);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 24);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 24);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Abbrechen";
            // 
            // FrmDatapathDir
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 196);
            this.Controls.Add(this.lbAktuell);
            this.Controls.Add(this.lbDatenpfade);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDatapathDir";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}

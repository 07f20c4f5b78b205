namespace Beleginfo
{
    partial class FrmErgebnisListe
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmErgebnisListe));
            this.panelHeader = new System.Windows.Forms.Panel();
            this.lbID = new System.Windows.Forms.Label();
            this.tbID = new System.Windows.Forms.TextBox();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.lbHeader = new System.Windows.Forms.Label();
            this.panelButton = new System.Windows.Forms.Panel();
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnEmptyColumns = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelContent = new System.Windows.Forms.Panel();
            this.dataGridViewBuchung = new System.Windows.Forms.DataGridView();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.toolTipPrevious = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipNext = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipID = new System.Windows.Forms.ToolTip(this.components);
            this.panelHeader.SuspendLayout();
            this.panelButton.SuspendLayout();
            this.panelContent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBuchung)).BeginInit();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Controls.Add(this.lbID);
            this.panelHeader.Controls.Add(this.tbID);
            this.panelHeader.Controls.Add(this.btnPrev);
            this.panelHeader.Controls.Add(this.btnNext);
            this.panelHeader.Controls.Add(this.lbHeader);
            this.panelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHeader.Location = new System.Drawing.Point(3, 3);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new System.Drawing.Size(736, 45);
            this.panelHeader.TabIndex = 0;
            // 
            // lbID
            // 
            this.lbID.AutoSize = true;
            this.lbID.Location = new System.Drawing.Point(7, 15);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(21, 13);
            this.lbID.TabIndex = 10;
            this.lbID.Text = "ID:";
            // 
            // tbID
            // 
            this.tbID.BackColor = System.Drawing.SystemColors.Control;
            this.tbID.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbID.Location = new System.Drawing.Point(34, 15);
            this.tbID.Name = "tbID";
            this.tbID.ReadOnly = true;
            this.tbID.Size = new System.Drawing.Size(242, 13);
            this.tbID.TabIndex = 9;
            this.tbID.TabStop = false;
            // 
            // btnPrev
            // 
            this.btnPrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrev.Enabled = false;
            this.btnPrev.Location = new System.Drawing.Point(486, 10);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(112, 23);
            this.btnPrev.TabIndex = 0;
            this.btnPrev.Text = "&Vorheriger Beleg";
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Enabled = false;
            this.btnNext.Location = new System.Drawing.Point(604, 10);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(112, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "&Nächster Beleg";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // lbHeader
            // 
            this.lbHeader.AutoSize = true;
            this.lbHeader.Location = new System.Drawing.Point(7, 15);
            this.lbHeader.Name = "lbHeader";
            this.lbHeader.Size = new System.Drawing.Size(0, 13);
            this.lbHeader.TabIndex = 0;
            // 
            // panelButton
            // 
            this.panelButton.Controls.Add(this.btnHelp);
            this.panelButton.Controls.Add(this.btnEmptyColumns);
            this.panelButton.Controls.Add(this.btnExcel);
            this.panelButton.Controls.Add(this.btnPrint);
            this.panelButton.Controls.Add(this.btnCancel);
            this.panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButton.Location = new System.Drawing.Point(3, 174);
            this.panelButton.Name = "panelButton";
            this.panelButton.Size = new System.Drawing.Size(736, 46);
            this.panelButton.TabIndex = 2;
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(429, 11);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(75, 24);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "&Hilfe";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // btnEmptyColumns
            // 
            this.btnEmptyColumns.Location = new System.Drawing.Point(181, 11);
            this.btnEmptyColumns.Name = "btnEmptyColumns";
            this.btnEmptyColumns.Size = new System.Drawing.Size(161, 24);
            this.btnEmptyColumns.TabIndex = 2;
            this.btnEmptyColumns.Text = "&Leere Spalten ausblenden";
            this.btnEmptyColumns.UseVisualStyleBackColor = true;
            this.btnEmptyColumns.Click += new System.EventHandler(this.btnEmptyColumns_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(91, 11);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(84, 24);
            this.btnExcel.TabIndex = 1;
            this.btnExcel.Text = "&Excel-Export";
            this.btnExcel.UseVisualStyleBackColor = true;
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(10, 11);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 24);
            this.btnPrint.TabIndex = 0;
            this.btnPrint.Text = "&Drucken...";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(348, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "&Schließen";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panelContent
            // 
            this.panelContent.Controls.Add(this.dataGridViewBuchung);
            this.panelContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContent.Location = new System.Drawing.Point(3, 48);
            this.panelContent.Name = "panelContent";
            this.panelContent.Size = new System.Drawing.Size(736, 126);
            this.panelContent.TabIndex = 1;
            // 
            // dataGridViewBuchung
            // 
            this.dataGridViewBuchung.AllowUserToAddRows = false;
            this.dataGridViewBuchung.AllowUserToDeleteRows = false;
            this.dataGridViewBuchung.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dataGridViewBuchung.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewBuchung.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewBuchung.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewBuchung.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewBuchung.Name = "dataGridViewBuchung";
            this.dataGridViewBuchung.ReadOnly = true;
            this.dataGridViewBuchung.RowHeadersVisible = false;
            this.dataGridViewBuchung.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridViewBuchung.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewBuchung.ShowCellErrors = false;
            this.dataGridViewBuchung.ShowRowErrors = false;
            this.dataGridViewBuchung.Size = new System.Drawing.Size(736, 126);
            this.dataGridViewBuchung.TabIndex = 0;
            this.dataGridViewBuchung.VisibleChanged += new System.EventHandler(this.dataGridViewBuchung_VisibleChanged);
            this.dataGridViewBuchung.DataSourceChanged += new System.EventHandler(this.dataGridViewBuchung_DataSourceChanged);
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            // 
            // toolTipPrevious
            // 
            this.toolTipPrevious.ShowAlways = true;
            // 
            // toolTipNext
            // 
            this.toolTipNext.ShowAlways = true;
            // 
            // toolTipID
            // 
            this.toolTipID.ShowAlways = true;
            // 
            // FrmErgebnisListe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(742, 223);
            this.Controls.Add(this.panelContent);
            this.Controls.Add(this.panelButton);
            this.Controls.Add(this.panelHeader);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(570, 170);
            this.Name = "FrmErgebnisListe";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FrmErgebnisListe";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmErgebnisListe_FormClosed);
            this.Shown += new System.EventHandler(this.FrmErgebnisListe_Shown);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmErgebnisListe_HelpRequested);
            this.Load += new System.EventHandler(this.FrmErgebnisListe_Load);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelButton.ResumeLayout(false);
            this.panelContent.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBuchung)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label lbHeader;
        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.Button btnEmptyColumns;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnCancel;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.ToolTip toolTipPrevious;
        private System.Windows.Forms.ToolTip toolTipNext;
        private System.Windows.Forms.TextBox tbID;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.ToolTip toolTipID;
        private System.Windows.Forms.DataGridView dataGridViewBuchung;
    }
}

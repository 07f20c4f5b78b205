namespace Buchungsinfo
{
    partial class FormBuchungen
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBuchungen));
            dgvTmpPrint = new System.Windows.Forms.DataGridView();
            btnHelp = new System.Windows.Forms.Button();
            btnExcel = new System.Windows.Forms.Button();
            btnPrint = new System.Windows.Forms.Button();
            btnCancel = new System.Windows.Forms.Button();
            dataGridViewBuchung = new System.Windows.Forms.DataGridView();
            panelButton = new System.Windows.Forms.Panel();
            panelVorlauf = new System.Windows.Forms.Panel();
            lbVorlauf = new System.Windows.Forms.Label();
            cmbVorlauf = new System.Windows.Forms.ComboBox();
            panelContent = new System.Windows.Forms.Panel();
            panelUngebucht = new System.Windows.Forms.Panel();
            panelLBLUngebucht = new System.Windows.Forms.Panel();
            panelGeloescht = new System.Windows.Forms.Panel();
            panelLBLGeloescht = new System.Windows.Forms.Panel();
            btnEmptyColumns = new System.Windows.Forms.Button();
            dataGridViewUngebucht = new System.Windows.Forms.DataGridView();
            lblGeloescht = new System.Windows.Forms.Label();
            lblUngebucht = new System.Windows.Forms.Label();
            printDocument = new System.Drawing.Printing.PrintDocument();
            tLP_All = new System.Windows.Forms.TableLayoutPanel();
            panel_ungebucht = new System.Windows.Forms.Panel();
            panel_geloescht = new System.Windows.Forms.Panel();
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)dgvTmpPrint).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataGridViewBuchung).BeginInit();
            panelContent.SuspendLayout();
            panelUngebucht.SuspendLayout();
            panelGeloescht.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)dataGridViewUngebucht).BeginInit();
            tLP_All.SuspendLayout();
            panel_ungebucht.SuspendLayout();
            panel_geloescht.SuspendLayout();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            SuspendLayout();
            // 
            // panelButton
            // 
            panelButton.Location = new System.Drawing.Point(3, 362);
            panelButton.Name = "panelButton";
            panelButton.Size = new System.Drawing.Size(163, 38);
            panelButton.TabIndex = 2;
            // 
            // dgvTmpPrint
            // 
            dgvTmpPrint.AllowUserToAddRows = false;
            dgvTmpPrint.AllowUserToDeleteRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            dgvTmpPrint.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            dgvTmpPrint.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            dgvTmpPrint.DefaultCellStyle = dataGridViewCellStyle4;
            dgvTmpPrint.Location = new System.Drawing.Point(491, 5);
            dgvTmpPrint.Name = "dgvTmpPrint";
            dgvTmpPrint.Size = new System.Drawing.Size(146, 26);
            dgvTmpPrint.TabIndex = 6;
            dgvTmpPrint.Visible = false;
            // 
            // btnHelp
            // 
            btnHelp.Location = new System.Drawing.Point(410, 7);
            btnHelp.Name = "btnHelp";
            btnHelp.Size = new System.Drawing.Size(75, 24);
            btnHelp.TabIndex = 4;
            btnHelp.Text = "&Hilfe";
            btnHelp.UseVisualStyleBackColor = true;
            btnHelp.Click += this.btnHelp_Click;
            // 
            // btnExcel
            // 
            btnExcel.Location = new System.Drawing.Point(81, 7);
            btnExcel.Name = "btnExcel";
            btnExcel.Size = new System.Drawing.Size(75, 24);
            btnExcel.TabIndex = 1;
            btnExcel.Text = "&Excel-Export";
            btnExcel.UseVisualStyleBackColor = true;
            btnExcel.Click += this.btnExcel_Click;
            // 
            // btnPrint
            // 
            btnPrint.Location = new System.Drawing.Point(0, 7);
            btnPrint.Name = "btnPrint";
            btnPrint.Size = new System.Drawing.Size(75, 24);
            btnPrint.TabIndex = 0;
            btnPrint.Text = "&Drucken...";
            btnPrint.UseVisualStyleBackColor = true;
            btnPrint.Click += this.btnPrint_Click;
            // 
            // btnCancel
            // 
            btnCancel.Location = new System.Drawing.Point(329, 7);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 24);
            btnCancel.TabIndex = 3;
            btnCancel.Text = "&Schließen";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += this.btnCancel_Click;
            // 
            // dataGridViewBuchung
            // 
            dataGridViewBuchung.AllowUserToAddRows = false;
            dataGridViewBuchung.AllowUserToDeleteRows = false;
            dataGridViewBuchung.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewBuchung.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridViewBuchung.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            dataGridViewBuchung.Location = new System.Drawing.Point(0, 29);
            dataGridViewBuchung.Name = "dataGridViewBuchung";
            dataGridViewBuchung.RowHeadersVisible = false;
            dataGridViewBuchung.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewBuchung.ShowCellErrors = false;
            dataGridViewBuchung.ShowRowErrors = false;
            dataGridViewBuchung.Size = new System.Drawing.Size(764, 132);
            dataGridViewBuchung.TabIndex = 0;
            dataGridViewBuchung.DataSourceChanged += this.dataGridViewBuchung_DataSourceChanged;
            dataGridViewBuchung.VisibleChanged += this.dataGridViewBuchung_VisibleChanged;
            // 
            // panelVorlauf
            // 
            panelVorlauf.Location = new System.Drawing.Point(3, 3);
            panelVorlauf.Name = "panelVorlauf";
            panelVorlauf.Size = new System.Drawing.Size(160, 42);
            panelVorlauf.TabIndex = 0;
            // 
            // lbVorlauf
            // 
            lbVorlauf.AutoSize = true;
            lbVorlauf.Location = new System.Drawing.Point(3, 6);
            lbVorlauf.Name = "lbVorlauf";
            lbVorlauf.Size = new System.Drawing.Size(40, 13);
            lbVorlauf.TabIndex = 0;
            lbVorlauf.Text = "Stapel:";
            // 
            // cmbVorlauf
            // 
            cmbVorlauf.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbVorlauf.FormattingEnabled = true;
            cmbVorlauf.Location = new System.Drawing.Point(52, 3);
            cmbVorlauf.Name = "cmbVorlauf";
            cmbVorlauf.Size = new System.Drawing.Size(131, 21);
            cmbVorlauf.Sorted = true;
            cmbVorlauf.TabIndex = 1;
            cmbVorlauf.SelectedIndexChanged += this.cmbVorlauf_SelectedIndexChanged;
            // 
            // lblGeloescht
            // 
            lblGeloescht.Dock = System.Windows.Forms.DockStyle.Top;
            lblGeloescht.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblGeloescht.Location = new System.Drawing.Point(0, 0);
            lblGeloescht.Name = "lblGeloescht";
            lblGeloescht.Size = new System.Drawing.Size(764, 29);
            lblGeloescht.TabIndex = 5;
            lblGeloescht.Text = resources.GetString("lblGeloescht.Text");
            // 
            // panelContent
            // 
            panelContent.Controls.Add(panelUngebucht);
            panelContent.Controls.Add(panelGeloescht);
            panelContent.Location = new System.Drawing.Point(3, 45);
            panelContent.Name = "panelContent";
            panelContent.Size = new System.Drawing.Size(163, 311);
            panelContent.TabIndex = 1;
            // 
            // panelUngebucht
            // 
            panelUngebucht.Controls.Add(panelLBLUngebucht);
            panelUngebucht.Location = new System.Drawing.Point(8, 162);
            panelUngebucht.Name = "panelUngebucht";
            panelUngebucht.Size = new System.Drawing.Size(242, 132);
            panelUngebucht.TabIndex = 7;
            // 
            // panelLBLUngebucht
            // 
            panelLBLUngebucht.Location = new System.Drawing.Point(0, 0);
            panelLBLUngebucht.Name = "panelLBLUngebucht";
            panelLBLUngebucht.Size = new System.Drawing.Size(232, 49);
            panelLBLUngebucht.TabIndex = 5;
            // 
            // panelGeloescht
            // 
            panelGeloescht.Controls.Add(panelLBLGeloescht);
            panelGeloescht.Location = new System.Drawing.Point(0, 0);
            panelGeloescht.Name = "panelGeloescht";
            panelGeloescht.Size = new System.Drawing.Size(206, 156);
            panelGeloescht.TabIndex = 5;
            // 
            // panelLBLGeloescht
            // 
            panelLBLGeloescht.Dock = System.Windows.Forms.DockStyle.Top;
            panelLBLGeloescht.Location = new System.Drawing.Point(0, 0);
            panelLBLGeloescht.Name = "panelLBLGeloescht";
            panelLBLGeloescht.Size = new System.Drawing.Size(206, 36);
            panelLBLGeloescht.TabIndex = 6;
            // 
            // btnEmptyColumns
            // 
            btnEmptyColumns.Location = new System.Drawing.Point(162, 7);
            btnEmptyColumns.Name = "btnEmptyColumns";
            btnEmptyColumns.Size = new System.Drawing.Size(161, 24);
            btnEmptyColumns.TabIndex = 2;
            btnEmptyColumns.Text = "&Leere Spalten ausblenden";
            btnEmptyColumns.UseVisualStyleBackColor = true;
            btnEmptyColumns.Click += this.btnEmptyColumns_Click;
            // 
            // dataGridViewUngebucht
            // 
            dataGridViewUngebucht.AllowUserToAddRows = false;
            dataGridViewUngebucht.AllowUserToDeleteRows = false;
            dataGridViewUngebucht.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridViewUngebucht.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridViewUngebucht.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            dataGridViewUngebucht.Location = new System.Drawing.Point(0, 40);
            dataGridViewUngebucht.Name = "dataGridViewUngebucht";
            dataGridViewUngebucht.RowHeadersVisible = false;
            dataGridViewUngebucht.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridViewUngebucht.ShowCellErrors = false;
            dataGridViewUngebucht.ShowRowErrors = false;
            dataGridViewUngebucht.Size = new System.Drawing.Size(764, 121);
            dataGridViewUngebucht.TabIndex = 3;
            dataGridViewUngebucht.DataSourceChanged += this.dataGridViewUngebucht_DataSourceChanged;
            dataGridViewUngebucht.VisibleChanged += this.dataGridViewUngebucht_VisibleChanged;
            // 
            // lblUngebucht
            // 
            lblUngebucht.Dock = System.Windows.Forms.DockStyle.Top;
            lblUngebucht.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblUngebucht.Location = new System.Drawing.Point(0, 0);
            lblUngebucht.Name = "lblUngebucht";
            lblUngebucht.Size = new System.Drawing.Size(764, 40);
            lblUngebucht.TabIndex = 4;
            lblUngebucht.Text = resources.GetString("lblUngebucht.Text");
            // 
            // printDocument
            // 
            printDocument.PrintPage += printDocument_PrintPage;
            // 
            // tLP_All
            // 
            tLP_All.ColumnCount = 1;
            tLP_All.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tLP_All.Controls.Add(panel_ungebucht, 0, 3);
            tLP_All.Controls.Add(panel_geloescht, 0, 1);
            tLP_All.Controls.Add(panel1, 0, 0);
            tLP_All.Controls.Add(panel2, 0, 4);
            tLP_All.Dock = System.Windows.Forms.DockStyle.Fill;
            tLP_All.Location = new System.Drawing.Point(3, 3);
            tLP_All.Name = "tLP_All";
            tLP_All.RowCount = 5;
            tLP_All.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            tLP_All.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tLP_All.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            tLP_All.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            tLP_All.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            tLP_All.Size = new System.Drawing.Size(770, 420);
            tLP_All.TabIndex = 3;
            // 
            // panel_ungebucht
            // 
            panel_ungebucht.Controls.Add(dataGridViewUngebucht);
            panel_ungebucht.Controls.Add(lblUngebucht);
            panel_ungebucht.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_ungebucht.Location = new System.Drawing.Point(3, 215);
            panel_ungebucht.Name = "panel_ungebucht";
            panel_ungebucht.Size = new System.Drawing.Size(764, 161);
            panel_ungebucht.TabIndex = 4;
            // 
            // panel_geloescht
            // 
            panel_geloescht.Controls.Add(dataGridViewBuchung);
            panel_geloescht.Controls.Add(lblGeloescht);
            panel_geloescht.Dock = System.Windows.Forms.DockStyle.Fill;
            panel_geloescht.Location = new System.Drawing.Point(3, 38);
            panel_geloescht.Name = "panel_geloescht";
            panel_geloescht.Size = new System.Drawing.Size(764, 161);
            panel_geloescht.TabIndex = 4;
            // 
            // panel1
            // 
            panel1.Controls.Add(lbVorlauf);
            panel1.Controls.Add(cmbVorlauf);
            panel1.Dock = System.Windows.Forms.DockStyle.Top;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(764, 29);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.Controls.Add(dgvTmpPrint);
            panel2.Controls.Add(btnPrint);
            panel2.Controls.Add(btnHelp);
            panel2.Controls.Add(btnCancel);
            panel2.Controls.Add(btnEmptyColumns);
            panel2.Controls.Add(btnExcel);
            panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            panel2.Location = new System.Drawing.Point(3, 382);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(764, 35);
            panel2.TabIndex = 1;
            // 
            // FormBuchungen
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(776, 426);
            Controls.Add(tLP_All);
            Controls.Add(panelContent);
            Controls.Add(panelVorlauf);
            Controls.Add(panelButton);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MinimumSize = new System.Drawing.Size(450, 286);
            Name = "FormBuchungen";
            Padding = new System.Windows.Forms.Padding(3);
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Ergebnis der Beleglinkprüfung";
            Load += this.FormBuchungen_Load;
            Shown += this.FormBuchungen_Shown;
            FormClosed += this.FormBuchungen_FormClosed;
            HelpRequested += this.FormBuchungen_HelpRequested;
            ResizeEnd += this.FormBuchungen_ResizeEnd;
            ((System.ComponentModel.ISupportInitialize)dgvTmpPrint).EndInit();
            ((System.ComponentModel.ISupportInitialize)dataGridViewBuchung).EndInit();
            panelContent.ResumeLayout(false);
            panelUngebucht.ResumeLayout(false);
            panelGeloescht.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)dataGridViewUngebucht).EndInit();
            tLP_All.ResumeLayout(false);
            panel_ungebucht.ResumeLayout(false);
            panel_geloescht.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelButton;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.DataGridView dataGridViewBuchung;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Panel panelVorlauf;
        private System.Windows.Forms.Label lbVorlauf;
        private System.Windows.Forms.ComboBox cmbVorlauf;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Button btnEmptyColumns;
        private System.Windows.Forms.Button btnHelp;
        private System.Drawing.Printing.PrintDocument printDocument;
        private System.Windows.Forms.Label lblUngebucht;
        private System.Windows.Forms.DataGridView dataGridViewUngebucht;
        private System.Windows.Forms.Label lblGeloescht;
        private System.Windows.Forms.Panel panelLBLGeloescht;
        private System.Windows.Forms.Panel panelGeloescht;
        private System.Windows.Forms.Panel panelLBLUngebucht;
        private System.Windows.Forms.DataGridView dgvTmpPrint;
        private System.Windows.Forms.Panel panelUngebucht;
        private System.Windows.Forms.TableLayoutPanel tLP_All;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel_geloescht;
        private System.Windows.Forms.Panel panel_ungebucht;
    }
}

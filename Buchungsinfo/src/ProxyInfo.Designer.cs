using System;
using System.Windows.Forms;

namespace Buchungsinfo
{
	public class ProxyInfo : Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Label labelProxy;
		private System.Windows.Forms.Label labelBenutzer;
		private System.Windows.Forms.Label labelPW;
		private System.Windows.Forms.TextBox txtBxUser;
		private System.Windows.Forms.TextBox txtBxProxy;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.MaskedTextBox txtBxPW;

		private bool canceled;

		/// <summary>
		/// true, wenn abgebrochen wird, ansonsten false
		/// </summary>
		public bool Canceled
		{
			get { return this.canceled; }
			set { this.canceled = value; }
		}

		/// <summary>
		/// Proxy-Server (und eventuell zu nutzender Port)
		/// </summary>
		public string Proxy
		{
			get { return txtBxProxy.Text; }
			set { txtBxProxy.Text = value; }
		}

		/// <summary>
		/// Benutzer für den Proxyzugriff
		/// </summary>
		public string User
		{
			get { return txtBxUser.Text; }
		}

		/// <summary>
		/// Passwort für den Proxyzugriff
		/// </summary>
		public string PW
		{
			get { return txtBxPW.Text; }
		}

		public ProxyInfo()
		{
			InitializeComponent();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.Close();
			this.canceled = false;
		}

		private void btnAbbrechen_Click(object sender, EventArgs e)
		{
			this.Close();
			this.canceled = true;
		}

		/// <summary>
		/// Enter soll auch ausgewertet werden, dass also <see cref="btnOK_Click"/> aufgerufen wird.
		/// Um dies zu erreichen, wird die Methode überschrieben
		/// (<seealso cref="http://stackoverflow.com/questions/469232/way-to-let-enter-enter-your-modal-form-as-return"/>).
		/// </summary>
		/// <param name="msg">Referenz auf die zu verarbeitenden Windows Message, wobei die Message von der Prozedur verändert werden kann</param>
		/// <param name="keyData">Eine der <see cref="Keys"/>-Werte</param>
		/// <returns>true, wenn der Schlüssel verarbeitet wird, ansonsten false</returns>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			if (keyData == Keys.Return) {
				btnOK_Click(null, null);
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelProxy = new System.Windows.Forms.Label();
            this.labelBenutzer = new System.Windows.Forms.Label();
            this.labelPW = new System.Windows.Forms.Label();
            this.txtBxPW = new System.Windows.Forms.MaskedTextBox();
            this.txtBxUser = new System.Windows.Forms.TextBox();
            this.txtBxProxy = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAbbrechen = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 47.44745F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.55255F));
            this.tableLayoutPanel1.Controls.Add(this.labelProxy, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelBenutzer, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.labelPW, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtBxPW, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.txtBxUser, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.txtBxProxy, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 13F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(333, 88);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // labelProxy
            // 
            this.labelProxy.Location = new System.Drawing.Point(3, 0);
            this.labelProxy.Name = "labelProxy";
            this.labelProxy.Size = new System.Drawing.Size(152, 30);
            this.labelProxy.TabIndex = 0;
            this.labelProxy.Text = "Proxyadresse:Port (Beispiel: http://proxy1213.test.de:8888)";
            // 
            // labelBenutzer
            // 
            this.labelBenutzer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBenutzer.AutoSize = true;
            this.labelBenutzer.Location = new System.Drawing.Point(3, 37);
            this.labelBenutzer.Name = "labelBenutzer";
            this.labelBenutzer.Size = new System.Drawing.Size(152, 13);
            this.labelBenutzer.TabIndex = 1;
            this.labelBenutzer.Text = "Benutzer";
            this.labelBenutzer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPW
            // 
            this.labelPW.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPW.AutoSize = true;
            this.labelPW.Location = new System.Drawing.Point(3, 66);
            this.labelPW.Name = "labelPW";
            this.labelPW.Size = new System.Drawing.Size(152, 13);
            this.labelPW.TabIndex = 2;
            this.labelPW.Text = "Passwort";
            this.labelPW.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtBxPW
            // 
            this.txtBxPW.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxPW.Location = new System.Drawing.Point(161, 60);
            this.txtBxPW.Name = "txtBxPW";
            this.txtBxPW.PasswordChar = '*';
            this.txtBxPW.Size = new System.Drawing.Size(169, 20);
            this.txtBxPW.TabIndex = 1;
            // 
            // txtBxUser
            // 
            this.txtBxUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxUser.Location = new System.Drawing.Point(161, 33);
            this.txtBxUser.Name = "txtBxUser";
            this.txtBxUser.Size = new System.Drawing.Size(169, 20);
            this.txtBxUser.TabIndex = 0;
            // 
            // txtBxProxy
            // 
            this.txtBxProxy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtBxProxy.Location = new System.Drawing.Point(161, 3);
            this.txtBxProxy.Name = "txtBxProxy";
            this.txtBxProxy.Size = new System.Drawing.Size(169, 20);
            this.txtBxProxy.TabIndex = 1;
            this.txtBxProxy.TabStop = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(161, 94);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAbbrechen
            // 
            this.btnAbbrechen.Location = new System.Drawing.Point(255, 94);
            this.btnAbbrechen.Name = "btnAbbrechen";
            this.btnAbbrechen.Size = new System.Drawing.Size(75, 23);
            this.btnAbbrechen.TabIndex = 3;
            this.btnAbbrechen.Text = "Abbrechen";
            this.btnAbbrechen.UseVisualStyleBackColor = true;
            this.btnAbbrechen.Click += new System.EventHandler(this.btnAbbrechen_Click);
            // 
            // ProxyInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 124);
            this.Controls.Add(this.btnAbbrechen);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProxyInfo";
            this.Text = "ProxyInfo";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion
	}
}

/*
 * Shows a small fixed dialog with a status line while long work runs. It can optionally disable an
 * owner form until the matching Hide call re-enables it.
 */
namespace TORDEREL.Customizing
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public class frmWait : Form
    {
        private Label lblText;
        private Container components;

        public frmWait()
        {
            this.InitializeComponent();
            // The title shows the product name followed by only the first two dot-separated parts
            // of ProductVersion.
            this.Text = Application.ProductName + " V." + (Application.ProductVersion.Split(new char[]{'.'}))[0]
                                             + "." + (Application.ProductVersion.Split(new char[]{'.'}))[1];
        }

        /// <summary>
        /// Update paints the form synchronously, so the text is visible even when the caller blocks
        /// the UI thread right afterwards.
        /// </summary>
        private void Show()
        {
            base.Show();
            this.lblText.Text = this.lblText.Text;
            this.Refresh();
            this.Invalidate();
            this.Update();
        }

        public void Show(Form inOwner)
        {
            if (inOwner != null)
            {
                this.Owner = inOwner;
                // The owner stays disabled until Hide is called with this same form.
                this.Owner.Enabled = false;
            }
            this.lblText.Text = this.lblText.Text;
            base.Show();
            this.Refresh();
            this.Invalidate();
        }

        public void Hide(Form inOwner)
        {
            // Passing null or a different form hides the dialog but leaves the owner disabled.
            if ((inOwner != null) && (inOwner == this.Owner))
            {
                this.Owner.Enabled = true;
            }
            base.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        public string MsgText
        {
            get => this.lblText.Text;
            set=> this.lblText.Text = value;
        }

        private void InitializeComponent()
        {
            ResourceManager manager = new ResourceManager(typeof(frmWait));
            this.lblText = new Label();
            base.SuspendLayout();
            this.lblText.Location = new Point(8, 16);
            this.lblText.Name = "lblText";
            this.lblText.Size = new Size(312, 16);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "Verarbeitung läuft - bitte warten ...";
            this.lblText.TextAlign = ContentAlignment.MiddleCenter;
            base.AutoScaleBaseSize = new Size(5, 13);
            base.ClientSize = new Size(328, 45);
            base.Controls.Add(this.lblText);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.Name = "frmWait";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "frmWait";
            base.ResumeLayout(false);
        }
    }
}

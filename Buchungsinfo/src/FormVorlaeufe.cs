/*
 * Selection of the Vorläufe (Stapel): lists dtVorlaeufe in a ListView that sorts by its columns.
 * The user checks Stapel and starts the check: version check at the web service (with ProxyInfo
 * when the proxy login is missing), reading the bookings and their receipt links, checking the
 * receipts and analysing the bookings, then FormBuchungen with the result. The window's position
 * and size are kept in the Vorlaeufe settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Windows.Forms;

using Logik;
using Tools.MsgBoxLib;

namespace Buchungsinfo
{
    public class FormVorlaeufe : Form
    {
        #region member
        /// <summary>
        /// Source of dtVorlaeufe and of every check step. The same object is handed to
        /// FormBuchungen, so the result window sees the data read here.
        /// </summary>
        private IKonsistenzpruefung konsistenzpruefung;
        /// <summary>
        /// A single comparer is kept for the life of the form, so the column-click handler can tell
        /// a repeated click on the same column by comparing references.
        /// </summary>
        private ColumnComparer columnComparer = new ColumnComparer();

        private ListView lvVorlaeufe;
        private Button btnPruefen;
        private Button btnSchliessen;
        #endregion

        #region constructor / settings
        public FormVorlaeufe(IKonsistenzpruefung konsistenzpruefung)
        {
            InitializeComponent();
            this.konsistenzpruefung = konsistenzpruefung;

            this.Text = Program.KOMP_NAME + " 1.5 - " + konsistenzpruefung.berater + "/" + konsistenzpruefung.mandant + "/" + konsistenzpruefung.jahr;
            if (konsistenzpruefung.isPro)
            {
                Icon = global::Buchungsinfo.Properties.Resources.BRIDALIO;
            }

            // The stored Vorlaeufe values are the ones saveSettings writes on resize and on close.
            Tools.customizeWindow(this, Properties.Settings.Default.VorlaeufeLeft, Properties.Settings.Default.VorlaeufeTop,
                Properties.Settings.Default.VorlaeufeWidth, Properties.Settings.Default.VorlaeufeHeight);

            // Must run after InitializeComponent, because the ListView it fills is created there.
            fillVorlaeufe();
        }

        /// <summary>
        /// ResizeEnd also fires after the window is moved, so moves are saved as well as size
        /// changes.
        /// </summary>
        private void saveSettings()
        {
            Properties.Settings.Default.VorlaeufeLeft = this.Left;
            Properties.Settings.Default.VorlaeufeTop = this.Top;
            Properties.Settings.Default.VorlaeufeWidth = this.Width;
            Properties.Settings.Default.VorlaeufeHeight = this.Height;

            Properties.Settings.Default.Save();
        }
        #endregion

        #region private
        /// <summary>
        /// One row per Vorlauf; the StapelId is in the row's Tag.
        /// </summary>
        private void fillVorlaeufe()
        {
            DataTable dt = konsistenzpruefung.dtVorlaeufe;
            // Indexes of the table columns shown in the list. Column 2 is left out and kept in
            // each row's Tag. For a six-column table the list shows columns 0, 1, 3, 4 and 5.
            int[] spalten = new int[] { 0, 1, 3, 4, 5 };

            foreach (int i in spalten)
            {
                lvVorlaeufe.Columns.Add(dt.Columns[i].Caption, 120);
            }

            foreach (DataRow row in dt.Rows)
            {
                // The item text comes from row[0], the same column as spalten[0]. The loop
                // therefore starts at 1 and adds only the sub-items. btnPruefen_Click later reads
                // this text as the Vorlauf number.
                ListViewItem item = new ListViewItem(text(row[0]));
                for (int i = 1; i < spalten.Length; i++)
                {
                    item.SubItems.Add(text(row[spalten[i]]));
                }
                // Stored as a string because btnPruefen_Click casts the Tag back to string.
                item.Tag = row[2].ToString();
                lvVorlaeufe.Items.Add(item);
            }
        }

        private static string text(object value)
        {
            // Dates are shown as short dates in the current culture; other values use ToString, so
            // a DBNull cell shows as an empty string.
            return value is DateTime ? ((DateTime)value).ToShortDateString() : value.ToString();
        }

        /// <summary>
        /// Checks the checked Vorläufe and shows the result.
        /// </summary>
        private void pruefen(string[] vorlNrArray, string[] stapelIdArray)
        {
            // Nothing is read before the version check passes. A false result here may come from
            // an outdated version, in which case the form is already closing.
            if (!checkVersion())
            {
                return;
            }

            // Each step runs only if the one before it returned true. A step that returns false
            // stops the chain without a message from this method; only an exception sets fehler.
            bool success = false;
            string fehler = null;
            try
            {
                // The bookings first: in the Pro data the receipt links are read per booking.
                Program.frmStatus.updateStatus(this, CurrentDialog.VorlaeufeView, "Buchungen werden gelesen ...");
                success = konsistenzpruefung.readBuchungen(stapelIdArray);

                if (success)
                {
                    Program.frmStatus.updateStatus(this, CurrentDialog.VorlaeufeView, "Belegverweise werden gelesen ...");
                    success = konsistenzpruefung.readBelegIDs(vorlNrArray);
                }
                if (success)
                {
                    Program.frmStatus.updateStatus(this, CurrentDialog.VorlaeufeView, "Belege werden in Belege online geprüft ...");
                    success = konsistenzpruefung.checkBelegIDs(this);
                }
                if (success)
                {
                    Program.frmStatus.updateStatus(this, CurrentDialog.VorlaeufeView, "Buchungen werden analysiert ...");
                    success = konsistenzpruefung.analyseBuchungen();
                }
            }
            catch (Exception ex)
            {
                success = false;
                fehler = ex.Message;
            }
            finally
            {
                // Runs in finally, so the status window is hidden even after an exception, before
                // the error message box appears.
                Program.frmStatus.endStatus(this);
            }

            if (fehler != null)
            {
                konsistenzpruefung.MessageBox(this, fehler);
            }

            // The result window opens only after all four steps succeed. The using block disposes
            // it once the modal dialog closes.
            if (success)
            {
                using (FormBuchungen formBuchungen = new FormBuchungen())
                {
                    formBuchungen.bindKonsistenzpruefung(konsistenzpruefung);
                    formBuchungen.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Asks the web service whether this version may still be used. An outdated version ends
        /// the program. When the proxy login is missing, ProxyInfo asks for it and the check is
        /// repeated.
        /// </summary>
        private bool checkVersion()
        {
            try
            {
                // True means the version may be used and pruefen continues.
                if (konsistenzpruefung.checkVersion(this, Program.KOMP_VERSION))
                {
                    return true;
                }

                konsistenzpruefung.MessageBox(this, "Die Version " + Program.KOMP_VERSION + " der " + Program.KOMP_NAME + " ist veraltet und kann nicht mehr verwendet werden.\n\nBitte installieren Sie die aktuelle Version.",
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Closes the window and then falls through to return false, so pruefen reads
                // nothing.
                this.Close();
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                // Only HTTP 407 from the proxy leads to the login dialog. Any other WebException
                // is shown as a message and the check fails.
                if (response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    // The && operator repeats checkVersion only after askProxy succeeded. A new
                    // 407 asks again, and a cancel in ProxyInfo ends the recursion with false.
                    return askProxy() && checkVersion();
                }
                konsistenzpruefung.MessageBox(this, ex.Message);
            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Asks for proxy, user and password until checkProxy succeeds or the user cancels.
        /// </summary>
        private bool askProxy()
        {
            using (ProxyInfo proxyInfo = new ProxyInfo())
            {
                do
                {
                    // Canceled is set to true before every show, so closing the dialog counts as a
                    // cancel unless ProxyInfo sets it to false.
                    proxyInfo.Canceled = true;
                    proxyInfo.ShowDialog(this);
                    if (proxyInfo.Canceled)
                    {
                        return false;
                    }
                }
                while (!konsistenzpruefung.checkProxy(proxyInfo.Proxy, proxyInfo.User, proxyInfo.PW));
            }
            return true;
        }
        #endregion

        #region private gui
        private void btnPruefen_Click(object sender, EventArgs e)
        {
            List<string> vorlNr = new List<string>();
            List<string> stapelIds = new List<string>();
            // Both lists are filled from the same item in the same pass, so vorlNr[i] and
            // stapelIds[i] always belong to the same row.
            foreach (ListViewItem item in lvVorlaeufe.CheckedItems)
            {
                vorlNr.Add(item.Text);
                stapelIds.Add((string)item.Tag);
            }

            // With no checked rows nothing is read and the window stays open.
            if (vorlNr.Count == 0)
            {
                konsistenzpruefung.MessageBox(this, "Bitte haken Sie mindestens einen Stapel an.");
                return;
            }

            pruefen(vorlNr.ToArray(), stapelIds.ToArray());
        }

        private void btnSchliessen_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A click sorts by the column, another click on the same column reverses the order.
        /// </summary>
        private void lvVorlaeufe_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Toggles only when this comparer is already active and the same column is clicked
            // again. Example: clicking column 3 twice gives ascending, then descending; a click on
            // column 4 then starts ascending again.
            if (lvVorlaeufe.ListViewItemSorter == columnComparer && columnComparer.CurrentColumn == e.Column)
            {
                lvVorlaeufe.Sorting = (lvVorlaeufe.Sorting == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            }
            else
            {
                lvVorlaeufe.Sorting = SortOrder.Ascending;
            }
            columnComparer.CurrentColumn = e.Column;
            // bSortNumeric is cleared for every column clicked.
            columnComparer.bSortNumeric = false;
            lvVorlaeufe.ListViewItemSorter = columnComparer;
            lvVorlaeufe.Sort();
        }

        private void FormVorlaeufe_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Saves the window's position and size once more when the window closes.
            saveSettings();
        }

        private void FormVorlaeufe_ResizeEnd(object sender, EventArgs e)
        {
            saveSettings();
        }
        #endregion

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lvVorlaeufe = new System.Windows.Forms.ListView();
            this.btnPruefen = new System.Windows.Forms.Button();
            this.btnSchliessen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvVorlaeufe
            // 
            this.lvVorlaeufe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.lvVorlaeufe.CheckBoxes = true;
            this.lvVorlaeufe.FullRowSelect = true;
            this.lvVorlaeufe.HideSelection = false;
            this.lvVorlaeufe.Location = new System.Drawing.Point(6, 6);
            this.lvVorlaeufe.Name = "lvVorlaeufe";
            this.lvVorlaeufe.Size = new System.Drawing.Size(612, 300);
            this.lvVorlaeufe.TabIndex = 0;
            this.lvVorlaeufe.UseCompatibleStateImageBehavior = false;
            this.lvVorlaeufe.View = System.Windows.Forms.View.Details;
            this.lvVorlaeufe.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvVorlaeufe_ColumnClick);
            // 
            // btnPruefen
            // 
            this.btnPruefen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPruefen.Location = new System.Drawing.Point(462, 314);
            this.btnPruefen.Name = "btnPruefen";
            this.btnPruefen.Size = new System.Drawing.Size(75, 24);
            this.btnPruefen.TabIndex = 1;
            this.btnPruefen.Text = "&Prüfen";
            this.btnPruefen.UseVisualStyleBackColor = true;
            this.btnPruefen.Click += new System.EventHandler(this.btnPruefen_Click);
            // 
            // btnSchliessen
            // 
            this.btnSchliessen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSchliessen.Location = new System.Drawing.Point(543, 314);
            this.btnSchliessen.Name = "btnSchliessen";
            this.btnSchliessen.Size = new System.Drawing.Size(75, 24);
            this.btnSchliessen.TabIndex = 2;
            this.btnSchliessen.Text = "&Schließen";
            this.btnSchliessen.UseVisualStyleBackColor = true;
            this.btnSchliessen.Click += new System.EventHandler(this.btnSchliessen_Click);
            // 
            // FormVorlaeufe
            // 
            this.AcceptButton = this.btnPruefen;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnSchliessen;
            this.ClientSize = new System.Drawing.Size(624, 344);
            this.Controls.Add(this.lvVorlaeufe);
            this.Controls.Add(this.btnPruefen);
            this.Controls.Add(this.btnSchliessen);
            this.MinimumSize = new System.Drawing.Size(400, 200);
            this.Name = "FormVorlaeufe";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stapelauswahl";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormVorlaeufe_FormClosed);
            this.ResizeEnd += new System.EventHandler(this.FormVorlaeufe_ResizeEnd);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

/*
 * Shows the journal entries of one receipt in a read-only grid, while the caller drives navigation
 * from outside. The caller first passes the data and the neighbouring receipts through bindKaReWe,
 * then shows the form. Load copies the shared output table into the grid, formats its columns and
 * hides empty ones, and Shown explains an empty result. Prev and Next close the form with OK and
 * record the direction in isNext; any other way of closing leaves Cancel. Printing and Excel
 * export both read the grid as displayed, and the window size is saved on close and restored in
 * the constructor.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using Tools.MsgBoxLib;
using Printing;
using System.Drawing.Drawing2D;
using Logik;
using System.Reflection;

namespace Beleginfo
{
    public partial class FrmErgebnisListe : Form
    {
        // Logik und Datencontainer
        KaReWe kaReWe;
        /// <summary>
        /// Receipt currently shown; its guid and datum feed the header, the print subtitle and the
        /// empty-result message in Shown.
        /// </summary>
        Beleg beleg;
        /// <summary>
        /// Output table owned by kaReWe's data set and set by bindKaReWe; Load and Shown read it,
        /// so bindKaReWe must run before the form is shown.
        /// </summary>
        Logik.DataSetKaReWe.BuchungOutputDataTable dt;
        /// <summary>
        /// Private copy bound to the grid, so the labels that adaptBediStatus writes into cells
        /// stay out of the shared table.
        /// </summary>
        Logik.DataSetKaReWe.BuchungOutputDataTable dtTemp;

        /// <summary>
        /// Direction the user chose; it only matters when the dialog ended with OK, because btnNext
        /// and btnPrev are the only places that set OK.
        /// </summary>
        internal bool isNext
        {
            get { return _isNext; }
        }
        private bool _isNext = true;

        // leere Spalten ausblenden
        bool showEmptyColumns;
        /// <summary>
        /// Button captions: each one names the action the next click will perform, not the current
        /// state.
        /// </summary>
        const string sHideEmptyColumns = "&Leere Spalten ausblenden";
        const string sShowEmptyColumns = "&Leere Spalten einblenden";

        // Messagebox erweitert
        MessageBoxExtended msgBox;

        // Druck-Klasse
        DataGridViewPrinter dataGridViewPrinter;

        public FrmErgebnisListe()
        {
            InitializeComponent();

            // Cancel is the default outcome, so closing with the X, Esc or Schließen tells the
            // caller not to navigate.
            this.DialogResult = DialogResult.Cancel;

            // Only height and width are restored; the centre point written by saveSettings is not
            // read here.
            loadSettings();
        }

        #region MessageBox

        /// <summary>
        /// Creates a fresh shared message box under the empty name. Any existing box with that name
        /// is deleted first, so changes from an earlier use, such as its text or AllowSaveResponse,
        /// do not carry over. The "don't show again" checkbox is on by default, and notices that
        /// should not offer it switch it off afterwards.
        /// </summary>
        private void initMsgBox()
        {
            if (MessageBoxExManager.GetMessageBox("") != null)
            {
                MessageBoxExManager.DeleteMessageBox("");
            }

            msgBox = MessageBoxExManager.CreateMessageBox("");
            msgBox.Caption = COMControl.KOMP_NAME + " " + COMControl.KOMP_VERSION;
            msgBox.StartPosition = FormStartPosition.CenterParent;
            msgBox.AddButton(MessageBoxExButtons.OK);
            msgBox.Icon = MessageBoxExIcon.Information;
            // Callers read the checkbox back through SaveResponse and keep the result in their own
            // Tools flags.
            msgBox.AllowSaveResponse = true;
            msgBox.UseSavedResponse = false;
            msgBox.ShowInTaskbar = false;
            msgBox.SaveResponseText = "&Diese Meldung nicht mehr anzeigen";
        }

        private void deleteMsgBox()
        {
            MessageBoxExManager.DeleteMessageBox("");
        }

        #endregion

        #region Einstellungen
        
        private void loadSettings()
        {
            try
            {
                // Zero or negative stored sizes, as on a first start, keep the designer size; a
                // settings error also leaves the designer size.
                if (Properties.Settings.Default.WindowHeight > 0 && Properties.Settings.Default.WindowWidth > 0)
                {
                    this.Height = Properties.Settings.Default.WindowHeight;
                    this.Width = Properties.Settings.Default.WindowWidth;
                }
            }
            catch
            {
                // do nothing
            }
        }

        private void saveSettings()
        {
            try
            {
                // The centre is taken from the outer bounds. For example, Left 100 and Width 742
                // give X = 371 + 100 = 471.
                Properties.Settings.Default.WindowCenterX = (this.Width / 2) + this.Left;
                Properties.Settings.Default.WindowCenterY = (this.Height / 2) + this.Top;
                Properties.Settings.Default.WindowHeight = this.Height;
                Properties.Settings.Default.WindowWidth = this.Width;

                Properties.Settings.Default.Save();
            }
            catch
            {
            }
        }

        #endregion

        #region Buchungen laden/anzeigen

        /// <summary>
        /// Stores the receipt and data container and sets up the header before the form is shown.
        /// It returns false for a null receipt or an exception and true otherwise. The navigation
        /// buttons are enabled only for non-null neighbours. bNextClick decides which enabled
        /// button gets focus, so pressing Enter repeatedly keeps moving in the same direction.
        /// </summary>
        internal bool bindKaReWe(KaReWe kaReWe, 
            Beleg beleg, 
            Beleg previousBeleg, Beleg nextBeleg,
            bool bNextClick)
        {
            bool bResult = false;

            string sToolTip = "";

            try
            {
                if (beleg == null) return false;

                this.beleg = beleg;
                this.kaReWe = kaReWe;

                // The table reference is shared, not copied; loadBuchungen makes the copy during
                // Load.
                this.dt = kaReWe.dataSetKaReWe.BuchungOutput;

                // Titelleiste

                // ID        
                tbID.Text = beleg.guid;
                // The ID tooltip carries only the date, because the ID itself is already in the
                // text box.
                sToolTip = sToolTip + "Datum: " + beleg.datum;
                toolTipID.SetToolTip(lbID, sToolTip);
                toolTipID.SetToolTip(tbID, sToolTip);

                // Vorheriger Beleg
                btnPrev.Enabled = false;
                // The button is disabled just above and enabled only here, so a missing neighbour
                // leaves it greyed out.
                if (previousBeleg != null)
                {
                    btnPrev.Enabled = true;
                    // Tooltip
                    sToolTip = "ID: " + previousBeleg.guid;
                    sToolTip = sToolTip + "\nDatum: " + previousBeleg.datum;
                    this.toolTipPrevious.SetToolTip(this.btnPrev, sToolTip);
                }

                // Nächster Beleg
                btnNext.Enabled = false;
                if (nextBeleg != null)
                {
                    btnNext.Enabled = true;
                    // Tooltip
                    sToolTip = "ID: " + nextBeleg.guid;
                    sToolTip = sToolTip + "\nDatum: " + nextBeleg.datum;
                    this.toolTipNext.SetToolTip(this.btnNext, sToolTip);
                }

                // Fokus auf next-Button gesetzt
                if (bNextClick)
                {
                    // Focus goes to the button in the direction just travelled and falls back to
                    // the other one at the end of the list; with no neighbours, neither button
                    // gets focus.
                    if (nextBeleg != null)
                    {
                        this.btnNext.Select();
                        this.btnNext.Focus();
                    }
                    else if (previousBeleg != null)
                    {
                        this.btnPrev.Select();
                        this.btnPrev.Focus();
                    }
                }
                // Fokus auf Prev-Button
                else
                {
                    if (previousBeleg != null)
                    {
                        this.btnPrev.Select();
                        this.btnPrev.Focus();
                    }
                    else if (nextBeleg != null)
                    {
                        this.btnNext.Select();
                        this.btnNext.Focus();
                    }
                }
                
                bResult  = true;
            }
            catch (Exception)
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Copies dt into dtTemp, binds the copy, writes the status labels and repaints. Returns
        /// true also when dt is null and nothing is bound; returns false only when an exception
        /// occurs.
        /// </summary>
        private bool loadBuchungen()
        {
            bool bResult = false;

            try
            {
                if (dt != null)
                {
                    // Binding raises DataSourceChanged, which auto-sizes the columns before the
                    // status labels are written.
                    dtTemp = (Logik.DataSetKaReWe.BuchungOutputDataTable)dt.Copy();

                    dataGridViewBuchung.DataSource = dtTemp;

                    adaptBediStatus(dataGridViewBuchung);

                    dataGridViewBuchung.Refresh();

                }
                bResult = true;
            }
            catch (Exception)
            {
            }
            return bResult;
        }

        /// <summary>
        /// For rows whose BediStatus is UNGEBUCHT, PAPIERKORB or GELOESCHT (compared
        /// case-insensitively), writes a readable label into the grid's last column. Other rows are
        /// left unchanged. Because the grid is bound to dtTemp, the labels only reach the copy.
        /// </summary>
        private void adaptBediStatus(DataGridView dgv)
        {
            for (int j = 0; j < dgv.Rows.Count; j++)
            {
                string sBediStatus = dgv.Rows[j].Cells["BediStatus"].Value.ToString();
                if ((sBediStatus != null) && sBediStatus.Equals("UNGEBUCHT", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The target column is chosen by position; with 12 columns, for example, the
                    // label goes into index 11.
                    dgv.Rows[j].Cells[dgv.Columns.Count - 1].Value = "Ohne Gebucht-Kennzeichen";
                }
                sBediStatus = dgv.Rows[j].Cells["BediStatus"].Value.ToString();
                if ((sBediStatus != null) && sBediStatus.Equals("PAPIERKORB", StringComparison.CurrentCultureIgnoreCase))
                {
                    dgv.Rows[j].Cells[dgv.Columns.Count - 1].Value = "Papierkorb";
                }
                sBediStatus = dgv.Rows[j].Cells["BediStatus"].Value.ToString();
                if ((sBediStatus != null) && sBediStatus.Equals("GELOESCHT", StringComparison.CurrentCultureIgnoreCase))
                {
                    dgv.Rows[j].Cells[dgv.Columns.Count - 1].Value = "gelöscht";
                }
            }
        }
        #endregion

        #region Button-Events

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Leere Spalten ausblenden
        /// </summary>
        private void showHideEmptyColumns(bool bVisible)
        {
            if (dataGridViewBuchung != null)
            {
                bool bNoValues;
                // Walks the columns from last to first. For each column, only the first non-blank
                // cell decides: exactly "ZI" or "RE" still counts as empty, and any other text
                // marks the column as filled. A column with only blank cells counts as empty.
                // Empty columns get Visible = bVisible and filled ones are never touched, so false
                // hides and true shows the same set while the data is unchanged.
                for (int i = (dataGridViewBuchung.Columns.Count - 1); i >= 0; i--)
                {
                    // annehmen das inhaltlichen Werte fehlen
                    bNoValues = true;

                    // alle Zeilen prüfen
                    for (int j = 0; j < dataGridViewBuchung.Rows.Count; j++)
                    {
                        // A cell is blank when it is empty after trimming; DBNull converts to an
                        // empty string and so counts as blank.
                        if (dataGridViewBuchung.Rows[j].Cells[i].Value.ToString().Trim().Length > 0)
                        {
                            // Example: a column whose cells read "", "RE" and "X" stops at "RE"
                            // and is treated as empty, so the later "X" is never looked at.
                            if (dataGridViewBuchung.Rows[j].Cells[i].Value.ToString().Equals("ZI") ||
                                dataGridViewBuchung.Rows[j].Cells[i].Value.ToString().Equals("RE"))
                            {
                                bNoValues = true;
                                break;
                            }
                            else
                            {
                                bNoValues = false;
                                break;
                            }
                        }
                    }

                    // ausblenden
                    if (bNoValues)
                    {
                        dataGridViewBuchung.Columns[i].Visible = bVisible;
                    }
                }
                // BediStatus is hidden after every call, including when empty columns are shown
                // again.
                dataGridViewBuchung.Columns["BediStatus"].Visible = false;
                this.Refresh();

                // Flipped on every call, so showEmptyColumns is true while empty columns are
                // hidden and false while all are shown; Load, the button and FormClosed all rely
                // on this alternation.
                showEmptyColumns = !showEmptyColumns;
            }
        }

        /// <summary>
        /// Sets the caption to the opposite action, then applies the current mode. From hidden
        /// (true), it shows the columns and offers to hide them; from shown (false), it hides them
        /// and offers to show them.
        /// </summary>
        private void btnEmptyColumns_Click(object sender, EventArgs e)
        {
            if (showEmptyColumns)
            {
                btnEmptyColumns.Text = sHideEmptyColumns;
            }
            else
            {
                btnEmptyColumns.Text = sShowEmptyColumns;
            }

            this.showHideEmptyColumns(showEmptyColumns);
        }

        #endregion

        #region Drucken

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Because adding rows is disabled, RowCount equals the number of bound entries; an
                // empty grid gets a notice instead of an empty printout.
                if (dataGridViewBuchung.RowCount > 0)
                {
                    // Prints only if the dialog was confirmed; the pages themselves are drawn in
                    // printDocument_PrintPage.
                    if (SetupThePrinting())
                        printDocument.Print();
                }
                else
                {
                    initMsgBox();

                    // This notice offers no "don't show again" option.
                    msgBox.AllowSaveResponse = false;
                    msgBox.Text = "Es wurden keine Buchungen gefunden, die gedruckt werden " +
                        "können";
                    msgBox.Show(this);
                }
            }
            catch (Exception ex)
            {
                initMsgBox();
                msgBox.AllowSaveResponse = false;
                msgBox.Icon = MessageBoxExIcon.Error;
                msgBox.Text = "Der Druck ist fehlgeschlagen: " + ex.Message;
                msgBox.Show(this);
            }
        }

        /// <summary>
        /// Druckereinrichtung
        /// </summary>
        private bool SetupThePrinting()
        {
            // Prepares a landscape print job; the dialog only allows printing all pages to a real
            // printer. Cancelling returns false and leaves the previous dataGridViewPrinter in
            // place. The document name comes from a date format whose quoted part is copied
            // literally: Buchungssatz-Anzeige_, berater, mandant and FoundInWJ joined by
            // underscores, then two underscores and today's date as year_month_day.
            PrintDialog printDialog = new PrintDialog();

            printDialog.AllowCurrentPage = false;
            printDialog.AllowPrintToFile = false;
            printDialog.AllowSelection = false;
            printDialog.AllowSomePages = false;
            printDialog.PrintToFile = false;
            printDialog.ShowHelp = false;
            printDialog.ShowNetwork = false;

            //Set the Print Document Object to landsape mode..
            printDialog.PrinterSettings.DefaultPageSettings.Landscape = true;

            //Show the Dialog Window
            if (printDialog.ShowDialog() != DialogResult.OK) return false;

            // Dateiname
            printDocument.DocumentName =
                DateTime.Today.ToString("'Buchungssatz-Anzeige_" + kaReWe.berater.ToString() + 
                "_" + kaReWe.mandant.ToString() + "_" + kaReWe.FoundInWJ.ToString() + "__'yyyy_MM_dd");

            // The dialog's settings replace the document's own. Margins are in hundredths of an
            // inch, so 40 gives about 1 cm on each side.
            printDocument.PrinterSettings = printDialog.PrinterSettings;
            printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
            printDocument.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);

            // A new printer object is built for each job, because successive PrintPage calls must
            // continue where the last page ended. It gets the grid, the berater/mandant/FoundInWJ
            // title, a bold 12-point heading and a 6-point subtitle with the receipt ID.
            dataGridViewPrinter = new DataGridViewPrinter(dataGridViewBuchung, printDocument, kaReWe.berater.ToString() +
                "/" + kaReWe.mandant.ToString() + "/" + kaReWe.FoundInWJ.ToString(),
                false, true, "Informationen aus der Primanota",
                new Font("Verdana", 12, FontStyle.Bold, GraphicsUnit.Point), Color.Black, 
                true, "\n(Beleg-ID: " + beleg.guid + ")\n ",
                new Font("Verdana", 6, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true);

            // sonst Ok
            return true;
        }

        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Without a prepared printer, nothing is drawn and HasMorePages stays false, so the
            // job ends after this page.
            if (dataGridViewPrinter == null) return; 
            // DrawDataGridView returns true while rows remain; setting HasMorePages makes
            // PrintDocument raise PrintPage again for the next page.
            if (dataGridViewPrinter.DrawDataGridView(e.Graphics)) e.HasMorePages = true;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewBuchung.RowCount > 0)
                {
                    Tools.setStatus(this, "Exportiere nach Excel...");

                    // DataTable
                    dataGridViewBuchung.Columns["BediStatus"].HeaderText = "Status";
                    // BediStatus is hidden in the grid, but DGVToString exports every column, so
                    // its header is renamed to Status for the spreadsheet and stays renamed.
                    this.dataGridViewBuchung.Refresh();

                    exportExcel(dataGridViewBuchung);
                }
                else
                {
                    initMsgBox();

                    msgBox.AllowSaveResponse = false;
                    msgBox.Text = "Es wurden keine Buchungen gefunden, die exportiert werden können";
                    msgBox.Show(this);
                }
            }
            catch (Exception)
            {

            }
            finally
            {
                // The status set above is always ended, including after the empty-grid notice or a
                // swallowed exception.
                Tools.endStatus(this);
            }
        }

        private bool exportExcel(DataGridView dgv)
        {
            bool bResult = false;

            try
            {
                // Excel
                Type officeType = Type.GetTypeFromProgID("Excel.Application");
                // The ProgID lookup returns null when Excel is not registered, which leads to the
                // not-found message; a failed start or any later COM or clipboard error is
                // swallowed by the catch.
                if (officeType != null)
                {
                    object officeApp = Activator.CreateInstance(officeType);

                    if (officeApp != null)
                    {
                        object excelWorkbooks = officeApp.GetType().InvokeMember("Workbooks",
                                                     System.Reflection.BindingFlags.GetProperty,
                                                     null, officeApp, null);

                        object excelWorkbook = excelWorkbooks.GetType().InvokeMember("Add",
                                                            System.Reflection.BindingFlags.InvokeMethod,
                                                            null, excelWorkbooks, null);

                        // Fetches the sheet named "Tabelle1" from the new workbook; if no sheet
                        // has that name, the call throws and the export stops without a message.
                        object excelWorksheet = excelWorkbook.GetType().InvokeMember("Sheets",
                                                            System.Reflection.BindingFlags.GetProperty,
                                                            null, excelWorkbook, new object[] { "Tabelle1" });


                        object excelCells = excelWorksheet.GetType().InvokeMember("Range",
                                                      System.Reflection.BindingFlags.GetProperty,
                                                      null, excelWorksheet, new object[] { "A1" });


                        // The grid goes in as tab-separated text through the clipboard and is
                        // pasted at A1, so Excel splits it into cells. This replaces whatever the
                        // clipboard held, and the clipboard is emptied afterwards.
                        Clipboard.SetText(DGVToString(dgv));
                        excelWorksheet.GetType().InvokeMember("Paste",
                                                  System.Reflection.BindingFlags.InvokeMethod,
                                                  null, excelWorksheet, new object[] { excelCells });

                        Clipboard.Clear();

                        // Excel becomes visible only after the paste. The references are then
                        // dropped, and the visible Excel instance stays open for the user.
                        officeApp.GetType().InvokeMember("Visible",
                                                         System.Reflection.BindingFlags.SetProperty,
                                                         null, officeApp, new object[] { true });

                        excelCells = null;
                        excelWorksheet = null;
                        excelWorkbook = null;
                        excelWorkbooks = null;
                        officeApp = null;


                    }
                    else
                    {
                        MessageBox.Show("Microsoft Excel wurde nicht gefunden. \nZur Ausgabe wird diese benötigt.");
                    }

                }
                else
                {
                    MessageBox.Show("Microsoft Excel wurde nicht gefunden. \nZur Ausgabe wird diese benötigt.");
                }

                return bResult;

            }
            catch (Exception)
            {
                return (bResult);
            }
        }
        #endregion

        /// <summary>
        /// DataGridView in string
        /// </summary>
        private string DGVToString(DataGridView dgv)
        {
            // Builds one header line and one line per row, each field followed by a tab. Hidden
            // columns are included, because Columns and Cells are walked regardless of Visible.
            // Example: headers Konto and Betrag with one row 1200 and 50 give "Konto\tBetrag\t", a
            // line break, then "1200\t50.00\t" with the culture's separators.
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn col in dgv.Columns)
            {
                sb.Append(col.HeaderText);
                sb.Append("\t");
            }
            sb.Append(Environment.NewLine);
            foreach (DataGridViewRow dr in dgv.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    // DBNull cells add nothing but still get their tab, so the columns stay
                    // aligned; other cells use FormattedValue, so amounts and dates appear as
                    // formatted in the grid.
                    if (dc.Value != System.DBNull.Value)
                    {
                        sb.Append(dc.FormattedValue.ToString());
                    }
                    sb.Append("\t");
                }
                sb.Append(Environment.NewLine);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Form-Load
        /// </summary>
        private void FrmErgebnisListe_Load(object sender, EventArgs e)
        {
            try
            {
                // Buchungsdaten laden
                loadBuchungen();

                // Captions and formats are applied only when there are entries and the grid has
                // exactly as many columns as the table, because grid column i is matched to table
                // column i by position.
                if (dt != null && dt.Count > 0 && 
                    dataGridViewBuchung.Columns.Count == kaReWe.dataSetKaReWe.BuchungOutput.Columns.Count)
                {
                    // Spatenüberschriften

                    for (int i = 0; i < dataGridViewBuchung.Columns.Count; i++)
                    {
                        dataGridViewBuchung.Columns[i].HeaderText = kaReWe.dataSetKaReWe.BuchungOutput.Columns[i].Caption;
                        // Right alignment is the default; below, dates are centred and the listed
                        // text columns are left-aligned.
                        dataGridViewBuchung.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        if (typeof(decimal) == kaReWe.dataSetKaReWe.BuchungOutput.Columns[i].DataType)
                        {
                            // Amounts get group separators and two decimals. For example, 1234.5
                            // shows as 1,234.50 in the culture's separators, and 0 shows as 0.00.
                            dataGridViewBuchung.Columns[i].DefaultCellStyle.Format = "#,###,##0.00";
                        }
                        else if (typeof(DateTime) == kaReWe.dataSetKaReWe.BuchungOutput.Columns[i].DataType)
                        {
                            // Dates show only day and month, e.g. the 7th of March as 07.03.; the
                            // year is left out.
                            dataGridViewBuchung.Columns[i].DefaultCellStyle.Format = "dd.MM.";
                            dataGridViewBuchung.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        }
                        else if (dataGridViewBuchung.Columns[i].HeaderText.Equals("Buchungstext") ||
                            dataGridViewBuchung.Columns[i].HeaderText.Equals("Stapel") ||
                            dataGridViewBuchung.Columns[i].HeaderText.Equals("ZI") ||
                            dataGridViewBuchung.Columns[i].HeaderText.Equals("HK") ||
                            dataGridViewBuchung.Columns[i].HeaderText.Equals("Belegsystem"))
                        {
                            dataGridViewBuchung.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        }
                    }
                }
                // Hides empty columns once on load. This flips showEmptyColumns to true and leaves
                // the caption offering to show them again.
                if (kaReWe.dataSetKaReWe.BuchungOutput != null && kaReWe.dataSetKaReWe.BuchungOutput.Count > 0 &&
                    !showEmptyColumns)
                {
                    this.btnEmptyColumns.Text = sShowEmptyColumns;
                    this.showHideEmptyColumns(showEmptyColumns);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Errors during auto-sizing are ignored and leave the current widths.
        /// </summary>
        private void resizeColumns(DataGridView dgv)
        {
            try
            {
                // Spaltenbreiten setzen
                dgv.AutoResizeColumns();
            }
            catch
            {
            }
        }

        #region Vorheriger/Nächster Beleg

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Next and Prev both close with OK; the caller reads isNext to know which neighbour to
            // load.
            this._isNext = true;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Runs once the form is visible, so the message boxes have it as owner. For an empty
        /// result, it reports either a missing receipt date or that the entry was not found in the
        /// current data path. Each message appears only while its Tools flag is set, and ticking
        /// "don't show again" clears that flag. The one-path and multi-path branches use the same
        /// text.
        /// </summary>
        private void FrmErgebnisListe_Shown(object sender, EventArgs e)
        {
            // keine Gegenbuchungen gefunden
            if (this.dt.Count == 0)
            {
                // kein Buchungsdatum
                if (this.beleg.datum == "")
                {
                    initMsgBox();

                    msgBox.Text = "Der Buchungssatz kann nicht angezeigt werden, da das Belegdatum fehlt. " + 
                        "Bitte hinterlegen Sie ein Datum zum Beleg.";

                    if (Tools.bShowKeinDatum) msgBox.Show(this);

                    // SaveResponse is read even when the box was not shown; deleteMsgBox then
                    // discards the box so the next use starts fresh.
                    if (msgBox.SaveResponse) Tools.bShowKeinDatum = false;

                    deleteMsgBox();
                }
                // Buchungsdaten nicht im lokalen Datenpfad
                else
                {
                    // The number of data paths only selects the branch; a null result takes the
                    // multi-path branch.
                    string[] datenpfade = Tools.getDatenpfade();
                    // nur ein Datenpfad -> nix zu klicken
                    initMsgBox();
                    if (datenpfade != null && datenpfade.Length == 1)
                    {
                        msgBox.Text = "Im aktuellen Datenpfad wurde der Buchungssatz nicht gefunden.";

                        if (Tools.bShowDatenpfadNichtGefunden) msgBox.Show(this);
                    }
                    // mehrere Datenpfade 
                    else
                    {
                        msgBox.Text = "Im aktuellen Datenpfad wurde der Buchungssatz nicht gefunden.";

                        if (Tools.bShowDatenpfadNichtGefunden) msgBox.Show(this);
                    }

                    // The flag is cleared only if it was set and the user ticked the box.
                    if (Tools.bShowDatenpfadNichtGefunden && msgBox.SaveResponse) Tools.bShowDatenpfadNichtGefunden = false;
                    deleteMsgBox();
                }
            }
        }

        private void btnPrev_Click(object sender, EventArgs e)
        {
            this._isNext = false;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        private void btnHelp_Click(object sender, EventArgs e)
        {
            Tools.showHelpFile(this);
        }

        private void FrmErgebnisListe_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Tools.showHelpFile(this);
        }

        /// <summary>
        /// Saves the size. If empty columns are currently hidden, it shows them again, which flips
        /// showEmptyColumns back to false.
        /// </summary>
        private void FrmErgebnisListe_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveSettings();

            // zurücksetzen
            if (showEmptyColumns)
            {
                btnEmptyColumns.Text = sHideEmptyColumns;
                this.showHideEmptyColumns(showEmptyColumns);
            }
        }

        /// <summary>
        /// The columns are auto-sized to their content each time the grid is bound and whenever it
        /// becomes visible.
        /// </summary>
        private void dataGridViewBuchung_DataSourceChanged(object sender, EventArgs e)
        {
            resizeColumns(dataGridViewBuchung);
        }

        private void dataGridViewBuchung_VisibleChanged(object sender, EventArgs e)
        {
            if (dataGridViewBuchung.Visible)
            {
                resizeColumns(dataGridViewBuchung);
            }
        }

    }
}

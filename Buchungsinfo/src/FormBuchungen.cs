/*
 * Shows the bookings from konsistenzpruefung.dtBuchungen whose status is PAPIERKORB, GELOESCHT or
 * UNGEBUCHT in two grids, optionally limited to one Stapel picked in cmbVorlauf. The caller must
 * pass the IKonsistenzpruefung to bindKonsistenzpruefung before the form loads. Load then runs
 * init, which fills the combo box and loads the grids through loadBuchungen. Every later combo
 * change rebuilds the two filtered tables from the unchanged source table dt and rearranges
 * tLP_All so that one grid or both share the height. Printing and Excel export both read the
 * hidden grid dgvTmpPrint, which adaptExcelPrintOutput fills by merging the two filtered tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using Logik;
using System.Drawing.Printing;
using Printing;
using Tools.MsgBoxLib;


namespace Buchungsinfo
{
    public partial class FormBuchungen : Form
    {
        #region Start Code
        //###############################################################################
        #region constructor / init / destroy / load settings

        private IKonsistenzpruefung konsistenzpruefung;
        ColumnComparer columnComparer = new ColumnComparer();
        /// <summary>
        /// Complete source table handed to init. It is never filtered itself; loadBuchungen
        /// rebuilds dtTempGeloescht and dtTempUngebucht from it on every call.
        /// </summary>
        private DataSetKaReWe.BuchungOutputDataTable dt;
        /// <summary>
        /// Rows with status UNGEBUCHT, limited to the selected Stapel. Bound to
        /// dataGridViewUngebucht and merged after the deleted rows by adaptExcelPrintOutput.
        /// </summary>
        private DataSetKaReWe.BuchungOutputDataTable dtTempUngebucht;
        /// <summary>
        /// Rows with status PAPIERKORB or GELOESCHT, limited to the selected Stapel. Bound to
        /// dataGridViewBuchung and used as the base copy in adaptExcelPrintOutput.
        /// </summary>
        private DataSetKaReWe.BuchungOutputDataTable dtTempGeloescht;
        /// <summary>
        /// Button captions. The caption always names what the next click will do, not the current
        /// state.
        /// </summary>
        private const string sHideEmptyColumns = "&Leere Spalten ausblenden";
        private const string sShowEmptyColumns = "&Leere Spalten einblenden";
        /// <summary>
        /// True means the next click shows empty columns, so empty columns are currently hidden or
        /// about to be. The constructor leaves it true, and each click inverts it after acting.
        /// </summary>
        private bool showEmptyColumns;
        /// <summary>
        /// Sentinel combo entry meaning no Stapel filter. Everywhere it is recognised by string
        /// equality with this constant.
        /// </summary>
        private const string sComboboxAll = "- Alle selektierten -";
        /// <summary>
        /// Counted once in init from the Belegsystem column. FormBuchungen_Shown checks the DDMS
        /// and DORG counts to decide whether to show the hint box.
        /// </summary>
        private int anzBelegeBEDI = 0, anzBelegeDORG = 0, anzBelegeDDMS = 0;
        private Koordinaten koord;
        /// <summary>
        /// Created anew by each SetupThePrinting and consumed page by page in
        /// printDocument_PrintPage. It stays null until the first print setup.
        /// </summary>
        DataGridViewPrinter dataGridViewPrinter;



        /// <summary>
        /// InitializeComponent must come first because loadSettings and the button handling touch
        /// designer controls. The grids have no columns yet, so showHideEmptyColumns(false) only
        /// sets the flag-driven caption state. With showEmptyColumns false on entry, the caption
        /// becomes the show text and the flag ends up true.
        /// </summary>
        public FormBuchungen()
        {
            InitializeComponent();
            loadSettings();
            
            // Leere Spalten ausblenden Button
            if (showEmptyColumns)
            {
                btnEmptyColumns.Text = sHideEmptyColumns;
            }
            else
            {
                btnEmptyColumns.Text = sShowEmptyColumns;
            }
            showHideEmptyColumns(showEmptyColumns);

            //Koordinaten-Objekt initalisieren
            koord = new Koordinaten();

            // Toggle between Button
            showEmptyColumns = !showEmptyColumns;
        }



        /// <summary>
        /// Applies the stored left and top from the Vorlaeufe settings and the stored width and
        /// height from the Buchungen settings. Only the width and height are written back, in
        /// saveSettings.
        /// </summary>
        private void loadSettings()
        {
            Tools.customizeWindow(this, Properties.Settings.Default.VorlaeufeLeft, Properties.Settings.Default.VorlaeufeTop,
                Properties.Settings.Default.BuchungenWidth, Properties.Settings.Default.BuchungenHeight);
        }
        #endregion constructor / load-settings


        /*****************************************************************************/
        #region public
        public void bindKonsistenzpruefung(IKonsistenzpruefung konsistenzpruefung)
        {
            // Must run before the form loads. Load, init, loadBuchungen and every error handler
            // use this reference without a null check.
            this.konsistenzpruefung = konsistenzpruefung;

            if (konsistenzpruefung.isPro)
            {
                Icon = global::Buchungsinfo.Properties.Resources.BRIDALIO;
            }
        }
        #endregion public


        /*************  private **********/
        #region private
        /*****************************************************************************/
        private bool init(DataSetKaReWe.BuchungOutputDataTable dt)
        {
            // Runs once from FormBuchungen_Load. It returns false and shows the message through
            // konsistenzpruefung when anything throws. On an empty or null table the combo box
            // holds only the all-entry and no grid gets bound.
            bool success = false;
            string value = "";

            try
            {
                // Prefixes the designer caption with the program name and the fixed text 1.5.
                this.Text = Program.KOMP_NAME + " 1.5" + " - " + this.Text;

                this.dt = dt;

                // The all-entry goes in before any Stapel value, so it exists even when the table
                // is empty.
                cmbVorlauf.Items.Add(sComboboxAll);

                // Suche die verschiedenen Vorlaeufe:
                if (dt != null && dt.Rows.Count > 0)
                {
                    // A single pass collects the distinct Stapel values for the combo box and
                    // counts rows per Belegsystem. Values other than BEDI, DORG and DDMS are not
                    // counted.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //1. Vorlaeufe werden in cmbVorlauf geladen:
                        value = (String)dt.Rows[i][dt.StapelColumn];
                        if (!cmbVorlauf.Items.Contains(value))
                        {
                            cmbVorlauf.Items.Add(value);
                        }
                        if (((String)dt.Rows[i][dt.BelegsystemColumn]).Equals("BEDI"))
                        {
                            anzBelegeBEDI++;
                        }
                        else if (((String)dt.Rows[i][dt.BelegsystemColumn]).Equals("DORG"))
                        {
                            anzBelegeDORG++;
                        }
                        else if (((String)dt.Rows[i][dt.BelegsystemColumn]).Equals("DDMS"))
                        {
                            anzBelegeDDMS++;
                        }
                    }

                    //Es wird der erste Eintrag vom Stapel selektiert
                    //falls mehr als 2 unterschiedliche Stapel vorhanden sind, 
                    //wird der erste ausgewaehlt. Ansonsten der zweite Eintrag
               
                    cmbVorlauf.SelectedIndex = 0;
                    // Because the designer sets Sorted, index 0 is whichever item sorts first,
                    // which may be the all-entry or a Stapel. With exactly two items, meaning one
                    // distinct Stapel, that Stapel is selected. Each assignment to SelectedIndex
                    // that changes it raises SelectedIndexChanged, which already runs
                    // loadBuchungen before the call below.
                    if (cmbVorlauf.Items.Count == 2)
                    {
                        cmbVorlauf.SelectedIndex = 1;
                    }

                    //erster Lade der Buchungen
                    loadBuchungen();
                }

                

                success = true;
            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.Message);
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Splits dt by status, filters by the selected Stapel, binds the non-empty results and
        /// arranges tLP_All. It returns true even when nothing was bound. Errors are shown as a
        /// message and give false.
        /// </summary>
        private bool loadBuchungen()
        {
            bool success = false;
            string value = "";

            try
            {

                //da die Tabelle von aussen gefuellt wird, braucht sie nicht geholt werden
                if (dt != null && cmbVorlauf.Items.Count > 0)
                {

                    // Fresh tables on each call, so a previous Stapel filter never carries over.
                    // ImportRow copies the rows, so the removals below leave dt unchanged.
                    dtTempGeloescht = new DataSetKaReWe.BuchungOutputDataTable();
                    dtTempUngebucht = new DataSetKaReWe.BuchungOutputDataTable();

                    for (int i = 0; i < dt.Count; i++)
                    {
                        // The match is exact and case-sensitive. PAPIERKORB and GELOESCHT both go
                        // to the deleted table, and rows with any other status appear in neither
                        // grid.
                        if (dt[i].BediStatus.Equals("PAPIERKORB"))
                        {
                            dtTempGeloescht.ImportRow(dt[i]);
                        }
                        else if (dt[i].BediStatus.Equals("GELOESCHT"))
                        {
                            dtTempGeloescht.ImportRow(dt[i]);
                        }
                        else if (dt[i].BediStatus.Equals("UNGEBUCHT"))
                        {
                            dtTempUngebucht.ImportRow(dt[i]);
                        }
                    }

                    // With no selection nothing is filtered or bound, although the two tables were
                    // still rebuilt.
                    if (cmbVorlauf.SelectedIndex >= 0)
                    {
                        value = (String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex];

                        if (!value.Equals(sComboboxAll))
                        {
                            if (dtTempGeloescht.Count > 0)
                            {
                                // Walks backwards so that removing row i does not shift rows not
                                // yet checked. For example, with rows A, B, C where A and C
                                // mismatch, C is removed first and A stays at index 0.
                                for (int i = dtTempGeloescht.Rows.Count - 1; i >= 0; i--)
                                {
                                    if ((string)dtTempGeloescht.Rows[i][dt.StapelColumn.ColumnName] != value)
                                    {
                                        dtTempGeloescht.Rows.Remove(dtTempGeloescht.Rows[i]);
                                    }
                                }
                                // Commits the removals so the table holds only the rows of the
                                // selected Stapel before it is bound.
                                dtTempGeloescht.AcceptChanges();
                            }
                            if (dtTempUngebucht.Count > 0)
                            {
                                for (int i = dtTempUngebucht.Rows.Count - 1; i >= 0; i--)
                                {
                                    if ((string)dtTempUngebucht.Rows[i][dt.StapelColumn.ColumnName] != value)
                                    {
                                        dtTempUngebucht.Rows.Remove(dtTempUngebucht.Rows[i]);
                                    }
                                }
                                dtTempUngebucht.AcceptChanges();
                            }
                        }


                        //set datasource
                        if (dtTempGeloescht.Count > 0 && dtTempUngebucht.Count > 0 || dtTempGeloescht.Count < 1 && dtTempUngebucht.Count < 1)
                        {
                            // Case with both tables non-empty, or both empty so that neither grid
                            // keeps the previous Stapel's rows. Each grid gets half of the layout:
                            // tLP_All rows 1 and 3 are 50 percent each, row 2 is a 10-pixel gap,
                            // row 0 holds the combo and row 4 the buttons.
                            dataGridViewBuchung.DataSource = dtTempGeloescht;
                            dataGridViewUngebucht.DataSource = dtTempUngebucht;

                            panel_ungebucht.Visible = true;
                            panel_geloescht.Visible = true;

                            tLP_All.SetRowSpan(panel_geloescht, 1);

                            // The ungebucht-only case below may have moved the panel up to row 1.
                            // This moves it back to row 3 so it no longer overlaps the deleted
                            // panel.
                            TableLayoutPanelCellPosition pos = tLP_All.GetCellPosition(panel_ungebucht);
                            if (pos.Row == 1)
                                pos.Row += 2;

                            tLP_All.SetCellPosition(panel_ungebucht, pos);
                            tLP_All.SetRowSpan(panel_ungebucht, 1);


                            // With all Stapel shown, the Stapel column tells rows apart. With one
                            // Stapel selected every row has the same value, so the column is
                            // hidden. The name is taken from a fresh table instance because the
                            // generated column name is the same in every instance.
                            if (value.Equals(sComboboxAll))
                            { 
                                dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                                dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                            }
                            else
                            {
                                dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                                dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                            }

                            
                            // Replaces the raw status codes with readable labels only after
                            // binding, because it works on grid cells.
                            adaptBediStatus(dataGridViewBuchung);
                            adaptBediStatus(dataGridViewUngebucht);

                            this.Refresh();
                        }

                        // Case with only deleted rows. A row span of 3 lets the panel cover rows 1
                        // to 3, including the gap and the hidden ungebucht panel's row.
                        if (dtTempGeloescht.Count > 0 && dtTempUngebucht.Count < 1)
                        {
                            dataGridViewBuchung.DataSource = dtTempGeloescht;
                            
                            panel_ungebucht.Visible = false;
                            panel_geloescht.Visible = true;

                            tLP_All.SetRowSpan(panel_geloescht, 3);


                            if (value.Equals(sComboboxAll))
                            {
                                dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                            }
                            else
                            {
                                dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                            }

                            adaptBediStatus(dataGridViewBuchung);

                            this.Refresh();
                        }

                        // Case with only unbooked rows. The panel moves from row 3 up to row 1 and
                        // spans rows 1 to 3, while the deleted panel is hidden.
                        if (dtTempGeloescht.Count < 1 && dtTempUngebucht.Count > 0)
                        {
                            dataGridViewUngebucht.DataSource = dtTempUngebucht;

                            panel_ungebucht.Visible = true;
                            panel_geloescht.Visible = false;


                            TableLayoutPanelCellPosition pos = tLP_All.GetCellPosition(panel_ungebucht);
                            if (pos.Row == 3)
                                pos.Row -= 2;

                            tLP_All.SetCellPosition(panel_ungebucht, pos);
                            tLP_All.SetRowSpan(panel_ungebucht, 3);

                            if (value.Equals(sComboboxAll))
                            {
                                dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                            }
                            else
                            {
                                dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                            }

                            adaptBediStatus(dataGridViewUngebucht);

                            this.Refresh();
                        }

                    }
                }

                success = true;
            }
            catch (Exception ex)
            {
                success = false;
                konsistenzpruefung.MessageBox(this, ex.Message);
            }

            return success;
        }

        /// <summary>
        /// AutoResizeColumns without arguments fits each column to its header and all its cells.
        /// Exceptions are reported instead of thrown to the event handler.
        /// </summary>
        private void resizeColumns(DataGridView dgv)
        {
            try
            {
                //Groesse der Spaltenbreite pro Tabelle anpassen in Abhaengigkeit der verwendeten Daten
                dgv.AutoResizeColumns();

            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.Message);
            }
        }


        #endregion private methods
        /****************** private GUI ***************/
        #region private gui


        private void FormBuchungen_Load(object sender, EventArgs e)
        {
            try
            {
                // The cast assumes dtBuchungen really is a BuchungOutputDataTable. init must run
                // before AdaptHeadlines because the grids only get columns once they are bound.
                init((DataSetKaReWe.BuchungOutputDataTable)konsistenzpruefung.dtBuchungen);
                //Die Tabelle "Buchung" muss mit der Übersetzung in Lang von "ResultColumns" uebereinstimmen
                //da hier, ebenso aus "ResultColumns", die Spalten-Überschriften uebersetzt werden.
                AdaptHeadlines(dataGridViewBuchung);
                AdaptHeadlines(dgvTmpPrint);
                AdaptHeadlines(dataGridViewUngebucht);

                if (dataGridViewBuchung.Columns.Count > 0)
                {
                    // The existence check guards the name lookup. Columns only exist if the grid
                    // was bound, i.e. it had rows for the initial selection.
                    dataGridViewBuchung.Columns["BediStatus"].HeaderText = "Status";
                }

                if (dataGridViewUngebucht.Columns.Count > 0)
                {
                    // Every row in this grid has status UNGEBUCHT, so the column is hidden there.
                    dataGridViewUngebucht.Columns["BediStatus"].Visible = false;
                }

                if (dgvTmpPrint.Columns.Count > 0)
                {
                    dgvTmpPrint.Columns["BediStatus"].HeaderText = "Status";
                }
            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.ToString());
            }
        }

    
        /// <summary>
        /// <para>If we have the same amount of columns and rows as in our datatable dtBuchungen, it's kinda save to asume that we may translate the captions from 
        /// dtBuchungen into the Header-Texts. As result, missing Header texts of DataGridViewBuchungen or dgvTmpPrint must be the result of an faulty 
        /// programmed binding of the DataTable in columns of the DGV (Column-name) doesn't fit in the name of columns of the table. We need to be sure that
        /// the captions may be assigned (corrected Column-names) before this sub is called. Therefore the Columns-count (or preconditions) must fit.</para>
        /// <para>Wir übersetzen die Header-Texte aus dataset dtBuchungen. Kein Mapping der korrekten Column-Names, sondern nur mit Spalten-Nummer. D.h.
        /// Die Column-Nam der dtBuchungen muessen mit dem Header-Text damit uebereinstimmen. Fuer Monat=Monat, etc.pp.
        /// Die Zuweisung ist nur korrekt, wenn auch alle Spalten der Belegpruefung unveraendert verfuegbar sind.</para>
        /// </summary>
        /// <param name="dgv">DataView in form of an DataGridView that needs an pretty renaming of its columns/header-texts</param>
        private void AdaptHeadlines(DataGridView dgv)
        {
            // Captions are copied by position, not by name. They only line up when the grid has
            // exactly as many columns as dtBuchungen in the same order. Otherwise nothing is
            // changed apart from the refresh.
            if (dgv.Columns.Count == konsistenzpruefung.dtBuchungen.Columns.Count)
            {
                for (int i = 0; i < dgv.Columns.Count; i++)
                {
                    dgv.Columns[i].HeaderText = konsistenzpruefung.dtBuchungen.Columns[i].Caption;
                    dgv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                    // Everything is right-aligned first. Decimal columns then get grouping and two
                    // decimals, e.g. 1234.5 shows as 1,234.50 with the current culture's
                    // separators. Date columns show only the two-digit day and month with trailing
                    // dots, centred.
                    if (typeof(decimal) == konsistenzpruefung.dtBuchungen.Columns[i].DataType)
                    {
                        dgv.Columns[i].DefaultCellStyle.Format = "#,###,##0.00";
                    }
                    else if (typeof(DateTime) == konsistenzpruefung.dtBuchungen.Columns[i].DataType)
                    {
                        dgv.Columns[i].DefaultCellStyle.Format = "dd.MM.";
                        dgv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    }
                    else if (dgv.Columns[i].HeaderText.Equals("Buchungstext") ||
                        dgv.Columns[i].HeaderText.Equals("Stapel") ||
                        dgv.Columns[i].HeaderText.Equals("ZI") ||
                        dgv.Columns[i].HeaderText.Equals("HK") ||
                        dgv.Columns[i].HeaderText.Equals("Belegsystem"))
                    {
                        // These text columns are matched by the caption just assigned above and
                        // are left-aligned. This applies only to columns that are neither decimal
                        // nor date.
                        dgv.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    }
                }


            }
            dgv.Refresh();
        }

        /// <summary>
        /// Always two decimals with grouping, e.g. 0.5 gives 0.50 and 1234567.891 gives
        /// 1,234,567.89 with the current culture's separators.
        /// </summary>
        private string formatUmsatz(decimal Umsatz)
        {
            return Umsatz.ToString("#,##0.00");
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing raises FormClosed, which saves the window size.
            this.Close();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // When one Stapel is selected, the Stapel column of both visible grids is shown for
            // the duration of printing and hidden again afterwards. The column count checks skip
            // grids that were never bound.
            try
            {
                //Spalte "Stapel" ein-/ausblenden
                String value = (String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex];
                if (!value.Equals(sComboboxAll))
                {
                    if (dataGridViewBuchung.ColumnCount > 0)
                    {
                        dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                    }
                    if (dataGridViewUngebucht.ColumnCount > 0)
                    {
                        dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = true;
                    }
                }

                // SetupThePrinting returns false when the print dialog is cancelled. In that case
                // nothing is printed, but the column is still hidden again below.
                if (SetupThePrinting())
                {
                    printDocument.Print();
                }


                //Spalte "Stapel" ein-/ausblenden
                if (!value.Equals(sComboboxAll))
                {
                    if (dataGridViewBuchung.ColumnCount > 0)
                    {
                        dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                    }
                    if (dataGridViewUngebucht.ColumnCount > 0)
                    {
                        dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.Message);

            }
            finally
            {
                // Hides the status window whether printing succeeded, failed or was cancelled.
                Program.frmStatus.Visible = false;
            }
        }


        private void btnExcel_Click(object sender, System.EventArgs e)
        {
            try
            {
                //Status-Fenster aufrufen
                Program.frmStatus.updateStatus(this, CurrentDialog.Buchungen, "Exportiere nach Excel...");
                // The status window is updated and ended right away, before the export itself
                // runs.
                Program.frmStatus.endStatus(this);


                // Rebuilds dgvTmpPrint from the current filtered tables so the export matches what
                // the grids show.
                adaptExcelPrintOutput();

                konsistenzpruefung.exportExcel(dgvTmpPrint);

            }
            catch (Exception ex)
            {
                konsistenzpruefung.MessageBox(this, ex.Message);
            }
            finally
            {
                Program.frmStatus.Visible = false;
            }
        }

        private void cmbVorlauf_SelectedIndexChanged(object sender, EventArgs e)
        {
            loadBuchungen();
            // Binding regenerates the grids' columns, so the captions and formats are set again.
            AdaptHeadlines(dataGridViewBuchung);
            AdaptHeadlines(dataGridViewUngebucht);

            //if you have shown the empty Columns but change the "Stapel", then reset the Buttons to "show empty columns".
            if (showEmptyColumns)
            {
                // Only when the flag is true, meaning the empty columns are in the hidden state,
                // does the freshly loaded data get its empty columns hidden again. In the shown
                // state nothing is called and the caption stays as it was.
                showHideEmptyColumns(!showEmptyColumns);
            }

        }

        /// <summary>
        /// The caption is set to the action of the following click before the current action runs.
        /// For example, from the constructor state (flag true) a click sets the hide caption, shows
        /// all columns and leaves the flag false.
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

            showHideEmptyColumns(showEmptyColumns);

            showEmptyColumns = !showEmptyColumns;
        }
        /// <summary>
        /// showHideEmptyColumns Sets all Columns visible or invisible that hold no information. 
        /// </summary>
        /// <param name="bVisible"></param>
        private void showHideEmptyColumns(bool bVisible)
        {
            // Decides per column from its first non-blank cell only. A column whose cells are all
            // blank, or whose first non-blank value is ZI or RE, counts as empty and gets
            // visibility bVisible. Every other column is forced visible. For example, the values
            // "", "RE", "ABC" count as empty, while "", "X" do not.
            bool okToHide = false;

            if (dataGridViewBuchung != null)
            {
                // Each column is first made visible and then hidden if it counts as empty, so
                // calling with true restores columns hidden earlier.
                for (int i = dataGridViewBuchung.Columns.Count - 1; i >= 0; i--)
                {
                    okToHide = true;
                    for (int k = 0; k < dataGridViewBuchung.Rows.Count; k++)
                    {
                        // ToString on the cell value turns a DBNull into an empty string, so null
                        // database fields count as blank.
                        if (dataGridViewBuchung.Rows[k].Cells[i].Value.ToString().Trim().Length > 0)
                        {
                            if (dataGridViewBuchung.Rows[k].Cells[i].Value.ToString().Equals("ZI") || dataGridViewBuchung.Rows[k].Cells[i].Value.ToString().Equals("RE"))
                            {
                                okToHide = true;
                                break;
                            }
                            else
                            {
                                okToHide = false;
                                break;
                            }
                        }
                    }
                    dataGridViewBuchung.Columns[i].Visible = true;
                    if (okToHide)
                    {
                        dataGridViewBuchung.Columns[i].Visible = bVisible;
                    }

                    //Achtung: Spalte Stapel hat unwiederuflich Probleme mit Excel-Export und verschiebt zusaetzlich die 
                    //Toolbar!STACKOVERFLOW gibt keine Hilfle. Welches ist die Ursache von dem Spaltenumformat im DGV?
                    //Dito Tabelle dgvTmpPrint

                    //Keine Prüfung
                    if (!((String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex]).Equals(sComboboxAll))
                    {
                        // With one Stapel selected, the Stapel column stays hidden whatever its
                        // contents, matching loadBuchungen.
                        dataGridViewBuchung.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false; 
                    }
                }
                this.Refresh();
            }
            // Same rule as for dataGridViewBuchung, applied to the unbooked grid.
            if (dataGridViewUngebucht != null)
            {
                for (int i = dataGridViewUngebucht.Columns.Count - 1; i >= 0; i--)
                {
                    okToHide = true;
                    for (int k = 0; k < dataGridViewUngebucht.Rows.Count; k++)
                    {
                        if (dataGridViewUngebucht.Rows[k].Cells[i].Value.ToString().Trim().Length > 0)
                        {
                            if (dataGridViewUngebucht.Rows[k].Cells[i].Value.ToString().Equals("ZI")|| dataGridViewUngebucht.Rows[k].Cells[i].Value.ToString().Equals("RE"))
                            {
                                okToHide = true;
                                break;
                            }
                            else
                            {
                                okToHide = false;
                                break;
                            }
                        }
                    }
                    dataGridViewUngebucht.Columns[i].Visible = true;
                    if (okToHide)
                        dataGridViewUngebucht.Columns[i].Visible = bVisible;

                    //Keine Prüfung
                    if (!((String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex]).Equals(sComboboxAll))
                        dataGridViewUngebucht.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                }
                this.Refresh();
            }
            // Same rule written compactly: the first non-blank cell decides, and the loop stops
            // there.
            if (dgvTmpPrint != null)
            {
                for (int i = dgvTmpPrint.Columns.Count - 1; i >= 0; i--)
                {
                    okToHide = true;
                    for (int k = 0; k < dgvTmpPrint.Rows.Count; k++)
                    {
                        string cellText = dgvTmpPrint.Rows[k].Cells[i].Value.ToString();
                        if (cellText.Trim().Length > 0)
                        {
                            okToHide = cellText.Equals("ZI") || cellText.Equals("RE");
                            break;
                        }
                    }
                    dgvTmpPrint.Columns[i].Visible = true;
                    if (okToHide)
                        dgvTmpPrint.Columns[i].Visible = bVisible;

                    //Keine Prüfung
                    if (!((String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex]).Equals(sComboboxAll))
                        dgvTmpPrint.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                }
                this.Refresh();
            }

            // Column rebuilding and the visibility changes above can undo the status caption and
            // the hidden status column. These lines re-apply the settings made in
            // FormBuchungen_Load.
            if (dtTempGeloescht != null && dtTempGeloescht.Rows.Count > 0)
            {
                dataGridViewBuchung.Columns["BediStatus"].HeaderText = "Status";
            }

            if (dtTempUngebucht != null && dtTempUngebucht.Rows.Count > 0)
            {
                dataGridViewUngebucht.Columns["BediStatus"].Visible = false;
            }

            if (dgvTmpPrint != null && dgvTmpPrint.RowCount > 0)
            {
                dgvTmpPrint.Columns["BediStatus"].HeaderText = "Status";

                // ZI and HK are always hidden in the print and export grid, whatever bVisible
                // says.
                dgvTmpPrint.Columns["ZI"].Visible = false;
                dgvTmpPrint.Columns["HK"].Visible = false;
               
            }

            this.Refresh();
        }

        #endregion private gui

        /****************** PRINTING *********************************/
        #region printing


        private bool SetupThePrinting()
        {
            // The dialog only allows the whole document and no file output. Landscape is preset
            // before the dialog opens, so the user sees it as the default.
            PrintDialog printDialog = new PrintDialog();
            printDialog.AllowCurrentPage = false;
            printDialog.AllowPrintToFile = false;
            printDialog.AllowSelection = false;
            printDialog.AllowSomePages = false;
            printDialog.PrintToFile = false;
            printDialog.ShowHelp = false;
            printDialog.ShowNetwork = false;

            printDialog.PrinterSettings.DefaultPageSettings.Landscape = true;

            if (printDialog.ShowDialog() != DialogResult.OK)
                return false;

            // The quoted part of the format string is literal text and only yyyy_MM_dd is replaced
            // by today's date. For example, berater 1, mandant 2 and jahr 3 give
            // Belegpruefung_1_2_3__ followed by year_month_day.
            printDocument.DocumentName = DateTime.Today.ToString("'Belegpruefung_" + konsistenzpruefung.berater.ToString() +
                "_" + konsistenzpruefung.mandant.ToString() + "_" + konsistenzpruefung.jahr.ToString() + "__'yyyy_MM_dd");

            printDocument.PrinterSettings = printDialog.PrinterSettings;
            printDocument.DefaultPageSettings = printDialog.PrinterSettings.DefaultPageSettings;
            // Margins are in hundredths of an inch, so 40 gives 0.4 inch on every side.
            printDocument.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(40, 40, 40, 40);

            // Builds the merged table first, because the hiding loop below needs dgvTmpPrint's
            // columns and rows.
            adaptExcelPrintOutput();

            if (dgvTmpPrint != null)
            {
                //Spalten mit leeren Inhalt nicht drucken
                bool okToHide;
                for (int i = dgvTmpPrint.Columns.Count - 1; i >= 0; i--)
                {
                    okToHide = true;
                    for (int k = 0; k < dgvTmpPrint.Rows.Count; k++)
                    {
                        // Unlike showHideEmptyColumns, only truly blank columns are dropped from
                        // the print. A column holding only ZI or RE values is kept, although ZI
                        // and HK are hidden further down by name.
                        if (dgvTmpPrint.Rows[k].Cells[i].Value.ToString().Trim().Length > 0)
                        {
                            okToHide = false;
                            break;
                        }
                    }
                    dgvTmpPrint.Columns[i].Visible = true;
                    if (okToHide)
                        dgvTmpPrint.Columns[i].Visible = false;

                    //Keine Prüfung
                    if (!((String)cmbVorlauf.Items[cmbVorlauf.SelectedIndex]).Equals(sComboboxAll))
                        dgvTmpPrint.Columns[new DataSetKaReWe.BuchungOutputDataTable().StapelColumn.ColumnName].Visible = false;
                }




                //aktualisiere die status werte von BEDI auf PAPIERKORB/GELOESCHT/UNGEBUCHT
                adaptBediStatus(dgvTmpPrint);

                // adaptBediStatus runs again just above. This is harmless because the labels it
                // writes no longer match UNGEBUCHT or GELOESCHT, and Papierkorb maps to itself.
                if (dgvTmpPrint.Columns.Count > 0)
                {
                    dgvTmpPrint.Columns["BediStatus"].HeaderText = "Status";

                    dgvTmpPrint.Columns["ZI"].Visible = false;
                    dgvTmpPrint.Columns["HK"].Visible = false;
                }

                this.Refresh();

            }

            //Erzeugung des Druckobjektes
            dataGridViewPrinter = new DataGridViewPrinter(dgvTmpPrint, printDocument,
                konsistenzpruefung.berater.ToString() + "/" + konsistenzpruefung.mandant.ToString() + "/" + konsistenzpruefung.jahr.ToString(),
                false,                          // is with header on front page
                true,                           //render cell borders
                "Ergebnisse der Beleglinkprüfung",
                new Font("Verdana", 12, FontStyle.Bold, GraphicsUnit.Point),
                Color.Black,
                true,
                " ",
                new Font("Verdana", 6, FontStyle.Bold, GraphicsUnit.Point),
                Color.Black,
                true
            );

            // Reached only after the dialog was confirmed and the printer object exists, so
            // printDocument.Print() in btnPrint_Click finds a non-null dataGridViewPrinter.
            return true;

        }


        /// <summary>
        /// Setzt die Spalte Bedi-Status auf pro Datensatz richtig. 
        /// BEDI -> Ungebucht Kennzeichen  (ungebuchte Belege)
        /// BEDI -> gelöscht/PAPIERKORB    wie in Buchungen Online entnehmbar
        /// Der Datensatz in der DatenBank bleibt unverändert BEDI
        /// </summary>
        /// <param name="dgv"></param>
        private void adaptBediStatus(DataGridView dgv)
        {
            // Reads the code from the BediStatus cell by name, but writes the label into the last
            // grid column. UNGEBUCHT becomes Ohne Gebucht-Kennzeichen, PAPIERKORB becomes
            // Papierkorb and GELOESCHT becomes gelöscht, compared case-insensitively. Each check
            // rereads the cell, so a label written by one check is what the next one sees.
            for (int i = 0; i < dgv.Rows.Count; i++)
            {
                var value = dgv.Rows[i].Cells["BediStatus"].Value.ToString();
                if (value != null && value.Equals("UNGEBUCHT", StringComparison.CurrentCultureIgnoreCase))
                {
                    dgv.Rows[i].Cells[dgv.Columns.Count - 1].Value = "Ohne Gebucht-Kennzeichen";
                }

                value = dgv.Rows[i].Cells["BediStatus"].Value.ToString();
                if (value != null && value.Equals("PAPIERKORB", StringComparison.CurrentCultureIgnoreCase))
                {
                    dgv.Rows[i].Cells[dgv.Columns.Count - 1].Value = "Papierkorb";
                }

                value = dgv.Rows[i].Cells["BediStatus"].Value.ToString();
                if (value != null && value.Equals("GELOESCHT", StringComparison.CurrentCultureIgnoreCase))
                {
                    dgv.Rows[i].Cells[dgv.Columns.Count - 1].Value = "gelöscht";
                }
            }
        }




        /// <summary>
        /// PrintDocument raises this once per page. Setting HasMorePages when DrawDataGridView
        /// reports remaining rows makes it raise the event again for the next page.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            //To print we need an instance of the printer object not null
            if (dataGridViewPrinter == null)
                return;

            //Otherwise it's saftely for printing.
            if (dataGridViewPrinter.DrawDataGridView(e.Graphics))
                e.HasMorePages = true;
        }



        #endregion printing


        /****************** HELP *********************************/
        #region help


        private void showHelpFile()
        {
            try
            {
                // Any failure to open Program.HELP_FILE is reported in a plain message box instead
                // of being thrown.
                Help.ShowHelp(this, Program.HELP_FILE);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Help file not found: {0}", ex.Message));
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            showHelpFile();
        }

        private void FormBuchungen_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            showHelpFile();
        }
        #endregion help


        /// <summary>
        /// Resizes the columns whenever loadBuchungen shows or hides the panel holding the grid.
        /// </summary>
        private void dataGridViewBuchung_VisibleChanged(object sender, EventArgs e)
        {
            resizeColumns((DataGridView)sender);
        }

        private void dataGridViewUngebucht_VisibleChanged(object sender, EventArgs e)
        {
            resizeColumns((DataGridView)sender);
        }

        private void dataGridViewBuchung_DataSourceChanged(object sender, EventArgs e)
        {
            // A grid that gets a new source while hidden is resized later through VisibleChanged
            // instead.
            if (dataGridViewBuchung.Visible)
            {
                resizeColumns((DataGridView)sender);
            }
        }

        private void dataGridViewUngebucht_DataSourceChanged(object sender, EventArgs e)
        {
            if (dataGridViewUngebucht.Visible)
            {
                resizeColumns((DataGridView)sender);
            }
        }



        private void FormBuchungen_Shown(object sender, System.EventArgs e)
        {
            // Prueft ob der Beleg gefunden wurde auf dem Server
            if (anzBelegeDDMS > 0 || anzBelegeDORG > 0)
            {
                // Shown only when at least one DDMS or DORG row was counted in init. The box is
                // created under the empty name, configured, shown with this form as owner and
                // deleted again under the same name.
                MessageBoxExtended msg = MessageBoxExManager.CreateMessageBox("");
                msg.Caption = Program.KOMP_NAME + " 1.5";
                msg.Text = "An der Spalte Belegsystem erkennen Sie mit welchem System die Belege ursprünglich verlinkt wurden. Steht BEDI in der Spalte, so können Sie davon ausgehen, dass dieser Beleg nicht mehr in Belege online vorhanden ist, da eine Prüfung durchgeführt wurde. " +
                    "\r\nHandelt es sich um DDMS, so sollte der Beleg in dem lokalen Datenverwaltungssystem vorhanden sein. Das lokale System wurde aber nicht geprüft.";
                msg.Icon = MessageBoxExIcon.Information;
                msg.AddButton(MessageBoxExButtons.OK);

                msg.StartPosition = FormStartPosition.CenterParent;
                msg.ShowInTaskbar = false;

                msg.Show(this);
                MessageBoxExManager.DeleteMessageBox("");
            }
        }

        /// <summary>
        /// Runs on every close, including btnCancel.
        /// </summary>
        private void FormBuchungen_FormClosed(object sender, FormClosedEventArgs e)
        {
            saveSettings();
        }

        /// <summary>
        /// Writes only width and height. The left and top read by loadSettings are not changed
        /// here.
        /// </summary>
        private void saveSettings()
        {
            Properties.Settings.Default.BuchungenWidth = this.Width;
            Properties.Settings.Default.BuchungenHeight = this.Height;

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// ResizeEnd also fires after moving the window, so the size is saved then too.
        /// </summary>
        private void FormBuchungen_ResizeEnd(object sender, EventArgs e)
        {
            saveSettings();
        }


        /// <summary>
        /// Requires that loadBuchungen has created both filtered tables. The merged result lists
        /// all deleted rows first, followed by all unbooked rows, and is bound to the hidden
        /// dgvTmpPrint used by printing and Excel export.
        /// </summary>
        private void adaptExcelPrintOutput()
        {
            //Because a displayed empty row, may hide fault columns with text
            //in it, we need to adapt the display datatable in a different way:
            //First, copy table
            DataSetKaReWe.BuchungOutputDataTable dtTmpPrint = (DataSetKaReWe.BuchungOutputDataTable)dtTempGeloescht.Copy();
            //Second, append the rows of the unbooked table

            // Copy duplicates schema and data, so later changes to the print table leave the bound
            // grid tables unchanged.
            DataSetKaReWe.BuchungOutputDataTable dtTmpUngePrint = (DataSetKaReWe.BuchungOutputDataTable)dtTempUngebucht.Copy();

            for (int i = 0; i < dtTmpUngePrint.Count; i++)
            {
                // Adds a row whose first field is an empty string. The loop below then overwrites
                // every field by column index with the source value, so empty fields stay DBNull.
                dtTmpPrint.Rows.Add("");
                for (int k = 0; k < dtTmpUngePrint.Columns.Count; k++)
                {
                    dtTmpPrint.Rows[dtTmpPrint.Count - 1][k] = dtTmpUngePrint[i][k];
                }
            }

            // Commits the appended rows so the table is bound in an unchanged state.
            dtTmpPrint.AcceptChanges();

            // Binding regenerates dgvTmpPrint's columns. That is why the captions, formats and the
            // status caption have to be set again right after this line.
            dgvTmpPrint.DataSource = dtTmpPrint;
            AdaptHeadlines(dgvTmpPrint);

            if (dgvTmpPrint.Columns.Count > 0)
            {
                dgvTmpPrint.Columns["BediStatus"].HeaderText = "Status";
            }

            // Turns the raw status codes in the merged rows into readable labels, so both the
            // print and the export show the labels.
            adaptBediStatus(dgvTmpPrint);

            //Refresh
            this.Refresh();
        }


        #endregion END CODE
    }

}

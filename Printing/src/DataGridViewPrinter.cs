/*
 * Prints the visible columns and all rows of a DataGridView, one page per DrawDataGridView call, inside
 * the margins of the PrintDocument's page settings (hundredths of an inch, the unit of the print
 * Graphics). The columns keep their proportions and are scaled to the printable width. The front
 * page starts with the title and subtitle (when withTitle is set), the following pages with the
 * header text, which the front page shows only when withHeaderOnFrontPage is set. Each page repeats
 * the column headers and, with paging, ends with the page number. DrawDataGridView returns true
 * while rows remain for another page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Printing
{
    public class DataGridViewPrinter
    {
        #region member
        private readonly DataGridView m_grid;
        private readonly PrintDocument m_printDocument;
        private readonly string m_headerText;
        private readonly bool m_withHeaderOnFrontPage;
        private readonly bool m_renderCellBorders;
        private readonly string m_title;
        private readonly Font m_titleFont;
        private readonly Color m_titleColor;
        private readonly bool m_withTitle;
        private readonly string m_subTitle;
        private readonly Font m_subTitleFont;
        private readonly Color m_subTitleColor;
        private readonly bool m_withPaging;

        /// <summary>Index of the next grid row to print.</summary>
        private int m_currentRow;
        private int m_pageNumber;
        /// <summary>
        /// Rows are as high as their measured text, so no clipping is needed; a clip to the layout
        /// rectangle also loses the following texts on Mono's print Graphics.
        /// </summary>
        private readonly StringFormat m_cellFormat = new StringFormat(StringFormatFlags.NoClip);
        #endregion

        public DataGridViewPrinter(DataGridView grid, PrintDocument printDocument, string headerText,
            bool withHeaderOnFrontPage, bool renderCellBorders,
            string title, Font titleFont, Color titleColor, bool withTitle,
            string subTitle, Font subTitleFont, Color subTitleColor, bool withPaging)
        {
            m_grid = grid;
            m_printDocument = printDocument;
            m_headerText = headerText;
            m_withHeaderOnFrontPage = withHeaderOnFrontPage;
            m_renderCellBorders = renderCellBorders;
            m_title = title;
            m_titleFont = titleFont;
            m_titleColor = titleColor;
            m_withTitle = withTitle;
            m_subTitle = subTitle;
            m_subTitleFont = subTitleFont;
            m_subTitleColor = subTitleColor;
            m_withPaging = withPaging;
        }

        /// <summary>
        /// Draws the next page and returns whether more pages follow.
        /// </summary>
        public bool DrawDataGridView(Graphics g)
        {
            // The page settings can be read only with a valid printer; without one (drawing into a
            // bitmap) the whole surface of the Graphics is the page.
            RectangleF area = g.VisibleClipBounds;
            PageSettings page = m_printDocument.DefaultPageSettings;
            if (page.PrinterSettings.IsValid)
            {
                Size paper = page.Landscape ? new Size(page.PaperSize.Height, page.PaperSize.Width) : new Size(page.PaperSize.Width, page.PaperSize.Height);
                area = RectangleF.FromLTRB(page.Margins.Left, page.Margins.Top,
                    paper.Width - page.Margins.Right, paper.Height - page.Margins.Bottom);
            }
            Font cellFont = m_grid.DefaultCellStyle.Font ?? m_grid.Font;
            Font headFont = m_grid.ColumnHeadersDefaultCellStyle.Font ?? m_grid.Font;
            m_pageNumber++;

            float y = area.Top;
            if (m_withTitle && m_pageNumber == 1)
            {
                y += drawText(g, m_title, m_titleFont, m_titleColor, area, y, StringAlignment.Center);
                y += drawText(g, m_subTitle, m_subTitleFont, m_subTitleColor, area, y, StringAlignment.Center);
            }
            if (m_pageNumber > 1 || m_withHeaderOnFrontPage)
            {
                y += drawText(g, m_headerText, cellFont, Color.Black, area, y, StringAlignment.Near);
            }

            float bottom = area.Bottom;
            if (m_withPaging)
            {
                bottom -= cellFont.GetHeight(g) + 4;
                drawText(g, "Seite " + m_pageNumber, cellFont, Color.Black, area, bottom + 4, StringAlignment.Center);
            }

            // Visible columns, scaled to the printable width.
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            float gridWidth = 0;
            foreach (DataGridViewColumn col in m_grid.Columns)
            {
                if (col.Visible)
                {
                    columns.Add(col);
                    gridWidth += col.Width;
                }
            }
            float[] widths = new float[columns.Count];
            string[] texts = new string[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                widths[i] = columns[i].Width * area.Width / gridWidth;
                texts[i] = columns[i].HeaderText;
            }
            y += drawRow(g, texts, widths, headFont, area.Left, y, true);

            // Each page takes at least one row, so a row higher than the page cannot stall the job.
            bool firstRow = true;
            for (; m_currentRow < m_grid.Rows.Count; m_currentRow++)
            {
                DataGridViewRow row = m_grid.Rows[m_currentRow];
                for (int i = 0; i < columns.Count; i++)
                {
                    texts[i] = Convert.ToString(row.Cells[columns[i].Index].FormattedValue);
                }
                if (!firstRow && y + measureRow(g, texts, widths, cellFont) > bottom)
                {
                    break;
                }
                y += drawRow(g, texts, widths, cellFont, area.Left, y, false);
                firstRow = false;
            }
            return m_currentRow < m_grid.Rows.Count;
        }

        #region private

        private float drawText(Graphics g, string text, Font font, Color color, RectangleF area, float y, StringAlignment alignment)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            using (StringFormat format = new StringFormat(StringFormatFlags.NoClip))
            using (Brush brush = new SolidBrush(color))
            {
                format.Alignment = alignment;
                SizeF size = g.MeasureString(text, font, (int)area.Width, format);
                g.DrawString(text, font, brush, new RectangleF(area.Left, y, area.Width, size.Height), format);
                return size.Height;
            }
        }

        private float measureRow(Graphics g, string[] texts, float[] widths, Font font)
        {
            float height = font.GetHeight(g);
            for (int i = 0; i < texts.Length; i++)
            {
                height = Math.Max(height, g.MeasureString(texts[i], font, (int)Math.Max(1, widths[i] - 4)).Height);
            }
            return height + 4;
        }

        private float drawRow(Graphics g, string[] texts, float[] widths, Font font, float x, float y, bool isHeader)
        {
            float height = measureRow(g, texts, widths, font);
            for (int i = 0; i < texts.Length; i++)
            {
                RectangleF cell = new RectangleF(x, y, widths[i], height);
                if (isHeader)
                {
                    g.FillRectangle(Brushes.LightGray, cell);
                }
                g.DrawString(texts[i], font, Brushes.Black, RectangleF.Inflate(cell, -2, -2), m_cellFormat);
                if (m_renderCellBorders)
                {
                    g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                }
                x += widths[i];
            }
            return height;
        }

        #endregion
    }
}

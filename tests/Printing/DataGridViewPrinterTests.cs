/*
 * Checks that DataGridViewPrinter spreads a long grid over several pages and leaves hidden columns
 * out. printAll renders each page into its own bitmap through DrawDataGridView until no more pages
 * remain. The pages are then compared as raw pixel bytes, so only the same layout gives equal
 * pages. makeGrid builds matching grids with and without a wide hidden column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Printing;
using Xunit;

namespace Tests.Printing
{
    public class DataGridViewPrinterTests
    {
        /// <summary>
        /// A grid with a hidden column prints the same pages as the grid without that column, and
        /// other pages once the column is shown.
        /// </summary>
        [Fact]
        public void ManyRows_PrintOverSeveralPages_HiddenColumnsLeftOut()
        {
            DataGridView grid = makeGrid(200, true);
            List<byte[]> pages = printAll(grid);
            List<byte[]> pagesWithoutColumn = printAll(makeGrid(200, false));

            // With a single page, the comparison of pages[0] with pages[1] below would have no
            // second page to use.
            Assert.True(pages.Count > 1);
            Assert.Equal(pagesWithoutColumn.Count, pages.Count);
            for (int i = 0; i < pages.Count; i++)
            {
                Assert.True(pages[i].SequenceEqual(pagesWithoutColumn[i]), "Seite " + (i + 1));
            }
            // A second page that differs from the first shows the rows move on rather than the
            // first page repeating.
            Assert.False(pages[0].SequenceEqual(pages[1]));

            // Showing the 400-wide column must change page 1. This shows that the equal pages
            // above come from leaving the column out.
            grid.Columns["Intern"].Visible = true;
            Assert.False(printAll(grid)[0].SequenceEqual(pages[0]));
        }

        private static DataGridView makeGrid(int rows, bool withHiddenColumn)
        {
            DataGridView grid = new DataGridView();
            // Turning this off keeps the grid from adding the empty new-row line, so it holds
            // exactly the requested rows.
            grid.AllowUserToAddRows = false;
            grid.Columns.Add("Datum", "Datum");
            grid.Columns.Add("Betrag", "Betrag");
            if (withHiddenColumn)
            {
                grid.Columns.Add("Intern", "Intern");
                grid.Columns["Intern"].Width = 400;
                grid.Columns["Intern"].Visible = false;
            }
            grid.Columns.Add("Buchungstext", "Buchungstext");
            for (int i = 0; i < rows; i++)
            {
                if (withHiddenColumn)
                    grid.Rows.Add("01.07.2023", i + ",00", "VERSTECKT", "Miete");
                else
                    grid.Rows.Add("01.07.2023", i + ",00", "Miete");
            }
            return grid;
        }

        /// <summary>
        /// Prints as the forms' PrintPage handlers do, into A4-landscape bitmaps; returns their pixels.
        /// </summary>
        private static List<byte[]> printAll(DataGridView grid)
        {
            PrintDocument doc = new PrintDocument();
            // PaperSize takes hundredths of an inch, so 827 by 1169 is A4. In landscape this
            // matches the 1169 by 827 bitmaps below.
            doc.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
            doc.DefaultPageSettings.Landscape = true;
            doc.DefaultPageSettings.Margins = new Margins(40, 40, 40, 40);
            DataGridViewPrinter printer = new DataGridViewPrinter(grid, doc, "1/2/2023", false, true,
                "Ergebnisse der Beleglinkprüfung", new Font("Verdana", 12, FontStyle.Bold, GraphicsUnit.Point), Color.Black,
                true, " ", new Font("Verdana", 6, FontStyle.Bold, GraphicsUnit.Point), Color.Black, true);

            List<byte[]> pages = new List<byte[]>();
            bool more = true;
            // The 50-page cap stops the loop if DrawDataGridView never returns false. The assert
            // below then fails instead of the test hanging.
            while (more && pages.Count < 50)
            {
                using (Bitmap page = new Bitmap(1169, 827, PixelFormat.Format32bppArgb))
                {
                    using (Graphics g = Graphics.FromImage(page))
                    {
                        g.Clear(Color.White);
                        more = printer.DrawDataGridView(g);
                    }
                    // The copy includes the whole locked buffer, stride padding too, so two pages
                    // of the same size compare byte for byte.
                    BitmapData data = page.LockBits(new Rectangle(Point.Empty, page.Size), ImageLockMode.ReadOnly, page.PixelFormat);
                    byte[] pixels = new byte[data.Stride * data.Height];
                    Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                    page.UnlockBits(data);
                    pages.Add(pixels);
                }
            }
            Assert.False(more);
            return pages;
        }
    }
}

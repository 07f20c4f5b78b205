/*
 * Sorts ListView rows by the text of the column that CurrentColumn selects. Texts are compared as
 * strings, or as integers once the column's Tag reads "numeric". The list's own Sorting setting
 * picks the branch, and any exception leaves the pair equal.
 */
using System;
using System.Windows.Forms;

namespace Buchungsinfo
{
	/// <summary>
	/// This class is an implementation of the 'IComparer' interface.
	/// </summary>
	public class ColumnComparer : System.Collections.IComparer
	{
		/// <summary>
		/// Used as the index into both the list's Columns and each row's SubItems, so it must be
		/// valid for every row.
		/// </summary>
		public int CurrentColumn;

		public bool bSortNumeric;

		/// <summary>
		/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
		/// </summary>
		/// <param name="x">First object to be compared</param>
		/// <param name="y">Second object to be compared</param>
		/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
		public int Compare(object x, object y)
		{
			int iCompareResult = 0;

			try
			{
				ListViewItem itemX = (ListViewItem)x;
				ListViewItem itemY = (ListViewItem)y;
				// Only the first item's ListView is consulted; for "numeric" the flag is switched
				// on here, and nothing in this method switches it off.
				if (itemX.ListView.Columns[this.CurrentColumn].Tag != null &&
					itemX.ListView.Columns[this.CurrentColumn].Tag.ToString().Equals("numeric")) {
					bSortNumeric = true;
				}				
				if (itemX.ListView.Sorting == SortOrder.Descending) {
					if (this.bSortNumeric) {
						iCompareResult = int.Parse(itemY.SubItems[CurrentColumn].Text) - int.Parse(itemX.SubItems[CurrentColumn].Text);
					} else {
						// For text, descending order comes from swapping the arguments to
						// String.Compare.
						iCompareResult = String.Compare(itemY.SubItems[CurrentColumn].Text, itemX.SubItems[CurrentColumn].Text);
					}
				} else {
					if (this.bSortNumeric) {
						iCompareResult = int.Parse(itemX.SubItems[CurrentColumn].Text) - int.Parse(itemY.SubItems[CurrentColumn].Text);
					} else {
						iCompareResult = String.Compare(itemX.SubItems[CurrentColumn].Text, itemY.SubItems[CurrentColumn].Text);
					}
				}
			}
			catch
			{

			}

			// Stays 0 if a cast fails, the index is out of range or int.Parse rejects a cell, so
			// such rows count as equal.
			return iCompareResult;
		}
	}
}

/*
 * Orders list view rows for a sort: the caller sets SortColumn and Order, then each Compare reads
 * that column's text from both rows and ranks them as numbers, then dates, then text, flipping the
 * sign when descending.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Sorts the rows of a list view by the text of one column. Texts that are both dates or both
    /// numbers are compared as such, all others as text without regard to case.
    /// </summary>
    internal class ListViewColumnSorter : IComparer
    {
        private int _column = 0;
        private SortOrder _order = SortOrder.None;

        internal int SortColumn
        {
            get { return _column; }
            set { _column = value; }
        }

        internal SortOrder Order
        {
            get { return _order; }
            set { _order = value; }
        }

        public int Compare(object x, object y)
        {
            // With no order set, every pair counts as equal.
            if (_order == SortOrder.None)
            {
                return 0;
            }
            int result = CompareTexts(GetText(x), GetText(y));
            if (_order == SortOrder.Descending)
            {
                // Negating reverses the ascending result, so 3 against 10 gives 1 instead of -1.
                result = -result;
            }
            return result;
        }

        private string GetText(object Row)
        {
            ListViewItem item = (ListViewItem)Row;
            // A row with fewer subitems than the column index sorts as empty text instead of
            // throwing.
            if (_column < item.SubItems.Count)
            {
                return item.SubItems[_column].Text;
            }
            return string.Empty;
        }

        private static int CompareTexts(string TextX, string TextY)
        {
            decimal numberX, numberY;
            // Numbers are tried before dates, and both texts must parse, so "3" ranks before "10"
            // instead of after it as text would.
            if (decimal.TryParse(TextX, out numberX) && decimal.TryParse(TextY, out numberY))
            {
                return numberX.CompareTo(numberY);
            }
            DateTime dateX, dateY;
            if (DateTime.TryParse(TextX, out dateX) && DateTime.TryParse(TextY, out dateY))
            {
                return dateX.CompareTo(dateY);
            }
            // Mixed pairs, such as a number against a word, fall through to a current-culture text
            // comparison.
            return string.Compare(TextX, TextY, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}

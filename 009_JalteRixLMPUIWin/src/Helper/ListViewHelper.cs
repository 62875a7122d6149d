using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace JalteRix.LMP.UI.Win.Helper
{
    /// <summary>
    /// Sizes the columns of a list view to its widest entry. Use: InitColumns4Resize with the
    /// columns before the rows are added, RegisterViewRow for every row, then ResizeColumns.
    /// </summary>
    internal class ListViewHelper
    {
        /// <summary>
        /// Space around a text in a column, in pixels.
        /// </summary>
        private const int TEXT_PADDING = 16;

        private List<int> _widths = new List<int>();

        /// <summary>
        /// Takes each column's header width, or its current width when that is larger, as the
        /// least width. With ResetWidth the current widths are dropped and the headers alone
        /// count.
        /// </summary>
        internal void InitColumns4Resize(ListView.ColumnHeaderCollection Columns)
        {
            InitColumns4Resize(Columns, false);
        }

        internal void InitColumns4Resize(ListView.ColumnHeaderCollection Columns, bool ResetWidth)
        {
            _widths.Clear();
            foreach (ColumnHeader column in Columns)
            {
                int width = 0;
                if (column.ListView != null)
                {
                    width = TextRenderer.MeasureText(column.Text, column.ListView.Font).Width + TEXT_PADDING;
                }
                if (!ResetWidth && column.Width > width)
                {
                    width = column.Width;
                }
                _widths.Add(width);
            }
        }

        /// <summary>
        /// Widens the recorded columns to the texts of this row.
        /// </summary>
        internal void RegisterViewRow(ListViewItem Row)
        {
            for (int i = 0; i < Row.SubItems.Count && i < _widths.Count; i++)
            {
                int width = TextRenderer.MeasureText(Row.SubItems[i].Text, Row.SubItems[i].Font).Width + TEXT_PADDING;
                if (width > _widths[i])
                {
                    _widths[i] = width;
                }
            }
        }

        /// <summary>
        /// Sets every column to its recorded width; the first column also makes room for the
        /// small icon.
        /// </summary>
        internal void ResizeColumns(ListView View)
        {
            for (int i = 0; i < View.Columns.Count && i < _widths.Count; i++)
            {
                int width = _widths[i];
                if (i == 0 && View.SmallImageList != null)
                {
                    width += View.SmallImageList.ImageSize.Width;
                }
                View.Columns[i].Width = width;
            }
        }
    }
}

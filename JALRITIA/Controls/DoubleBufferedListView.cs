using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace JALRITIA.DORVITEC.Controls
{
    /// <summary>
    /// Double-buffered details list that sorts by the clicked column (again: reverse order). Columns
    /// compare as text unless SetColumnComparer gave them a comparer of the cell texts. The last
    /// UnSortBottomRows rows (sum rows) stay at the bottom.
    /// </summary>
    public class DoubleBufferedListView : ListView
    {
        private class Numbers : IComparer
        {
            private static bool TryNumber(object o, out double d)
            {
                string s = (Convert.ToString(o) ?? "").Replace(",", "").Replace("%", "").Trim();
                return double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
            }

            /// <summary>Numbers in value order; text that is no number comes before them.</summary>
            public int Compare(object x, object y)
            {
                double a, b;
                bool na = TryNumber(x, out a), nb = TryNumber(y, out b);
                if (na && nb) return a.CompareTo(b);
                if (na != nb) return na ? 1 : -1;
                return string.Compare(Convert.ToString(x), Convert.ToString(y), StringComparison.CurrentCulture);
            }
        }

        private static readonly IComparer numberComparer = new Numbers();
        private readonly Dictionary<int, IComparer> comparers = new Dictionary<int, IComparer>();
        private int sortColumn = -1;
        private bool descending;

        public DoubleBufferedListView()
        {
            DoubleBuffered = true;
            SortedAble = true;
        }

        /// <summary>Rows are addressed by their absolute index (pages set it when they place rows themselves).</summary>
        [DefaultValue(false)]
        public bool IsAbsoluteUI { get; set; }

        /// <summary>Clicking a column header sorts the rows.</summary>
        [DefaultValue(true)]
        public bool SortedAble { get; set; }

        [DefaultValue(0)]
        public int UnSortBottomRows { get; set; }

        /// <summary>Columns compared before the sort column when their values differ.</summary>
        [DefaultValue(null)]
        public int[] SortBaseColumns { get; set; }

        [Browsable(false)]
        public IComparer NumberComparer { get { return numberComparer; } }

        public void SetColumnComparer(IComparer comparer, params int[] columns)
        {
            foreach (int c in columns)
                comparers[c] = comparer;
        }

        public void ClearItems()
        {
            Items.Clear();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (SortedAble)
                Sort(e.Column);
        }

        private static string Cell(ListViewItem item, int column)
        {
            return column < item.SubItems.Count ? item.SubItems[column].Text : "";
        }

        private int Compare(ListViewItem a, ListViewItem b, int column)
        {
            IComparer comparer;
            if (!comparers.TryGetValue(column, out comparer))
                comparer = StringComparer.CurrentCulture;
            return comparer.Compare(Cell(a, column), Cell(b, column));
        }

        /// <summary>Sorts by column, ascending; sorting the same column again reverses the order.</summary>
        public void Sort(int column)
        {
            descending = column == sortColumn && !descending;
            sortColumn = column;
            List<ListViewItem> all = Items.Cast<ListViewItem>().ToList();
            int keep = Math.Min(Math.Max(UnSortBottomRows, 0), all.Count);
            List<ListViewItem> rows = all.Take(all.Count - keep).ToList();
            Comparison<ListViewItem> order = (a, b) =>
            {
                if (SortBaseColumns != null)
                    foreach (int c in SortBaseColumns)
                    {
                        int r = Compare(a, b, c);
                        if (r != 0) return r;
                    }
                int n = Compare(a, b, column);
                return descending ? -n : n;
            };
            // Stable: rows that compare equal keep their order.
            List<int> index = Enumerable.Range(0, rows.Count).ToList();
            index.Sort((x, y) => { int r = order(rows[x], rows[y]); return r != 0 ? r : x.CompareTo(y); });
            List<ListViewItem> sorted = index.Select(i => rows[i]).ToList();
            List<ListViewItem> selected = SelectedItems.Cast<ListViewItem>().ToList();
            BeginUpdate();
            try
            {
                Items.Clear();
                Items.AddRange(sorted.Concat(all.Skip(all.Count - keep)).ToArray());
                foreach (ListViewItem item in selected) item.Selected = true;
            }
            finally
            {
                EndUpdate();
            }
        }
    }
}

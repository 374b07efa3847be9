using System;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Sorts report rows by the clicked column: by the sub-items' Tags when both hold comparable
    /// values (counts, times), otherwise by their text in natural order.
    /// </summary>
    internal class ColumnReportSorter : ReportSorter
    {
        internal ColumnReportSorter()
        {
            SortingColumn = 0;
            SortingOrder = SortOrder.Ascending;
        }

        public override int Compare(object x, object y)
        {
            ListViewItem.ListViewSubItem item1 = ((ListViewItem)x).SubItems[SortingColumn];
            ListViewItem.ListViewSubItem item2 = ((ListViewItem)y).SubItems[SortingColumn];
            IComparable tag1 = item1.Tag as IComparable;
            int result = (tag1 != null && item2.Tag != null && tag1.GetType() == item2.Tag.GetType())
                ? tag1.CompareTo(item2.Tag)
                : AlphaNumericCompare(item1.Text, item2.Text);
            return SortingOrder == SortOrder.Descending ? -result : result;
        }
    }

    /// <summary>Sorts up-time rows; the up-time sub-item's Tag holds the seconds.</summary>
    internal sealed class UpTimeReportSorter : ColumnReportSorter
    {
    }

    /// <summary>Sorts local time rows; the time sub-item's Tag holds the DateTime.</summary>
    internal sealed class LocalTimeReportSorter : ColumnReportSorter
    {
    }
}

using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Sorts a ListView control that contains items for the MAC address report.
    /// </summary>
    internal class MacAddressReportSorter : ReportSorter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MacAddressReportSorter"/> class.
        /// </summary>
        internal MacAddressReportSorter()
        {
            // The initial sort is by switch name (column 0), ascending.
            base.SortingColumn = 0;
            base.SortingOrder = SortOrder.Ascending;
        }

        /// <summary>
        /// Compares the specified objects and returns an integer that indicates their relationship to one another in the sort order.
        /// </summary>
        /// <param name="x">The first <see cref="T:System.Object"/> to compare.</param>
        /// <param name="y">The second <see cref="T:System.Object"/> to compare.</param>
        /// <returns>
        /// A signed integer that indicates the relative values of <paramref name="x"/> and <paramref name="y"/>, as shown in the following table.
        /// <list type="table">
        /// <listheader>
        ///    <term>Value</term>
        ///    <description>Meaning</description>
        /// </listheader>
        /// <item>
        ///    <term> Less than zero</term>
        ///    <description><paramref name="x"/> is less than <paramref name="y"/>.</description>
        /// </item>
        /// <item>
        ///    <term> Zero</term>
        ///    <description><paramref name="x"/> equals <paramref name="y"/>.</description>
        /// </item> 
        /// <item>
        ///    <term> Greater than zero</term>
        ///    <description><paramref name="x"/> is greater than <paramref name="y"/>.</description>
        /// </item>
        /// </list>
        /// </returns>
        public override int Compare(object x, object y)
        {
            // The casts throw InvalidCastException for anything but ListViewItem objects.
            ListViewItem firstItem = (ListViewItem)x;
            ListViewItem secondItem = (ListViewItem)y;

            int result = 0;

            // Any column past 3 leaves result at 0, so every pair compares equal and the order is
            // left to the list's sort.
            switch (this.SortingColumn)
            {
                case 0:
                    // Column 0 is the item's own Text. string.CompareTo compares using the current
                    // culture.
                    result = CompareSwitch(firstItem.Text, secondItem.Text);
                    break;

                case 1:
                    // VLANs sort by the subitem's Tag, not its text, so 10 follows 9. The Tag must
                    // hold a boxed int; a null or any other type throws on the cast.
                    result = CompareVlan((int)firstItem.SubItems[this.SortingColumn].Tag, (int)secondItem.SubItems[this.SortingColumn].Tag);
                    break;

                case 2:
                    // Columns 2 and 3 both go through the inherited AlphaNumericCompare.
                    result = CompareInterfaceName(firstItem.SubItems[this.SortingColumn].Text, secondItem.SubItems[this.SortingColumn].Text);
                    break;

                case 3:
                    result = CompareInterfaceName(firstItem.SubItems[this.SortingColumn].Text, secondItem.SubItems[this.SortingColumn].Text);
                    break;
            }

            // Descending order negates the result after the column comparison, so it applies to
            // every column alike.
            if (this.SortingOrder == SortOrder.Descending)
            {
                result *= -1;
            }

            return result;
        }

        /// <summary>
        /// Compares two switch names.
        /// </summary>
        /// <param name="switch1">First switch name.</param>
        /// <param name="switch2">Second switch name.</param>
        /// <returns>
        /// Less than zero if the <paramref name="switch1"/> is considered to be less
        /// than <paramref name="switch2"/>; greater than zero if <paramref name="switch1"/> is considered
        /// to be greater than <paramref name="switch2"/>, and zero if it is the same.
        /// </returns>
        private static int CompareSwitch(string switch1, string switch2)
        {
            return switch1.CompareTo(switch2);
        }

        /// <summary>
        /// Compares two VLANs.
        /// </summary>
        /// <param name="vlan1">First VLAN.</param>
        /// <param name="vlan2">Second VLAN.</param>
        /// <returns>
        /// Less than zero if the <paramref name="vlan1"/> is considered to be less
        /// than <paramref name="vlan2"/>; greater than zero if <paramref name="vlan1"/> is considered
        /// to be greater than <paramref name="vlan2"/>, and zero if it is the same.
        /// </returns>
        private static int CompareVlan(int vlan1, int vlan2)
        {
            return vlan1.CompareTo(vlan2);
        }

        /// <summary>
        /// Compares two interface names.
        /// </summary>
        /// <param name="value1">First interface name.</param>
        /// <param name="value2">Second interface name.</param>
        /// <returns>
        /// Less than zero if the <paramref name="value1"/> is considered to be less
        /// than <paramref name="value2"/>; greater than zero if <paramref name="value1"/> is considered
        /// to be greater than <paramref name="value2"/>, and zero if it is the same.
        /// </returns>
        private int CompareInterfaceName(string value1, string value2)
        {
            return AlphaNumericCompare(value1, value2);
        }
    }
}

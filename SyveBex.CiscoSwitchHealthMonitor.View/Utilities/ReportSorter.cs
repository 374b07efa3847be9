using System;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// This class offers a basic implementation for sorting data items which represents report entries
    /// </summary>
    internal abstract class ReportSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Sorting comparer compares the current column value of two data items. As a result, 
        /// the method returns values indicating whether one item is less than, equal to or 
        /// greater than the other. Derived classes must implement this method according to 
        /// preferred sorting comparer rules.
        /// </summary>
        public abstract int Compare(object x, object y);
        /// <summary>
        /// One comparator instance per sorter; it keeps no state between calls, so reusing it is
        /// fine.
        /// </summary>
        private readonly AlphanumComparatorFast alphanumericCompare;
        /// <summary>
        /// Sorting column of the current data item (index positioned from zero).
        /// </summary>
        internal int SortingColumn { get; set; }

        /// <summary>
        /// Defines the way of sorting a current data item ascending, descending or none.
        /// </summary>
        internal System.Windows.Forms.SortOrder SortingOrder { get; set; }

        /// <summary>
        /// Default report sorter constructor
        /// </summary>
        protected ReportSorter()
        {
            this.alphanumericCompare = new AlphanumComparatorFast();
        }


        /// <summary>
        /// Method takes two strings as input and returns thereir
        /// relative alphanumeric order complying with the
        /// standard convention where negative values are used to indicate
        /// arguments preceding the other one in the alphanumeric order, 0
        /// is used to indicate equal arguments and positive values indicates
        /// the second argument precedes the first one
        /// </summary>
        /// <param name="value1">first input string</param>
        /// <param name="value2">second input string</param>
        /// <returns>order of the two input strings in the alphanumeric order</returns>
        protected int AlphaNumericCompare(string value1, string value2)
        {
            return alphanumericCompare.Compare(value1, value2);
        }
    }

    /// <summary>
    /// Sorting helper for SpanningTreeType report
    /// </summary>
    internal class SpanningTreeTypeReportSorter : ReportSorter
    {
        /// <summary>
        /// Report sorter constructor
        /// </summary>
        internal SpanningTreeTypeReportSorter()
            : base()
        {
            // New sorters start on the first column, ascending, until the caller changes
            // SortingColumn and SortingOrder.
            SortingColumn = 0;
            SortingOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Method compares data items for their column value and returns a value to represent their relative sorted position.
        /// Interface member of the IComparer interface.
        /// </summary>
        /// <param name="x">data item X</param>
        /// <param name="y">data item Y</param>
        /// <returns>relative order value</returns>
        public override int Compare(object x, object y)
        {
            // Data items for comparison.
            System.Windows.Forms.ListViewItem firstItem = (System.Windows.Forms.ListViewItem)x, secondItem = (System.Windows.Forms.ListViewItem)y;
            // Relative order value initial pretended value.
            int valueResult = 0;

            // A column not listed here leaves valueResult at 0, so all rows count as equal and the
            // sort gives no defined order.
            switch (SortingColumn)
            {
                case 0:
                    // Switch names are compared with culture-sensitive String.CompareTo and not in
                    // natural order, so "sw10" sorts before "sw9".
                    valueResult = CompareSwitch(firstItem.SubItems[0].Text, secondItem.SubItems[0].Text);
                    break;
                case 1:
                    // The Tag of the clicked subitem must hold a SpanningTreeType; any other Tag
                    // throws InvalidCastException, and a null Tag throws NullReferenceException
                    // when unboxed.
                    valueResult = CompareSpanningTreeTypes((SyveBex.CiscoSwitchHealthMonitor.SNMP.SpanningTreeType)firstItem.SubItems[SortingColumn].Tag, (SyveBex.CiscoSwitchHealthMonitor.SNMP.SpanningTreeType)secondItem.SubItems[SortingColumn].Tag);
                    break;
            }

            // Descending is made by negating the ascending result; SortOrder.None keeps ascending
            // order.
            if (SortingOrder == System.Windows.Forms.SortOrder.Descending)
            {
                // Negation is safe here because CompareTo on strings, enums and longs returns -1,
                // 0 or 1, never int.MinValue.
                valueResult = valueResult * -1;
            }
            return valueResult;
        }


        /// <summary>
        /// Method comparers two spanning tree types and returns their relative order
        /// </summary>
        /// <param name="type1">first type</param>
        /// <param name="type2">second type</param>
        /// <returns>their relative order</returns>
        private static int CompareSpanningTreeTypes(SyveBex.CiscoSwitchHealthMonitor.SNMP.SpanningTreeType type1, SyveBex.CiscoSwitchHealthMonitor.SNMP.SpanningTreeType type2)
        {
            return type1.CompareTo(type2);
        }

        /// <summary>
        /// Method compares two switch names and returns their relative
        /// alphanumeric order
        /// </summary>
        /// <param name="switch1">first switch name</param>
        /// <param name="switch2">second switch name</param>
        /// <returns>their relative alphanumeric order</returns>
        private static int CompareSwitch(string switch1, string switch2)
        {
            return switch1.CompareTo(switch2);
        }

    }

    /// <summary>
    /// Sorting helper for Duplex mismatch report
    /// </summary>
    internal class DuplexMismatchReportSorter : ReportSorter
    {
        /// <summary>
        /// Report sorter constructor
        /// </summary>
        internal DuplexMismatchReportSorter()
            : base()
        {
            SortingColumn = 0;
            SortingOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Method compares data items for their column value and returns a value to represent their relative sorted position.
        /// Interface member of the IComparer interface.
        /// </summary>
        /// <param name="x">data item X</param>
        /// <param name="y">data item Y</param>
        /// <returns>relative order value</returns>
        public override int Compare(object x, object y)
        {
            // Data items for comparison.
            System.Windows.Forms.ListViewItem firstItem = (System.Windows.Forms.ListViewItem)x, secondItem = (System.Windows.Forms.ListViewItem)y;
            // Relative order value initial pretended value.
            int valueResult = 0;

            switch (SortingColumn)
            {
                case 0:
                // Columns 0 and 3 use plain culture-sensitive string order.
                case 3:
                    valueResult = CompareString(firstItem.SubItems[SortingColumn].Text, secondItem.SubItems[SortingColumn].Text);
                    break;
                case 1:
                case 2:
                    // Columns 1 and 2 use natural order, so "Gi1/0/9" comes before "Gi1/0/10".
                    valueResult = this.CompareAlphaNumString(firstItem.SubItems[SortingColumn].Text, secondItem.SubItems[SortingColumn].Text);
                    break;
                default:
                    // Columns past 3 also use plain string order; an index with no matching
                    // subitem throws ArgumentOutOfRangeException.
                    valueResult = CompareString(firstItem.SubItems[SortingColumn].Text, secondItem.SubItems[SortingColumn].Text);
                    break;
            }

            // Same inversion as in the other sorters: the result is negated only for Descending.
            if (SortingOrder == System.Windows.Forms.SortOrder.Descending)
            {
                valueResult = valueResult * -1;
            }
            return valueResult;
        }


        /// <summary>
        /// Method compares two switch addresses and returns their relative
        /// numeric order
        /// </summary>
        /// <param name="switch1">first switch address</param>
        /// <param name="switch2">second switch address</param>
        /// <returns>their relative numeric order</returns>
        private static int CompareSwitch(System.Net.IPAddress switch1, System.Net.IPAddress switch2)
        {
            return Extensions.ToUInt32(switch1).CompareTo(Extensions.ToUInt32(switch2));
        }

        /// <summary>
        /// Method compares two string values and returns their relative
        /// order
        /// </summary>
        /// <param name="value1">first string value</param>
        /// <param name="value2">second string value</param>
        /// <returns>their relative order</returns>
        private static int CompareString(string value1, string value2)
        {
            return value1.CompareTo(value2);
        }



        /// <summary>
        /// Method comparers two string values using AlphaNumCompare comparator
        /// and returns their relative alphanumeric order
        /// </summary>
        /// <param name="value1">first value</param>
        /// <param name="value2">second value</param>
        /// <returns>their relative alphanumeric order</returns>
        private int CompareAlphaNumString(string value1, string value2)
        {
            return base.AlphaNumericCompare(value1, value2);
        }
    }

    /// <summary>
    /// Sorting helper for SystemFaults report
    /// </summary>
    internal class SystemFaultsReportSorter : ReportSorter
    {
       /// <summary>
        /// Report sorter constructor
        /// </summary>
        internal SystemFaultsReportSorter()
            : base()
        {
            SortingColumn = 0;
            SortingOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Method compares data items for their column value and returns a value to represent their relative sorted position.
        /// Interface member of the IComparer interface.
        /// </summary>
        /// <param name="x">data item X</param>
        /// <param name="y">data item Y</param>
        /// <returns>data item values relative sorted position</returns>
        public override int Compare(object x, object y)
        {
            // Data items for comparison.
            System.Windows.Forms.ListViewItem firstItem = (System.Windows.Forms.ListViewItem)x, secondItem = (System.Windows.Forms.ListViewItem)y;
            // Relative order value initial pretended value.
            int valueResult = 0;

            switch (SortingColumn)
            {
                case 0:
                    valueResult = CompareSwitch(firstItem.SubItems[0].Text, secondItem.SubItems[0].Text);
                    break;
                case 1:
                    // Fault columns sort on the Tag and not on the displayed text. The Tag must be
                    // a boxed long, because a boxed int fails this cast.
                    valueResult = CompareFaultCount((long)firstItem.SubItems[1].Tag,(long) secondItem.SubItems[1].Tag);
                    break;
                case 2:
                    valueResult = CompareFaultCount((long)firstItem.SubItems[2].Tag, (long)secondItem.SubItems[2].Tag);
                    break;
                case 3:
                    valueResult = CompareFaultCount((long)firstItem.SubItems[3].Tag, (long)secondItem.SubItems[3].Tag);
                    break;
            }

            // As in the other sorters, descending order is the negated ascending result.
            if (SortingOrder == System.Windows.Forms.SortOrder.Descending)
            {
                valueResult = valueResult * -1;
            }
            return valueResult;
        }

        /// <summary>
        /// Method comparers two fault counts and returns their relative order
        /// </summary>
        /// <param name="faultCount1">first fault count</param>
        /// <param name="faultCount2">second fault count</param>
        /// <returns>relative order of the two fault counts</returns>
        private static int CompareFaultCount(long faultCount1, long faultCount2)
        {
            return faultCount1.CompareTo(faultCount2);
        }

        /// <summary>
        /// Method compares two switch names and returns their relative
        /// alphanumeric order
        /// </summary>
        /// <param name="switch1">first switch name</param>
        /// <param name="switch2">second switch name</param>
        /// <returns>their relative alphanumeric order</returns>
        private static int CompareSwitch(string switch1, string switch2)
        {
            return switch1.CompareTo(switch2);
        }
    }
}

/*
 * Orders IP search rows in a ListView by the inherited SortingColumn, starting on column 0
 * ascending. Column 1 compares integer VLAN numbers stored in the sub-item Tag. Columns 2 and 3
 * use the inherited alphanumeric comparison.
 */
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
  internal class IPSearchReportSorter : ReportSorter {
    internal IPSearchReportSorter() {
      this.SortingColumn = 0;
      this.SortingOrder = SortOrder.Ascending;
    }

    public override int Compare(object x, object y) {
      ListViewItem item1 = (ListViewItem)x;
      ListViewItem item2 = (ListViewItem)y;
      int result = 0;

      // Any column outside 0 to 3 leaves result at 0, so every row compares equal.
      switch (this.SortingColumn) {
        case 0:
          result = CompareSwitch(item1.Text, item2.Text);
          break;
        case 1:
          result = CompareVlan((int)item1.SubItems[this.SortingColumn].Tag, (int)item2.SubItems[this.SortingColumn].Tag);
          break;
        case 2:
          result = CompareInterfaceName(item1.SubItems[this.SortingColumn].Text, item2.SubItems[this.SortingColumn].Text);
          break;
        case 3:
          result = CompareInterfaceName(item1.SubItems[this.SortingColumn].Text, item2.SubItems[this.SortingColumn].Text);
          break;
      }

      if (this.SortingOrder == SortOrder.Descending) {
        result *= -1;
      }
      return result;
    }

    private static int CompareSwitch(string switch1, string switch2) {
      return switch1.CompareTo(switch2);
    }

    private static int CompareVlan(int vlan1, int vlan2) {
      return vlan1.CompareTo(vlan2);
    }

    private int CompareInterfaceName(string value1, string value2) {
      return AlphaNumericCompare(value1, value2);
    }
  }
}

/*
 * Orders CDP neighbour rows in a ListView by the column held in the inherited SortingColumn,
 * starting on column 0 ascending. Columns 0 and 5 compare IPAddress objects kept in Tag values,
 * not the displayed text. Columns 3 and 4 use the inherited alphanumeric comparison, and any other
 * column uses a plain string comparison.
 */
using System.Net;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
  internal class CdpNeighboursReportSorter : ReportSorter {
    internal CdpNeighboursReportSorter() {
      this.SortingColumn = 0;
      this.SortingOrder = SortOrder.Ascending;
    }

    public override int Compare(object x, object y) {
      ListViewItem item1 = (ListViewItem)x;
      ListViewItem item2 = (ListViewItem)y;
      int result;

      switch (this.SortingColumn) {
        case 0:
          result = CompareSwitch((IPAddress)item1.Tag, (IPAddress)item2.Tag);
          break;
        case 5:
          result = CompareSwitch((IPAddress)item1.SubItems[this.SortingColumn].Tag, (IPAddress)item2.SubItems[this.SortingColumn].Tag);
          break;
        case 3:
        case 4:
          result = CompareAlphaNumString(item1.SubItems[this.SortingColumn].Text, item2.SubItems[this.SortingColumn].Text);
          break;
        default:
          result = CompareString(item1.SubItems[this.SortingColumn].Text, item2.SubItems[this.SortingColumn].Text);
          break;
      }
      // Descending order just negates the ascending result, so equal rows stay 0.
      if (this.SortingOrder == SortOrder.Descending) {
        result *= -1;
      }
      return result;
    }

    private static int CompareSwitch(IPAddress switch1, IPAddress switch2) {
      return switch1.ToUInt32().CompareTo(switch2.ToUInt32());
    }

    private static int CompareString(string value1, string value2) {
      return value1.CompareTo(value2);
    }

    private int CompareAlphaNumString(string value1, string value2) {
      return AlphaNumericCompare(value1, value2);
    }
  }
}

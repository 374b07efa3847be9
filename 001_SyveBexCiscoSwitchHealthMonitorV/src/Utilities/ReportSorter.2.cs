using System.Collections;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
  /// <summary>
  /// Base for ListView column sorters; subclasses read SortingColumn and SortingOrder in Compare.
  /// </summary>
  internal abstract class ReportSorter : IComparer {
    private int column;
    private SortOrder order;
    private readonly AlphanumComparatorFast comparer;

    protected ReportSorter() {
      this.comparer = new AlphanumComparatorFast();
    }

    public int SortingColumn {
      get { return this.column; }
      set { this.column = value; }
    }

    public SortOrder SortingOrder {
      get { return this.order; }
      set { this.order = value; }
    }

    public abstract int Compare(object x, object y);

    /// <summary>
    /// One shared alphanumeric comparer per sorter instance.
    /// </summary>
    protected int AlphaNumericCompare(string val1, string val2) {
      return this.comparer.Compare(val1, val2);
    }
  }
}

/*
 * Names the two selection modes, single and multiple, for a tree view.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.View.Controls {
  public enum TreeViewSelectMode {
    SingleSelect, MultiSelect
  }
}

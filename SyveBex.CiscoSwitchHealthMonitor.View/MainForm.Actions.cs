/*
 * Starts, cancels and displays switch reports and handles the switch tree's context menu, file
 * import and export, clipboard copying and status counters for the main window. Each report
 * starter follows the same path: it checks the community string, records the report type, resets
 * the shared results list, its groupMap and its sorter, disables further reports and then hands
 * the selected switches to the presenter. Cancellation reads the currentReport field those
 * starters set and calls the matching presenter cancel method. The context menu methods reuse one
 * menu, switchMenu, and toggle its items according to the kind and number of selected tree nodes,
 * which decides which action handlers the user can reach. The counters and icon updaters read the
 * root node's GroupData through nodeMap.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.View.Dialogs;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// The main window of the application.
    /// </summary>
    internal sealed partial class MainForm : Form
    {
        #region Private Report Methods

        /// <summary>
        /// Starts the up-time report for the currently selected switch
        /// or switch group.
        /// </summary>
        private void RequestUpTimeReport() {
            // Returning here, before any field or control is touched, leaves a report that is
            // already shown and its panel untouched when the community string check fails.
            if (!EnsureCommunityString())
                return;

            // lastReport and currentReport are both set; CancelCurrentReport reads only
            // currentReport to choose which presenter cancel method to call.
            this.lastReport = ReportType.UpTime;

            // Configure the results panel for an up-time report.
            this.lblCurrentReport.Text = "Currently running the up-time report.";
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = false;
            this.currentReport = ReportType.UpTime;
            // groupMap is cleared together with the list view so that groups from the previous
            // report cannot be reused by the new results.
            this.groupMap.Clear();
            // ListView.Clear removes both the items and the columns, which is why every report
            // starter adds its own columns again just after this call; Groups are cleared
            // separately on the next line.
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            this.reportResults.Columns.Add("Switch").Width = 300;
            this.reportResults.Columns.Add("Up-time").Width = 220;
            // The sorter type must match the report's columns; the list starts sorted by the
            // Switch column, ascending.
            this.reportResults.ListViewItemSorter = new UpTimeReportSorter {
                SortingColumn = 0,
                SortingOrder = SortOrder.Ascending
            };

            // Report entry points are disabled before the presenter is called, so a second report
            // cannot be started while this one runs.
            this.DisableReports();

            // The switch list is passed as GetCurrentSwitches returns it, unlike the MAC and IP
            // reports, which first copy it into a HashSet.
            this.presenter.RequestUpTimeReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Starts the MAC address report for the currently selected switch
        /// or switch group.
        /// </summary>
        private void RequestMacAddressReport() {
            if (!EnsureCommunityString())
                return;

            // The dialog is disposed when the using block ends, so dialog.MacAddress is read only
            // inside the block.
            using (MacAddressDialog dialog = new MacAddressDialog(this.presenter)) {
                // The selection is captured before the modal dialog opens, so the report runs on
                // the switches that were selected when it was requested. The HashSet drops
                // repeated entries as SwitchData equality defines them.
                HashSet<SwitchData> currentSwitches = new HashSet<SwitchData>(this.GetCurrentSwitches());

                dialog.ShowDialog(this);
                // Any result other than OK, such as closing or cancelling the dialog, returns
                // without changing the results panel or the report state.
                if (dialog.DialogResult != DialogResult.OK)
                    return;

                this.lastReport = ReportType.MacAddress;

                // Configure the results panel for a MAC address report.
                this.lblCurrentReport.Text = string.Format(
                    "Currently running the MAC address report, looking for MAC address {0}.", 
                    dialog.MacAddress.ToFormattedString()
                );
                this.btnCancelReport.Enabled = true;
                this.chkRemoveDuplicates.Visible = false;
                this.currentReport = ReportType.MacAddress;
                this.groupMap.Clear();
                this.reportResults.Clear();
                this.reportResults.Groups.Clear();
                this.reportResults.Columns.Add("Switch").Width = 250;
                this.reportResults.Columns.Add("VLAN").Width = 50;
                this.reportResults.Columns.Add("Interface Name").Width = 150;
                this.reportResults.Columns.Add("Interface Alias").Width = 150;
                this.reportResults.ListViewItemSorter = new MacAddressReportSorter {
                    SortingColumn = 0,
                    SortingOrder = SortOrder.Ascending
                };

                this.DisableReports();

                // The captured HashSet is passed rather than calling GetCurrentSwitches again
                // after the dialog closes.
                this.presenter.RequestMacAddressReport(
                    currentSwitches, 
                    this.CommunityString, 
                    dialog.MacAddress
                );
            }
        }

        /// <summary>
        /// Starts the IP search report for the currently selected switch
        /// or switch group.
        /// </summary>
        private void RequestIPSearchReport() {
            if (!EnsureCommunityString())
                return;

            // The same pattern as the MAC address report is used: the dialog is owned by the using
            // block, and the switch set is taken before it is shown.
            using (IPSearchDialog dialog = new IPSearchDialog(this.presenter)) {
                HashSet<SwitchData> currentSwitches = new HashSet<SwitchData>(this.GetCurrentSwitches());

                dialog.ShowDialog(this);
                // A cancelled dialog leaves the previous report and its results untouched.
                if (dialog.DialogResult != DialogResult.OK)
                    return;

                this.lastReport = ReportType.IPSearch;

                // Configure the results panel for an IP search report.
                this.lblCurrentReport.Text = string.Format(
                    "Currently running the IP address report, looking for IP address {0}.", 
                    dialog.SearchIP
                );
                this.btnCancelReport.Enabled = true;
                this.chkRemoveDuplicates.Visible = false;
                this.currentReport = ReportType.IPSearch;
                this.groupMap.Clear();
                this.reportResults.Clear();
                this.reportResults.Groups.Clear();
                this.reportResults.Columns.Add("Switch").Width = 250;
                this.reportResults.Columns.Add("VLAN").Width = 50;
                this.reportResults.Columns.Add("Interface Name").Width = 150;
                this.reportResults.Columns.Add("Interface Alias").Width = 150;
                this.reportResults.ListViewItemSorter = new IPSearchReportSorter {
                    SortingColumn = 0,
                    SortingOrder = SortOrder.Ascending
                };

                this.DisableReports();

                // Both the address being searched for and the router address entered in the dialog
                // go to the presenter together.
                this.presenter.RequestIPSearchReport(
                    currentSwitches, 
                    this.CommunityString,
                    dialog.SearchIP,
                    dialog.RouterIP
                );
            }
        }

        /// <summary>
        /// Starts the spanning tree type report for the currently selected
        /// switch or switch group.
        /// </summary>
        private void RequestSpanningTreeTypeReport() {
            // The same pattern as the up-time report is used, with two columns: switch and
            // spanning tree type.
            if (!EnsureCommunityString())
                return;

            this.lastReport = ReportType.SpanningTreeType;

            // Configure the results panel for a spanning tree type report.
            this.lblCurrentReport.Text = "Currently running the spanning tree type report.";
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = false;
            this.currentReport = ReportType.SpanningTreeType;
            this.groupMap.Clear();
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            this.reportResults.Columns.Add("Switch").Width = 300;
            this.reportResults.Columns.Add("Spanning Tree Type").Width = 300;
            this.reportResults.ListViewItemSorter = new SpanningTreeTypeReportSorter {
                SortingColumn = 0,
                SortingOrder = SortOrder.Ascending
            };

            this.DisableReports();

            this.presenter.RequestSpanningTreeTypeReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Starts the local time report for the currently selected
        /// switch or switch group.
        /// </summary>
        private void RequestLocalTimeReport() {
            // The same pattern as the up-time report is used, with the switch's local time in the
            // second column.
            if (!EnsureCommunityString())
                return;

            this.lastReport = ReportType.LocalTime;

            // Configure the results panel for a local time report.
            this.lblCurrentReport.Text = "Currently running the local time report.";
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = false;
            this.currentReport = ReportType.LocalTime;
            this.groupMap.Clear();
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            this.reportResults.Columns.Add("Switch").Width = 300;
            this.reportResults.Columns.Add("Local Time").Width = 300;
            this.reportResults.ListViewItemSorter = new LocalTimeReportSorter {
                SortingColumn = 0,
                SortingOrder = SortOrder.Ascending
            };

            this.DisableReports();

            this.presenter.RequestLocalTimeReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Starts the duplex mismatch report for the selected switches. The four columns pair each
        /// local switch and interface with its neighbour's interface and switch, and the sorter
        /// starts on the Switch column.
        /// </summary>
        private void RequestDuplexMismatchReport() {
            // This returns before any state changes when the community string check fails.
            if (!EnsureCommunityString())
                return;

            this.lastReport = ReportType.DuplexMismatch;

            this.lblCurrentReport.Text = "Currently running the duplex mismatch report.";
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = false;
            this.currentReport = ReportType.DuplexMismatch;
            this.groupMap.Clear();
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            this.reportResults.Columns.Add("Switch").Width = 180;
            this.reportResults.Columns.Add("Interface").Width = 180;
            this.reportResults.Columns.Add("Neighbor Interface").Width = 180;
            this.reportResults.Columns.Add("Neighbor Switch").Width = 180;
            this.reportResults.ListViewItemSorter = new DuplexMismatchReportSorter {
                SortingColumn = 0,
                SortingOrder = SortOrder.Ascending
            };

            this.DisableReports();

            this.presenter.RequestDuplexMismatchReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Starts the system faults report for the selected switches, with one column per severity
        /// level: catastrophic, critical and high.
        /// </summary>
        private void RequestSystemFaultsReport() {
            // This returns before any state changes when the community string check fails.
            if (!EnsureCommunityString())
                return;

            this.lastReport = ReportType.SystemFaults;

            this.lblCurrentReport.Text = "Currently running the system faults report.";
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = false;
            this.currentReport = ReportType.SystemFaults;
            this.groupMap.Clear();
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            this.reportResults.Columns.Add("Switch").Width = 180;
            this.reportResults.Columns.Add("Catastrophic").Width = 180;
            this.reportResults.Columns.Add("Critical").Width = 180;
            this.reportResults.Columns.Add("High").Width = 180;
            this.reportResults.ListViewItemSorter = new SystemFaultsReportSorter {
                SortingColumn = 0,
                SortingOrder = SortOrder.Ascending
            };

            this.DisableReports();

            this.presenter.RequestSystemFaultsReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Cancels the report that is currently running.
        /// </summary>
        private void CancelCurrentReport() {
            // A null currentReport means no report was started, so there is nothing to cancel.
            if (!this.currentReport.HasValue)
                return;

            // The switch has no default branch, so a ReportType without a case here is silently
            // not cancelled. A new report type needs a case added here as well as a Request
            // method.
            switch (this.currentReport.Value) {
                case ReportType.ErrDisable:
                    this.presenter.CancelErrDisableReport();
                    break;
                case ReportType.HalfDuplex:
                    this.presenter.CancelHalfDuplexReport();
                    break;
                case ReportType.PacketError:
                    this.presenter.CancelPacketErrorReport();
                    break;
                case ReportType.Reachability:
                    this.presenter.CancelReachabilityReport();
                    break;
                case ReportType.HostName:
                    this.presenter.CancelHostNameReport();
                    break;
                case ReportType.CpuLoad:
                    this.presenter.CancelCpuLoadReport();
                    break;
                case ReportType.RamUsage:
                    this.presenter.CancelRamUsageReport();
                    break;
                case ReportType.Inventory:
                    this.presenter.CancelInventoryReport();
                    break;
                case ReportType.CdpNeighbours:
                    this.presenter.CancelCdpNeighboursReport();
                    break;
                case ReportType.UpTime:
                    this.presenter.CancelUpTimeReport();
                    break;
                case ReportType.MacAddress:
                    this.presenter.CancelMacAddressReport();
                    break;
                case ReportType.IPSearch:
                    this.presenter.CancelIPSearchReport();
                    break;
                case ReportType.SpanningTreeType:
                    this.presenter.CancelSpanningTreeTypeReport();
                    break;
                case ReportType.LocalTime:
                    this.presenter.CancelLocalTimeReport();
                    break;
                case ReportType.DuplexMismatch:
                    this.presenter.CancelDuplexMismatchReport();
                    break;
                case ReportType.SystemFaults:
                    this.presenter.CancelSystemFaultsReport();
                    break;
            }
        }

        #endregion

        #region Private Import/Export Methods

        /// <summary>
        /// Asks the user for a file and imports the switches
        /// found in it.
        /// </summary>
        private void RequestImportSwitches() {
            // The dialog is shown without an owner. If it is cancelled, nothing is imported.
            if (importFileDialog.ShowDialog() == DialogResult.OK) {
                // Only the first selected node is used, and it must map to GroupData or the cast
                // throws. The Import item is visible only in the root and group menus, where the
                // single selected node is a group.
                GroupData groupData = (GroupData)nodeMap[this.SelectedNodes[0]];
                this.presenter.ImportSwitches(groupData, importFileDialog.FileName);
            }
        }

        /// <summary>
        /// Cancels the file import.
        /// </summary>
        private void RequestCancelImport() {
            // Forwards to the presenter; this form keeps no import state of its own.
            this.presenter.CancelImport();
        }

        /// <summary>
        /// Asks the user for a file and exports the currently
        /// selected switches to it.
        /// </summary>
        private void RequestExportSwitches() {
            if (exportFileDialog.ShowDialog() == DialogResult.OK) {
                // Switches reached through several selected nodes appear once in the HashSet, so
                // each one is exported a single time as SwitchData equality decides.
                HashSet<SwitchData> currentSwitches = new HashSet<SwitchData>(this.GetCurrentSwitches());
                this.presenter.ExportSwitches(currentSwitches, exportFileDialog.FileName);
            }
        }

        /// <summary>
        /// Cancels the file export.
        /// </summary>
        private void RequestCancelExport() {
            // Forwards to the presenter; this form keeps no export state of its own.
            this.presenter.CancelExport();
        }

        #endregion

        #region Private Context Menu Methods

        /// <summary>
        /// Copies the selected node's IP.
        /// </summary>
        private void CopyIP() {
            // The cast to SwitchData holds because Copy IP is made visible only by
            // DisplaySwitchMenu, which runs when exactly one switch node is selected.
            SwitchData switchData = (SwitchData)nodeMap[SelectedNodes[0]];
            Clipboard.SetText(switchData.IP.ToString());
        }

        /// <summary>
        /// Adds a switch to the node's group.
        /// </summary>
        private void RequestAddSwitch() {
            // Add Switch is shown only in the root and group menus, so the first selected node
            // maps to GroupData.
            GroupData groupData = (GroupData)nodeMap[SelectedNodes[0]];

            // The dialog receives the presenter and the target group; any adding is left to the
            // dialog, and the result of ShowDialog is not checked here.
            using (AddSwitchDialog dialog = new AddSwitchDialog(presenter, groupData)) {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Deletes the node.
        /// </summary>
        private void RequestDeleteSwitch() {
            // Any kind of node data is accepted here. Delete Switch is made visible only for a
            // single selected switch.
            this.presenter.DeleteNodeRequest(nodeMap[SelectedNodes[0]]);
        }

        /// <summary>
        /// Adds a sub-group to the current group.
        /// </summary>
        private void RequestAddSubGroup() {
            // Add Sub-group is shown only in the root and group menus, so the cast to GroupData
            // holds there.
            GroupData groupData = (GroupData)nodeMap[SelectedNodes[0]];

            using (AddGroupDialog dialog = new AddGroupDialog(presenter, groupData)) {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Renames the current group.
        /// </summary>
        private void RequestRenameGroup() {
            // Rename is shown only in the group menu, not the root menu, so the root group cannot
            // be renamed through this path.
            GroupData groupData = (GroupData)nodeMap[SelectedNodes[0]];

            using (RenameGroupDialog dialog = new RenameGroupDialog(presenter, groupData)) {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Deletes the current group.
        /// </summary>
        private void RequestDeleteGroup() {
            // The prompt depends on whether the tree node has any child nodes, whether switches or
            // sub-groups. For example, a group holding one sub-group gets the filled-group
            // message.
            string prompt = (SelectedNodes[0].Nodes.Count == 0) ?
                Resources.EmptyGroupDeleteMessage :
                Resources.FilledGroupDeleteMessage;

            // Deletion is requested only if the user answers Yes; answering No or closing the box
            // does nothing.
            if (MessageBox.Show(
                prompt,
                Resources.GroupDeleteCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes) {
                this.presenter.DeleteNodeRequest(nodeMap[SelectedNodes[0]]);
            }
        }

        /// <summary>
        /// Deletes the selected nodes.
        /// </summary>
        private void RequestDeleteNodes() {
            // This prompt is a literal string, while the caption comes from the same resource as
            // single-group deletion.
            string prompt = "All of the selected groups and/or switches will be deleted. Are you sure?";

            if (MessageBox.Show(
                prompt,
                Resources.GroupDeleteCaption,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) == DialogResult.Yes) {
                // The selection is copied into an array first, so the loop walks a fixed snapshot
                // even if deleting a node changes SelectedNodes while the loop runs.
                TreeNode[] nodesToDelete = new TreeNode[this.SelectedNodes.Count];
                this.SelectedNodes.CopyTo(nodesToDelete, 0);

                foreach (TreeNode node in nodesToDelete) {
                    // Each selected node is sent separately. A switch that is also inside a
                    // selected group is therefore requested again after its group.
                    this.presenter.DeleteNodeRequest(this.nodeMap[node]);
                }
            }
        }

        #endregion

        #region Private Menu Methods

        /// <summary>
        /// Displays the form's context menu at the specified
        /// location.
        /// </summary>
        /// <param name="location">The location where the context
        /// menu should be displayed.</param>
        private void DisplayTreeNodeMenu(Point location) {
            // Any count other than one, including zero, falls through to the multiple-nodes menu
            // below.
            if (this.SelectedNodes.Count == 1) {
                // nodeData is looked up once and is cast to GroupData only in the root and group
                // branches.
                NodeData nodeData = this.nodeMap[this.SelectedNodes[0]];

                // Root is tested before group, so the root menu is chosen if both tests would
                // hold. A single node that passes none of the three tests gets no menu.
                if (this.nodeMap.IsRoot(this.SelectedNodes[0])) {
                    this.DisplayRootMenu(location, (GroupData)nodeData);
                }
                else if (this.nodeMap.IsGroup(this.SelectedNodes[0])) {
                    this.DisplayGroupMenu(location, (GroupData)nodeData);
                }
                else if (this.nodeMap.IsSwitch(this.SelectedNodes[0])) {
                    this.DisplaySwitchMenu(location);
                }
            }
            else {
                this.DisplayMultipleNodesMenu(location);
            }
        }

        /// <summary>
        /// Displays the context menu for the selected root node.
        /// </summary>
        /// <param name="location">The location where the context
        /// menu should be displayed.</param>
        /// <param name="groupData">The group data associated with the
        /// selected node.</param>
        private void DisplayRootMenu(Point location, GroupData groupData) {
            // Count() walks ChildSwitches to test whether the group holds any switch. For example,
            // an empty root shows only Export, Import, Add Switch and Add Sub-group.
            Boolean showLowerMenu = groupData.ChildSwitches.Count() > 0;

            // Every Display*Menu method sets the same full set of items because they all share
            // switchMenu. An item left out would keep whatever visibility the previous menu gave
            // it.
            this.mnuFindErrDisablePorts.Visible = showLowerMenu;
            this.mnuFindHalfDuplexPorts.Visible = showLowerMenu;
            this.mnuFindHighErrorPorts.Visible = showLowerMenu;
            this.mnuFindCpuLoad.Visible = showLowerMenu;
            this.mnuFindRamUsage.Visible = showLowerMenu;
            this.mnuFindInventory.Visible = showLowerMenu;
            this.mnuFindCdpNeighbours.Visible = showLowerMenu;
            this.mnuFindUpTime.Visible = showLowerMenu;
            this.mnuFindMacAddress.Visible = showLowerMenu;
            this.mnuFindIPAddress.Visible = showLowerMenu;
            this.mnuFindSpanningTreeType.Visible = showLowerMenu;
            this.mnuFindLocalTime.Visible = showLowerMenu;
            this.mnuFindDuplexMismatch.Visible = showLowerMenu;
            this.mnuFindSystemFaults.Visible = showLowerMenu;
            this.toolStripSeparator3.Visible = showLowerMenu;
            this.mnuCheckReachability.Visible = showLowerMenu;
            this.mnuRefreshHostnames.Visible = showLowerMenu;
            this.mnuRefreshHostname.Visible = false;
            this.toolStripSeparator1.Visible = showLowerMenu;
            // Export stays visible on the root even without switches, unlike the group menu, where
            // it follows showLowerMenu.
            this.mnuExportSwitches.Visible = true;
            this.mnuImportSwitches.Visible = true;
            this.toolStripSeparator2.Visible = true;
            this.mnuCopyIP.Visible = false;
            this.mnuAddSwitch.Visible = true;
            this.mnuDeleteSwitch.Visible = false;
            this.mnuAddSubGroup.Visible = true;
            // The root cannot be renamed or deleted from this menu, so those items stay hidden.
            this.mnuRenameGroup.Visible = false;
            this.mnuDeleteGroup.Visible = false;
            this.mnuDeleteNodes.Visible = false;

            this.DisplayReportMenu(location);
        }

        /// <summary>
        /// Displays the context menu for the selected group node.
        /// </summary>
        /// <param name="location">The location where the context
        /// menu should be displayed.</param>
        /// <param name="groupData">The group data associated with the
        /// selected node.</param>
        private void DisplayGroupMenu(Point location, GroupData groupData) {
            // This is the same test as for the root: report, reachability, hostname and export
            // items appear only when the group holds at least one switch.
            Boolean showLowerMenu = groupData.ChildSwitches.Count() > 0;

            this.mnuFindErrDisablePorts.Visible = showLowerMenu;
            this.mnuFindHalfDuplexPorts.Visible = showLowerMenu;
            this.mnuFindHighErrorPorts.Visible = showLowerMenu;
            this.mnuFindCpuLoad.Visible = showLowerMenu;
            this.mnuFindRamUsage.Visible = showLowerMenu;
            this.mnuFindInventory.Visible = showLowerMenu;
            this.mnuFindCdpNeighbours.Visible = showLowerMenu;
            this.mnuFindUpTime.Visible = showLowerMenu;
            this.mnuFindMacAddress.Visible = showLowerMenu;
            this.mnuFindIPAddress.Visible = showLowerMenu;
            this.mnuFindSpanningTreeType.Visible = showLowerMenu;
            this.mnuFindLocalTime.Visible = showLowerMenu;
            this.mnuFindDuplexMismatch.Visible = showLowerMenu;
            this.mnuFindSystemFaults.Visible = showLowerMenu;
            this.toolStripSeparator3.Visible = showLowerMenu;
            this.mnuCheckReachability.Visible = showLowerMenu;
            this.mnuRefreshHostnames.Visible = showLowerMenu;
            this.mnuRefreshHostname.Visible = false;
            this.toolStripSeparator1.Visible = showLowerMenu;
            // Export depends on the group holding switches, so an empty group offers no export.
            this.mnuExportSwitches.Visible = showLowerMenu;
            this.mnuImportSwitches.Visible = true;
            this.toolStripSeparator2.Visible = true;
            this.mnuCopyIP.Visible = false;
            this.mnuAddSwitch.Visible = true;
            this.mnuDeleteSwitch.Visible = false;
            this.mnuAddSubGroup.Visible = true;
            // Unlike the root, a group can be renamed and deleted.
            this.mnuRenameGroup.Visible = true;
            this.mnuDeleteGroup.Visible = true;
            this.mnuDeleteNodes.Visible = false;

            this.DisplayReportMenu(location);
        }

        /// <summary>
        /// Displays the context menu for the selected switch node.
        /// </summary>
        /// <param name="location">The location where the context
        /// menu should be displayed.</param>
        private void DisplaySwitchMenu(Point location) {
            // A single switch always has itself to report on, so every report item is shown
            // without a test.
            this.mnuFindErrDisablePorts.Visible = true;
            this.mnuFindHalfDuplexPorts.Visible = true;
            this.mnuFindHighErrorPorts.Visible = true;
            this.mnuFindCpuLoad.Visible = true;
            this.mnuFindRamUsage.Visible = true;
            this.mnuFindInventory.Visible = true;
            this.mnuFindCdpNeighbours.Visible = true;
            this.mnuFindUpTime.Visible = true;
            this.mnuFindMacAddress.Visible = true;
            this.mnuFindIPAddress.Visible = true;
            this.mnuFindSpanningTreeType.Visible = true;
            this.mnuFindLocalTime.Visible = true;
            this.mnuFindDuplexMismatch.Visible = true;
            this.mnuFindSystemFaults.Visible = true;
            this.toolStripSeparator3.Visible = true;
            this.mnuCheckReachability.Visible = true;
            // The plural hostname refresh is swapped for the single one, and group-only items such
            // as import, export, add and rename are hidden.
            this.mnuRefreshHostnames.Visible = false;
            this.mnuRefreshHostname.Visible = true;
            this.toolStripSeparator1.Visible = true;
            this.mnuExportSwitches.Visible = false;
            this.mnuImportSwitches.Visible = false;
            this.toolStripSeparator2.Visible = false;
            this.mnuCopyIP.Visible = true;
            this.mnuAddSwitch.Visible = false;
            this.mnuDeleteSwitch.Visible = true;
            this.mnuAddSubGroup.Visible = false;
            this.mnuRenameGroup.Visible = false;
            this.mnuDeleteGroup.Visible = false;
            this.mnuDeleteNodes.Visible = false;

            this.DisplayReportMenu(location);
        }

        /// <summary>
        /// Displays the context menu when multiple switches
        /// are selected.
        /// </summary>
        /// <param name="location">The location where the context
        /// menu should be displayed.</param>
        private void DisplayMultipleNodesMenu(Point location) {
            // The lower menu is shown only when the combined selection yields a switch. For
            // example, two empty groups selected together show only Delete Nodes.
            Boolean showLowerMenu = this.GetCurrentSwitches().Any();

            this.mnuFindErrDisablePorts.Visible = showLowerMenu;
            this.mnuFindHalfDuplexPorts.Visible = showLowerMenu;
            this.mnuFindHighErrorPorts.Visible = showLowerMenu;
            this.mnuFindCpuLoad.Visible = showLowerMenu;
            this.mnuFindRamUsage.Visible = showLowerMenu;
            this.mnuFindInventory.Visible = showLowerMenu;
            this.mnuFindCdpNeighbours.Visible = showLowerMenu;
            this.mnuFindUpTime.Visible = showLowerMenu;
            this.mnuFindMacAddress.Visible = showLowerMenu;
            this.mnuFindIPAddress.Visible = showLowerMenu;
            this.mnuFindSpanningTreeType.Visible = showLowerMenu;
            this.mnuFindLocalTime.Visible = showLowerMenu;
            this.mnuFindDuplexMismatch.Visible = showLowerMenu;
            this.mnuFindSystemFaults.Visible = showLowerMenu;
            this.toolStripSeparator3.Visible = showLowerMenu;
            this.mnuCheckReachability.Visible = showLowerMenu;
            this.mnuRefreshHostnames.Visible = showLowerMenu;
            this.mnuRefreshHostname.Visible = false;
            this.toolStripSeparator1.Visible = showLowerMenu;
            this.mnuExportSwitches.Visible = showLowerMenu;
            this.mnuImportSwitches.Visible = false;
            this.toolStripSeparator2.Visible = false;
            this.mnuCopyIP.Visible = false;
            this.mnuAddSwitch.Visible = false;
            this.mnuDeleteSwitch.Visible = false;
            this.mnuAddSubGroup.Visible = false;
            this.mnuRenameGroup.Visible = false;
            this.mnuDeleteGroup.Visible = false;
            // Delete Nodes is the only deletion offered for a multiple selection; the per-type
            // delete items are hidden.
            this.mnuDeleteNodes.Visible = true;

            this.DisplayReportMenu(location);
        }

        /// <summary>
        /// Displays the report menu at the specified location.
        /// </summary>
        /// <param name="location">The location where the
        /// report menu should be displayed.</param>
        private void DisplayReportMenu(Point location) {
            // Shows switchMenu, the menu whose items the Display*Menu methods configure before
            // calling this method.
            switchMenu.Show(location);
        }

        /// <summary>
        /// Displays the results menu at the specified location.
        /// </summary>
        /// <param name="location">The location where the
        /// results menu should be displayed.</param>
        private void DisplayResultsMenu(Point location) {
            // Shows reportMenu, which holds actions on the report results list.
            reportMenu.Show(location);
        }

        #endregion
        
        #region Private Open Website Methods

        /// <summary>
        /// Launches the website associated with this project.
        /// </summary>
        private static void OpenWebsite() {
            // Only Win32Exception is caught. Any other exception from WebsiteHelper.OpenWebsite
            // reaches the caller.
            try {
                WebsiteHelper.OpenWebsite();
            }
            catch (Win32Exception) {
                // The fallback message gives WebsiteHelper.Address so the user can open it by
                // hand.
                string desc = String.Format(
                    "Unable to launch your default web browser. " +
                    "Please navigate to {0} manually.", 
                    WebsiteHelper.Address
                );

                MessageBox.Show(
                    desc,
                    Resources.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
        }

        #endregion

        #region Private Utility Methods

        /// <summary>
        /// Copies the selected results.
        /// </summary>
        private void CopySelectedResults() {
            // With nothing selected the clipboard is left unchanged, and SetText is never called.
            if (this.reportResults.SelectedItems.Count > 0) {
                StringBuilder stringBuilder = new StringBuilder();

                for (Int32 i = 0; i < this.reportResults.SelectedItems.Count; i++) {
                    ListViewItem item = this.reportResults.SelectedItems[i];

                    // Sub-item 0 is the item's own text, so every column including Switch is
                    // copied. Cells are separated by tabs with no tab after the last one.
                    for (Int32 j = 0; j < item.SubItems.Count; j++) {
                        ListViewItem.ListViewSubItem subItem = item.SubItems[j];

                        stringBuilder.Append(subItem.Text);

                        if (j != (item.SubItems.Count - 1))
                            stringBuilder.Append('\t');
                    }

                    // Rows are joined with Environment.NewLine and no newline is added after the
                    // last row. For example, two selected rows with cells a, b and c, d become
                    // "a\tb", a line break, then "c\td".
                    if (i != (this.reportResults.SelectedItems.Count - 1))
                        stringBuilder.AppendLine();
                }

                Clipboard.SetText(stringBuilder.ToString());
            }
        }

        /// <summary>
        /// Updates the total and per-state switch numbers.
        /// </summary>
        private void UpdateSwitchStats() {
            // Nodes[0] is taken to be the root of the tree, mapped to GroupData; this throws if
            // the tree is empty.
            TreeNode rootNode = this.switchDisplay.Nodes[0];
            GroupData rootNodeData = (GroupData)this.nodeMap[rootNode];

            // ChildSwitches is enumerated four times, once for the total and once for each of the
            // three states.
            Int32 switchCount = rootNodeData.ChildSwitches.Count();
            this.lblTotalSwitchesCount.Text = String.Format("{0} in DB", switchCount);

            switchCount = rootNodeData.ChildSwitches.Count(switchData =>
                switchData.Reachability == ReachabilityState.Both
            );
            // Switches that answer ping and SNMP go to the green label.
            this.lblGreenSwitchesCount.Text = switchCount.ToString();

            switchCount = rootNodeData.ChildSwitches.Count(switchData =>
                switchData.Reachability == ReachabilityState.PingReachable
            );
            // Switches that answer ping only go to the yellow label.
            this.lblYellowSwitchesCount.Text = switchCount.ToString();

            // A switch whose state is none of the three counted here appears only in the total, so
            // the coloured counts can add up to less than it.
            switchCount = rootNodeData.ChildSwitches.Count(switchData =>
                switchData.Reachability == ReachabilityState.Unreachable
            );
            // Switches in the Unreachable state go to the red label.
            this.lblRedSwitchesCount.Text = switchCount.ToString();
        }

        /// <summary>
        /// Updates the reachable switch number.
        /// </summary>
        private void UpdateReachabilityStats() {
            // The same root lookup as in UpdateSwitchStats is used: the first top-level node,
            // mapped to GroupData.
            TreeNode rootNode = this.switchDisplay.Nodes[0];
            GroupData rootNodeData = (GroupData)this.nodeMap[rootNode];

            // Only switches that answer both ping and SNMP are counted here. Ping-only switches
            // are excluded.
            Int32 numReachableSwitches = rootNodeData.ChildSwitches.Count(switchData =>
                switchData.Reachability == ReachabilityState.Both
            );
            // This count is written to a different label than the green count, although both use
            // the same condition.
            this.reachableSwitchesCount.Text = string.Format(
                "{0} reachable switches", numReachableSwitches
            );
        }

        /// <summary>
        /// Updates the total switch number.
        /// </summary>
        private void UpdateTotalSwitchStats() {
            TreeNode rootNode = this.switchDisplay.Nodes[0];
            GroupData rootNodeData = (GroupData)this.nodeMap[rootNode];

            // The total counts every switch under the root whatever its reachability state.
            Int32 numTotalSwitches = rootNodeData.ChildSwitches.Count();
            this.totalSwitchesCount.Text = string.Format(
                "{0} switches in DB", numTotalSwitches
            );
        }

        /// <summary>
        /// Updates the reachability icon of the specified node and
        /// of each of its parents.
        /// </summary>
        /// <param name="node">The node whose parents should be updated.</param>
        private void UpdateReachabilityIcon(TreeNode node) {
            // Update the icon of the node first.
            UpdateTreeNodeImage(node);

            // The loop assigns Parent and tests it in one step and stops when it reaches the
            // top-level node, whose Parent is null. For example, a switch inside a group under the
            // root gets three updates: the switch, the group, then the root.
            TreeNode parentNode = node;
            while ((parentNode = parentNode.Parent) != null) {
                // Ancestors are refreshed from the bottom up, so each parent is updated after the
                // node below it.
                UpdateTreeNodeImage(parentNode);
            }
        }

        /// <summary>
        /// Resets the reachability icons of the specified node and all
        /// of its sub groups.
        /// </summary>
        /// <param name="parentNode">The parent whose child groups should
        /// be updated.</param>
        private void UpdateReachabilityIcons(TreeNode parentNode) {
            // The order is pre-order, the reverse of UpdateReachabilityIcon: each node is updated
            // before its children. Recursion depth equals the depth of the tree.
            UpdateTreeNodeImage(parentNode);

            foreach (TreeNode node in parentNode.Nodes) {
                // Child nodes of every kind are visited, switches as well as sub-groups, so the
                // whole subtree is refreshed.
                UpdateReachabilityIcons(node);
            }
        }

        #endregion
    }
}

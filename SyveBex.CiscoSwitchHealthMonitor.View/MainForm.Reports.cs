using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// The reports in the window: their requests, rows, progress and completion, and the
    /// results pane.
    /// </summary>
    internal sealed partial class MainForm
    {
        #region Shared

        /// <summary>
        /// Refuses, and takes the user to the setting, when no community string is set.
        /// </summary>
        private bool EnsureCommunityString() {
            // An empty community string counts as missing, the same as null.
            if (!string.IsNullOrEmpty(this.CommunityString))
                return true;
            MessageBox.Show("Please enter the SNMP community string first.", Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Focus only takes effect on a visible control, so the settings tab is selected before
            // the box is focused.
            this.tabContainer.SelectedTab = this.settingsTab;
            this.txtCommunityString.Focus();
            return false;
        }

        /// <summary>
        /// Every report that runs in the results pane must be listed here, or its menu item stays
        /// enabled while another report runs.
        /// </summary>
        private IEnumerable<ToolStripMenuItem> ReportMenuItems {
            get {
                return new[] {
                    this.mnuFindErrDisablePorts, this.mnuFindHalfDuplexPorts, this.mnuFindHighErrorPorts, this.mnuFindCpuLoad,
                    this.mnuFindRamUsage, this.mnuFindInventory, this.mnuFindCdpNeighbours, this.mnuFindUpTime,
                    this.mnuFindMacAddress, this.mnuFindIPAddress, this.mnuFindSpanningTreeType, this.mnuFindLocalTime,
                    this.mnuFindDuplexMismatch, this.mnuFindSystemFaults
                };
            }
        }

        /// <summary>
        /// Stops another report from being started while one runs.
        /// </summary>
        private void DisableReports() {
            foreach (ToolStripMenuItem item in this.ReportMenuItems)
                item.Enabled = false;
        }

        private void EnableReports() {
            foreach (ToolStripMenuItem item in this.ReportMenuItems)
                item.Enabled = true;
        }

        /// <summary>
        /// The switches of the selected nodes, the groups' switches included, each once.
        /// </summary>
        private IEnumerable<SwitchData> GetCurrentSwitches() {
            var switches = new List<SwitchData>();
            foreach (TreeNode node in this.SelectedNodes) {
                NodeData nodeData = this.nodeMap[node];
                GroupData group = nodeData as GroupData;
                // A node that is not a group is taken to be a switch; any other kind of node data
                // would fail this cast.
                switches.AddRange(group != null ? group.ChildSwitches : new[] { (SwitchData)nodeData });
            }
            // A switch selected directly and also through its group is requested once. Distinct
            // uses SwitchData's own equality, and the list is fixed when the request is made.
            return switches.Distinct().ToList();
        }

        private void UpdateProgress(int progressPercent) {
            // ProgressBar.Value throws outside Minimum..Maximum, so the value is clamped; with the
            // default 0..100 range, 105 shows as 100 and -3 as 0.
            this.progressBar.Value = Math.Max(this.progressBar.Minimum, Math.Min(this.progressBar.Maximum, progressPercent));
        }

        /// <summary>
        /// Resets the results pane for a new report: its columns and its sorter.
        /// </summary>
        private void StartReport(ReportType report, string description, ReportSorter sorter, params string[] columns) {
            // lastReport outlives completion, unlike currentReport, so the CDP rows can still be
            // refreshed after the report ends.
            this.lastReport = report;
            this.lblCurrentReport.Text = string.Format("Currently running the {0} report.", description);
            this.btnCancelReport.Enabled = true;
            this.chkRemoveDuplicates.Visible = report == ReportType.CdpNeighbours;
            this.currentReport = report;
            this.groupMap.Clear();
            // ListView.Clear removes the columns as well as the items, which is why every report
            // adds its columns again.
            this.reportResults.Clear();
            this.reportResults.Groups.Clear();
            foreach (string column in columns)
                this.reportResults.Columns.Add(column).Width = 150;
            // Callers must pass at least one column, or this index throws; all of them pass two or
            // more.
            this.reportResults.Columns[0].Width = 250;
            // A new sorter per report starts the sort state afresh, and the column-click handler
            // changes this instance.
            this.reportResults.ListViewItemSorter = sorter;
            this.DisableReports();
        }

        #endregion

        #region Requests

        private void RequestErrDisableReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.ErrDisable, "err-disable", new ColumnReportSorter(), "Interface", "State");
            this.presenter.RequestErrDisableReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestHalfDuplexReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.HalfDuplex, "half-duplex", new ColumnReportSorter(), "Interface", "Interface Alias", "Duplex");
            this.presenter.RequestHalfDuplexReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestPacketErrorReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.PacketError, "packet error", new ColumnReportSorter(), "Interface", "Interface Alias", "Errors");
            this.presenter.RequestPacketErrorReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestCpuLoadReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.CpuLoad, "CPU load", new ColumnReportSorter(), "Switch", "CPU Load");
            this.presenter.RequestCpuLoadReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestRamUsageReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.RamUsage, "RAM usage", new ColumnReportSorter(), "Switch", "Used RAM", "Total RAM", "Usage");
            this.presenter.RequestRamUsageReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestInventoryReport() {
            if (!EnsureCommunityString())
                return;
            this.StartReport(ReportType.Inventory, "inventory", new ColumnReportSorter(), "Switch", "Device", "IOS Version");
            this.presenter.RequestInventoryReport(GetCurrentSwitches(), this.CommunityString);
        }

        private void RequestCdpNeighboursReport() {
            if (!EnsureCommunityString())
                return;
            // These are created before the report starts, so that rows arriving at once find them.
            // Neighbour names are compared without regard to case.
            this.hostnameToLvi = new Dictionary<string, ListViewItem>(StringComparer.OrdinalIgnoreCase);
            this.removedItems = new List<ListViewItem>();
            this.StartReport(ReportType.CdpNeighbours, "CDP neighbours", new CdpNeighboursReportSorter(), "Switch", "Platform",
                "Neighbor", "Interface", "Neighbor Interface", "Neighbor IP", "Neighbor Platform");
            this.presenter.RequestCdpNeighboursReport(GetCurrentSwitches(), this.CommunityString);
        }

        /// <summary>
        /// Pings and asks SNMP of the selected switches; it runs beside the other reports.
        /// </summary>
        private void RequestCheckReachability(bool automatic) {
            if (!EnsureCommunityString())
                return;
            // These reports are not blocked by DisableReports; the count drops again when their
            // completion arrives.
            this.reachabilityReportCount++;
            this.UpdateRunningCounts();
            this.presenter.RequestReachabilityReport(GetCurrentSwitches(), automatic);
        }

        /// <summary>
        /// Asks the selected switches for their host names; it runs beside the other reports.
        /// </summary>
        private void RequestRefreshHostnames() {
            if (!EnsureCommunityString())
                return;
            this.hostnameReportCount++;
            this.UpdateRunningCounts();
            this.presenter.RequestHostNameReport(GetCurrentSwitches(), this.CommunityString, false);
        }

        private void UpdateRunningCounts() {
            this.lblCurrentReachabilityReports.Text = string.Format("{0} reachability reports are currently running.", this.reachabilityReportCount);
            this.lblCurrentHostNameReports.Text = string.Format("{0} hostname reports are currently running.", this.hostnameReportCount);
        }

        #endregion

        #region Results

        private static string SwitchText(Switch theSwitch) {
            return string.IsNullOrEmpty(theSwitch.HostName)
                ? theSwitch.IP.ToString()
                : string.Format("{0} ({1})", theSwitch.IP, theSwitch.HostName);
        }

        /// <summary>
        /// Adds a row; cells are text, or (text, Tag) pairs for the sorters.
        /// </summary>
        private ListViewItem AddRow(ListViewGroup group, params object[] cells) {
            // cells[0] is required. Its Tag goes on the item and on the first subitem, so the
            // sorters find a tag in every column.
            var item = new ListViewItem(CellText(cells[0]), group) { Tag = CellTag(cells[0]) };
            item.SubItems[0].Tag = item.Tag;
            foreach (object cell in cells.Skip(1))
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, CellText(cell)) { Tag = CellTag(cell) });
            this.reportResults.Items.Add(item);
            return item;
        }

        private static string CellText(object cell) {
            // Only the exact Tuple<string, object> that Cell builds carries a tag. Anything else
            // is cast to string, and a value of another type throws here.
            var pair = cell as Tuple<string, object>;
            return pair != null ? pair.Item1 : (string)cell;
        }

        private static object CellTag(object cell) {
            var pair = cell as Tuple<string, object>;
            return pair != null ? pair.Item2 : null;
        }

        private static Tuple<string, object> Cell(string text, object tag) {
            return Tuple.Create(text, tag);
        }

        /// <summary>
        /// The results pane's group of a switch's ports, created on its first port.
        /// </summary>
        private ListViewGroup SwitchGroup(Switch theSwitch) {
            // Groups are keyed by IP, so a switch's rows stay together when its host name changes;
            // the header keeps the text from the first port.
            if (!this.groupMap.Contains(theSwitch.IP)) {
                var group = new ListViewGroup(SwitchText(theSwitch));
                this.reportResults.Groups.Add(group);
                this.groupMap.Add(theSwitch.IP, group);
            }
            return this.groupMap[theSwitch.IP];
        }

        private void AddReportResult(ErrDisableReportResultReceivedEventArgs e) {
            if (e.ErrDisableState)
                this.AddRow(this.SwitchGroup(e.Switch), e.Port, "err-disabled");
        }

        private void AddReportResult(DuplexReportResultReceivedEventArgs e) {
            if (e.DuplexState == Snmp.DuplexState.Half)
                this.AddRow(this.SwitchGroup(e.Switch), e.InterfaceDescription, e.InterfaceAlias, e.DuplexState.ToString());
        }

        private void AddReportResult(PacketErrorReportResultReceivedEventArgs e) {
            this.AddRow(this.SwitchGroup(e.Switch), e.InterfaceDescription, e.InterfaceAlias, Cell(e.ErrorCount.ToString(), e.ErrorCount));
        }

        private void AddReportResult(CpuLoadReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.AverageLoad + "%", e.AverageLoad));
        }

        private void AddReportResult(RamUsageReportResultEventArgs e) {
            // A total of zero would divide by zero, so it shows as 0.0%. For example, 256 MB used
            // of 1024 MB gives 25.0%.
            double usage = e.TotalRam == 0 ? 0 : 100.0 * e.UsedRam / e.TotalRam;
            this.AddRow(null, SwitchText(e.Switch), Cell(ByteFormatter.Format(e.UsedRam), e.UsedRam),
                Cell(ByteFormatter.Format(e.TotalRam), e.TotalRam), Cell(usage.ToString("0.0") + "%", usage));
        }

        private void AddReportResult(InventoryReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), e.DeviceName, e.IosVersion);
        }

        private void AddReportResult(CdpNeighboursReportResultEventArgs e) {
            // The neighbour's host name must stay in the third column (index 2), which IsDuplicate
            // reads.
            ListViewItem item = this.AddRow(null, Cell(SwitchText(e.Switch1), e.Switch1.IP), e.Platform1, e.HostName2,
                e.Interface1, e.Interface2, Cell(e.Switch2.ToString(), e.Switch2), e.Platform2);
            // Only the first row naming a neighbour is recorded, and later rows with that
            // neighbour count as duplicates.
            if (!this.hostnameToLvi.ContainsKey(e.HostName2))
                this.hostnameToLvi.Add(e.HostName2, item);
            // The row is added first, then moved to removedItems, so it can be shown again and
            // still counts in the totals.
            if (this.chkRemoveDuplicates.Checked && this.IsDuplicate(item, this.presenter.HostNamesInDB))
                this.RemoveDuplicate(item);
        }

        private void AddReportResult(UpTimeReportResultEventArgs e) {
            // For example, 93784 seconds show as "1 days 02:03:04". An unknown up-time gets the
            // tag -1, below any real count of seconds.
            string upTime = e.UpTime.HasValue ? TimeSpan.FromSeconds(e.UpTime.Value).ToString(@"d\ \d\a\y\s\ hh\:mm\:ss") : "Unknown";
            this.AddRow(null, SwitchText(e.Switch), Cell(upTime, e.UpTime.GetValueOrDefault(-1)));
        }

        private void AddReportResult(MacAddressReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.Vlan.ToString(), e.Vlan), e.InterfaceName, e.InterfaceAlias);
        }

        private void AddReportResult(IPSearchReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.Vlan.ToString(), e.Vlan), e.InterfaceName, e.InterfaceAlias);
        }

        private void AddReportResult(SpanningTreeTypeReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.SpanningTreeType.ToString(), e.SpanningTreeType));
        }

        private void AddReportResult(LocalTimeReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.LocalTime.ToString("yyyy-MM-dd HH:mm:ss") + " UTC", e.LocalTime));
        }

        private void AddReportResult(DuplexMismatchReportResultEventArgs e) {
            string neighbour = string.IsNullOrEmpty(e.HostName2) ? e.Switch2.ToString() : string.Format("{0} ({1})", e.Switch2, e.HostName2);
            this.AddRow(null, SwitchText(e.Switch1), string.Format("{0} ({1})", e.Interface1, e.DuplexState1),
                string.Format("{0} ({1})", e.Interface2, e.DuplexState2), neighbour);
        }

        private void AddReportResult(SystemFaultsReportResultEventArgs e) {
            this.AddRow(null, SwitchText(e.Switch), Cell(e.CatastrophicFaults.ToString(), e.CatastrophicFaults),
                Cell(e.CriticalFaults.ToString(), e.CriticalFaults), Cell(e.HighFaults.ToString(), e.HighFaults));
        }

        #endregion

        #region Completion

        /// <summary>
        /// Shows the report's summary and lets the next report start.
        /// </summary>
        private void ReportCompleted(string description, ReportCompletedEventArgs e, string details = null) {
            // The result count includes hidden CDP duplicates. It must be built while
            // currentReport still names the report, before it is cleared below.
            this.lblCurrentReport.Text = string.Format("The {0} report {1}: {2} of {3} switches in {4:0.0} seconds, {5} results{6}.",
                description, e.Cancelled ? "was cancelled" : "has completed", e.ProcessedSwitchCount, e.SwitchCount,
                e.ReportDuration.TotalSeconds, this.reportResults.Items.Count + (this.removedItems != null && this.currentReport == ReportType.CdpNeighbours ? this.removedItems.Count : 0),
                details);
            this.btnCancelReport.Enabled = false;
            // Only currentReport is cleared, and lastReport stays for RefreshCdpResults.
            this.currentReport = null;
            this.EnableReports();
            this.progressBar.Value = this.progressBar.Minimum;
        }

        private void PortReportCompleted(string description, ReportCompletedEventArgs e) {
            var portBased = e as PortBasedReportCompletedEventArgs;
            // The port and failure counts appear only for port-based completions. With those, 3
            // switch and 5 port failures over 480 ports read " (480 ports; 3 switch and 5 port
            // failures)".
            this.ReportCompleted(description, e, portBased == null ? null : string.Format(
                " ({0} ports; {1} switch and {2} port failures)", e.TotalPorts, portBased.SwitchLevelFailures, portBased.PortLevelFailures));
        }

        private void ErrDisableReportCompleted(ReportCompletedEventArgs e) {
            this.PortReportCompleted("err-disable", e);
        }

        private void HalfDuplexReportCompleted(ReportCompletedEventArgs e) {
            this.PortReportCompleted("half-duplex", e);
        }

        private void PacketErrorReportCompleted(ReportCompletedEventArgs e) {
            this.PortReportCompleted("packet error", e);
        }

        private void CpuLoadReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("CPU load", e);
        }

        private void RamUsageReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("RAM usage", e);
        }

        private void InventoryReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("inventory", e);
        }

        private void CdpNeighboursReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("CDP neighbours", e);
        }

        private void UpTimeReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("up-time", e);
        }

        private void MacAddressReportCompleted(ReportCompletedEventArgs e) {
            var mac = e as PortsFromMacReportCompletedEventArgs;
            this.ReportCompleted("MAC address", e, mac == null ? null : " for " + mac.MacAddress.ToFormattedString());
        }

        private void IPSearchReportCompleted(ReportCompletedEventArgs e) {
            var search = e as IPSearchReportCompletedEventArgs;
            this.ReportCompleted("IP address", e, search == null ? null : " for " + search.SearchIP);
        }

        private void SpanningTreeTypeReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("spanning tree type", e);
        }

        private void LocalTimeReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("local time", e);
        }

        private void DuplexMismatchReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("duplex mismatch", e);
        }

        private void SystemFaultsReportCompleted(ReportCompletedEventArgs e) {
            this.ReportCompleted("system faults", e);
        }

        private void HostNameReportCompleted(ReportCompletedEventArgs e) {
            // Floored at zero, so a completion without a counted request never shows a negative
            // count.
            this.hostnameReportCount = Math.Max(0, this.hostnameReportCount - 1);
            this.UpdateRunningCounts();
            // Runs the timer handler now, so the new host names appear without waiting for the
            // next tick.
            this.updaterTimer_Tick(this, EventArgs.Empty);
        }

        private void ReachabilityReportCompleted(ReportCompletedEventArgs e) {
            this.reachabilityReportCount = Math.Max(0, this.reachabilityReportCount - 1);
            this.UpdateRunningCounts();
            this.updaterTimer_Tick(this, EventArgs.Empty);
        }

        #endregion

        #region CDP duplicates

        /// <summary>
        /// A row is a duplicate when its neighbour is a switch of the network already, or was
        /// listed by an earlier row.
        /// </summary>
        private bool IsDuplicate(ListViewItem item, HashSet<string> hostNamesInDB) {
            string neighbour = item.SubItems[2].Text;
            // Every added row left its neighbour in hostnameToLvi, so this lookup finds a key. The
            // row is a duplicate when another row holds that key, or when the name is already in
            // the network.
            return hostNamesInDB.Contains(neighbour) || this.hostnameToLvi[neighbour] != item;
        }

        private void RemoveDuplicate(ListViewItem item) {
            this.reportResults.Items.Remove(item);
            this.removedItems.Add(item);
        }

        /// <summary>
        /// Hides the duplicate rows of the CDP results, or shows them again.
        /// </summary>
        private void ToggleRemoveDuplicates() {
            // Stays null until the first CDP report is requested.
            if (this.removedItems == null)
                return;
            this.reportResults.BeginUpdate();
            // All hidden rows come back first, and duplicates are judged again, because the
            // network's host names may have changed since they were hidden.
            foreach (ListViewItem item in this.removedItems)
                this.reportResults.Items.Add(item);
            this.removedItems.Clear();
            if (this.chkRemoveDuplicates.Checked) {
                HashSet<string> hostNamesInDB = this.presenter.HostNamesInDB;
                // ToList takes a copy, since removing rows while enumerating Items would change
                // the collection being walked.
                foreach (ListViewItem item in this.reportResults.Items.Cast<ListViewItem>().Where(item => this.IsDuplicate(item, hostNamesInDB)).ToList())
                    this.RemoveDuplicate(item);
            }
            this.reportResults.EndUpdate();
        }

        /// <summary>
        /// The network's host names changed, so other CDP rows may now be duplicates.
        /// </summary>
        private void RefreshCdpResults() {
            // lastReport, not currentReport, so this also works after the CDP report has finished.
            if (this.lastReport == ReportType.CdpNeighbours)
                this.ToggleRemoveDuplicates();
        }

        #endregion

        #region Results pane

        /// <summary>
        /// Sorts by the clicked column; a second click reverses the order.
        /// </summary>
        private void reportResults_ColumnClick(object sender, ColumnClickEventArgs e) {
            var sorter = this.reportResults.ListViewItemSorter as ReportSorter;
            // Only a ReportSorter knows a column and an order; with any other sorter the click is
            // ignored.
            if (sorter == null)
                return;
            if (sorter.SortingColumn == e.Column)
                sorter.SortingOrder = sorter.SortingOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            else {
                sorter.SortingColumn = e.Column;
                // A newly chosen column always starts ascending.
                sorter.SortingOrder = SortOrder.Ascending;
            }
            this.reportResults.Sort();
        }

        private void reportResults_KeyDown(object sender, KeyEventArgs e) {
            if (e.Control && e.KeyCode == Keys.C)
                this.CopySelectedResults();
        }

        private void reportResults_MouseClick(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Right)
                this.DisplayResultsMenu(this.reportResults.PointToScreen(e.Location));
        }

        #endregion
    }
}

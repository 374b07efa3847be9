/*
 * Connects the main form to its presenter and to its own controls. Presenter events may be raised
 * off the UI thread, so most handlers pass through Invoke before the matching form method runs;
 * switch updates are queued instead. Control events such as menu clicks, buttons, tab changes and
 * progress-view cancels are forwarded to request methods. The closing handler shuts the presenter
 * down, offers to save to another file when the datastore fails, and saves settings only if the
 * close goes ahead. Each call to SubscribeEvents adds another full set of handlers, so it should
 * run once per form.
 */
using System;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// Represents the main application window for the Cisco Switch Health Monitor.
    /// </summary>
    internal sealed partial class MainForm
    {
        /// <summary>
        /// Subscribes to the events of the presenter for updating the main form.
        /// </summary>
        private void SubscribeEvents()
        {
            // Invoke runs the form method on the UI thread and blocks the raising thread until it
            // returns, so the presenter waits for each tree change to be applied before it
            // continues.
            presenter.BuildTree += (sender, e) => this.Invoke(() => this.BuildTree(e));
            presenter.GroupsAdded += (sender, e) => this.Invoke(() => this.AddGroup(e));
            presenter.GroupsRemoved += (sender, e) => this.Invoke(() => this.RemoveGroup(e));
            presenter.GroupsUpdated += (sender, e) => this.Invoke(() => this.UpdateGroup(e));
            presenter.GroupsMoved += (sender, e) => this.Invoke(() => this.MoveGroup(e));

            presenter.SwitchesAdded += (sender, e) => this.Invoke(() => this.AddSwitch(e));
            presenter.SwitchesRemoved += (sender, e) => this.Invoke(() => this.RemoveSwitch(e));
            // Unlike the other handlers, this one does not call Invoke. The raising thread is not
            // held until the UI thread applies the update; when and how queued updates reach the
            // form is decided by QueuePresentationEvent.
            presenter.SwitchesUpdated += (sender, e) => this.QueuePresentationEvent(e); // Must not freeze the UI!
            presenter.SwitchesMoved += (sender, e) => this.Invoke(() => this.MoveSwitch(e));

            // Import start and export start pass method groups because those handlers need no
            // event data.
            presenter.ImportStarted += (sender, e) => this.Invoke(ShowImportProgress);
            presenter.ImportCompleted += (sender, e) => this.Invoke(() => this.ImportComplete(e));
            presenter.ImportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateImportProgress(e));

            presenter.ExportStarted += (sender, e) => this.Invoke(ShowExportProgress);
            // ExportComplete takes no arguments, so the completion event's data is dropped here,
            // unlike ImportComplete.
            presenter.ExportCompleted += (sender, e) => this.Invoke(ExportComplete);
            presenter.ExportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateExportProgress(e));

            // Every report below follows the same pattern. Individual results go to
            // AddReportResult, and progress goes to the shared UpdateProgress as a percentage.
            // Only the completion handler differs per report type.
            presenter.DuplexReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.DuplexReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.DuplexReportCompleted += (sender, e) => this.Invoke(() => this.HalfDuplexReportCompleted(e));

            presenter.ErrDisableReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.ErrDisableReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.ErrDisableReportCompleted += (sender, e) => this.Invoke(() => this.ErrDisableReportCompleted(e));

            presenter.PacketErrorReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.PacketErrorReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.PacketErrorReportCompleted += (sender, e) => this.Invoke(() => this.PacketErrorReportCompleted(e));

            presenter.CpuLoadReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.CpuLoadReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.CpuLoadReportCompleted += (sender, e) => this.Invoke(() => this.CpuLoadReportCompleted(e));

            presenter.RamUsageReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.RamUsageReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.RamUsageReportCompleted += (sender, e) => this.Invoke(() => this.RamUsageReportCompleted(e));

            presenter.InventoryReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.InventoryReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.InventoryReportCompleted += (sender, e) => this.Invoke(() => this.InventoryReportCompleted(e));

            presenter.CdpNeighboursReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.CdpNeighboursReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.CdpNeighboursReportCompleted += (sender, e) => this.Invoke(() => this.CdpNeighboursReportCompleted(e));

            presenter.UpTimeReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.UpTimeReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.UpTimeReportCompleted += (sender, e) => this.Invoke(() => this.UpTimeReportCompleted(e));

            presenter.MacAddressReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.MacAddressReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.MacAddressReportCompleted += (sender, e) => this.Invoke(() => this.MacAddressReportCompleted(e));

            presenter.IPSearchReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.IPSearchReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.IPSearchReportCompleted += (sender, e) => this.Invoke(() => this.IPSearchReportCompleted(e));

            presenter.SpanningTreeTypeReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.SpanningTreeTypeReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.SpanningTreeTypeReportCompleted += (sender, e) => this.Invoke(() => this.SpanningTreeTypeReportCompleted(e));

            presenter.LocalTimeReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.LocalTimeReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.LocalTimeReportCompleted += (sender, e) => this.Invoke(() => this.LocalTimeReportCompleted(e));

            presenter.DuplexMismatchReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.DuplexMismatchReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.DuplexMismatchReportCompleted += (sender, e) => this.Invoke(() => this.DuplexMismatchReportCompleted(e));

            presenter.SystemFaultsReportResultReceived += (sender, e) => this.Invoke(() => this.AddReportResult(e));
            presenter.SystemFaultsReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.SystemFaultsReportCompleted += (sender, e) => this.Invoke(() => this.SystemFaultsReportCompleted(e));

            // Host name and reachability reports subscribe only to progress and completion; no
            // per-result handler is attached for them.
            presenter.HostNameReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.HostNameReportCompleted += (sender, e) => this.Invoke(() => this.HostNameReportCompleted(e));
            
            presenter.ReachabilityReportProgressChanged += (sender, e) => this.Invoke(() => this.UpdateProgress(e.ProgressPercent));
            presenter.ReachabilityReportCompleted += (sender, e) => this.Invoke(() => this.ReachabilityReportCompleted(e));
            
            // When the presenter signals changed host names, the CDP results are refreshed on the
            // UI thread.
            presenter.HostNamesChanged += (sender, e) => this.Invoke(this.RefreshCdpResults);

            // Menu clicks ignore sender and arguments and call parameterless request methods, so
            // the request methods decide what is selected or targeted.
            this.mnuFindErrDisablePorts.Click += (sender, e) => this.RequestErrDisableReport();
            this.mnuFindHalfDuplexPorts.Click += (sender, e) => this.RequestHalfDuplexReport();
            this.mnuFindHighErrorPorts.Click += (sender, e) => this.RequestPacketErrorReport();
            this.mnuFindCpuLoad.Click += (sender, e) => this.RequestCpuLoadReport();
            this.mnuFindRamUsage.Click += (sender, e) => this.RequestRamUsageReport();
            this.mnuFindInventory.Click += (sender, e) => this.RequestInventoryReport();
            this.mnuFindCdpNeighbours.Click += (sender, e) => this.RequestCdpNeighboursReport();
            this.mnuFindUpTime.Click += (sender, e) => this.RequestUpTimeReport();
            this.mnuFindMacAddress.Click += (sender, e) => this.RequestMacAddressReport();
            this.mnuFindIPAddress.Click += (sender, e) => this.RequestIPSearchReport();
            this.mnuFindSpanningTreeType.Click += (sender, e) => this.RequestSpanningTreeTypeReport();
            this.mnuFindLocalTime.Click += (sender, e) => this.RequestLocalTimeReport();
            this.mnuFindDuplexMismatch.Click += (sender, e) => this.RequestDuplexMismatchReport();
            this.mnuFindSystemFaults.Click += (sender, e) => this.RequestSystemFaultsReport();
            // The reachability check from the menu always passes false; the meaning of the flag is
            // defined by RequestCheckReachability.
            this.mnuCheckReachability.Click += (sender, e) => this.RequestCheckReachability(false);
            this.mnuRefreshHostnames.Click += (sender, e) => this.RequestRefreshHostnames();
            // This item and mnuRefreshHostnames share one request method, so both start the same
            // refresh.
            this.mnuRefreshHostname.Click += (sender, e) => this.RequestRefreshHostnames();
            this.mnuImportSwitches.Click += (sender, e) => this.RequestImportSwitches();
            this.mnuExportSwitches.Click += (sender, e) => this.RequestExportSwitches();
            this.mnuCopyIP.Click += (sender, e) => this.CopyIP();
            this.mnuAddSwitch.Click += (sender, e) => this.RequestAddSwitch();
            this.mnuDeleteSwitch.Click += (sender, e) => this.RequestDeleteSwitch();
            this.mnuAddSubGroup.Click += (sender, e) => this.RequestAddSubGroup();
            this.mnuRenameGroup.Click += (sender, e) => this.RequestRenameGroup();
            this.mnuDeleteGroup.Click += (sender, e) => this.RequestDeleteGroup();
            this.mnuDeleteNodes.Click += (sender, e) => this.RequestDeleteNodes();
            this.btnCancelReport.Click += (sender, e) => this.CancelCurrentReport();
            this.mnuCopyResult.Click += (sender, e) => this.CopySelectedResults();
            this.chkRemoveDuplicates.CheckedChanged += (sender, e) => this.ToggleRemoveDuplicates();
            this.lnkWebsiteLink.LinkClicked += (sender, e) => OpenWebsite();
            // Leaving the settings tab saves the settings immediately, so edits persist without
            // waiting for the form to close.
            tabContainer.Deselected += (sender, e) =>
                {
                    // The Action check limits the save to a completed deselection, and the TabPage
                    // check limits it to the settings tab.
                    if (e.Action == TabControlAction.Deselected && (e.TabPage == settingsTab))
                    {
                        this.SaveSettings();
                    }
                };
            // The import and export progress views raise their own CancelRequested events, which
            // are forwarded to the presenter-facing cancel requests.
            importProgressView.CancelRequested += (sender, e) => this.RequestCancelImport();
            exportProgressView.CancelRequested += (sender, e) => this.RequestCancelExport();
            // Refresh invalidates the form and its children and redraws them at once, so the whole
            // window is repainted on every resize.
            this.Resize += (sender, e) => this.Refresh();
            this.FormClosing += (sender, e) =>
                {
                    // The flag is both the loop condition and the switch between the default
                    // shutdown and the overload that saves to a file the user chose.
                    bool displayedMessage = false;
                    string filename = "Network.xml";
                    // Trace: the first pass calls Shutdown(). If it throws DatastoreException and
                    // the user picks Yes and then OK in the save dialog, filename and the flag are
                    // set. The loop then repeats and calls Shutdown(filename). Success leaves the
                    // flag false and ends the loop; another failure asks the user again.
                    do
                    {
                        try
                        {
                            // The flag is cleared before the retry, so a successful retry ends the
                            // loop. Only a new file choice after another failure sets it again.
                            if (displayedMessage)
                            {
                                displayedMessage = false;
                                ((Presenter)presenter).Shutdown(filename);
                            }
                            else
                            {
                                // First attempt, using the presenter's default shutdown.
                                presenter.Shutdown();
                            }
                        }
                        catch (DatastoreException)
                        {
                            // Yes opens the save dialog and Cancel aborts closing. No falls
                            // through with the flag still false, so the loop ends and the form
                            // closes after the failed shutdown.
                            var result = MessageBox.Show(Resources.SaveError, Resources.Error, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Error);
                            if ((result == DialogResult.Yes) || (result == DialogResult.Cancel))
                            {
                                if (result == DialogResult.Yes)
                                {
                                    var dialogResult = saveDatastoreDialog.ShowDialog(this);
                                    if (dialogResult == DialogResult.OK)
                                    {
                                        filename = saveDatastoreDialog.FileName;
                                        displayedMessage = true;
                                        // In a do-while, continue jumps to the condition, which is
                                        // true here, so the shutdown is retried with the chosen
                                        // file.
                                        continue; // Try again while saving to a new file location.
                                    }
                                }
                                // Reached on Cancel, or on Yes when the save dialog is dismissed
                                // without OK. Setting e.Cancel keeps the form open, and the return
                                // skips the settings save below.
                                e.Cancel = true;
                                return; // Close operation has been cancelled.
                            }
                        }
                    } while (displayedMessage);
                    // Reached only when closing proceeds, either after a successful shutdown or
                    // after a No answer. SaveSettings runs before Settings.Default.Save, so
                    // anything it stores on the default settings is written as well.
                    this.SaveSettings();
                    Settings.Default.Save();
                };
        }
    }
}

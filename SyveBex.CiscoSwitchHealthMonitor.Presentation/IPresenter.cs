using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Interface for Presenter.
    /// </summary>
    public interface IPresenter
    {
        /// <summary>
        /// Gets the type of report which is currently running (or null if no report is running).
        /// </summary>
        ReportType? CurrentReport { get; }

        /// <summary>
        /// Gets all of the unique host names currently in the database (excludes "(Unnamed)").
        /// </summary>
        HashSet<string> HostNamesInDB { get; }

        /// <summary>
        /// Occurs when the hostnames change.
        /// </summary>
        event EventHandler<EventArgs> HostNamesChanged;

        /// <summary>
        /// Occurs when the tree is to be built.
        /// </summary>
        event EventHandler<RootNodeEventArgs> BuildTree;
        /// <summary>
        /// Occurs when groups are added.
        /// </summary>
        event EventHandler<GroupEventArgs> GroupsAdded;
        /// <summary>
        /// Occurs when groups are removed.
        /// </summary>
        event EventHandler<GroupEventArgs> GroupsRemoved;
        /// <summary>
        /// Occurs when groups are updated.
        /// </summary>
        event EventHandler<GroupEventArgs> GroupsUpdated;
        /// <summary>
        /// Occurs when switches are added.
        /// </summary>
        event EventHandler<SwitchEventArgs> SwitchesAdded;
        /// <summary>
        /// Occurs when switches are removed.
        /// </summary>
        event EventHandler<SwitchEventArgs> SwitchesRemoved;
        /// <summary>
        /// Occurs when switches are updated.
        /// </summary>
        event EventHandler<SwitchEventArgs> SwitchesUpdated;
        /// <summary>
        /// Occurs when groups are moved.
        /// </summary>
        event EventHandler<GroupEventArgs> GroupsMoved;
        /// <summary>
        /// Occurs when switches are moved.
        /// </summary>
        event EventHandler<SwitchEventArgs> SwitchesMoved;
        /// <summary>
        /// Occurs when a switches import started.
        /// </summary>
        event EventHandler<PresentationEventArgs> ImportStarted;
        /// <summary>
        /// Occurs when the switches import completed.
        /// </summary>
        event EventHandler<ImportCompletedEventArgs> ImportCompleted;
        /// <summary>
        /// Occurs when the switches import progress changed.
        /// </summary>
        event EventHandler<ProgressEventArgs> ImportProgressChanged;
        /// <summary>
        /// Occurs when a switches export started.
        /// </summary>
        event EventHandler<PresentationEventArgs> ExportStarted;
        /// <summary>
        /// Occurs when the switches export completed.
        /// </summary>
        event EventHandler<PresentationEventArgs> ExportCompleted;
        /// <summary>
        /// Occurs when the switches export progress changed.
        /// </summary>
        event EventHandler<ProgressEventArgs> ExportProgressChanged;
        /// <summary>
        /// Occurs when a report result is received.
        /// </summary>
        event EventHandler<EventArgs> ReportResultReceived;
        /// <summary>
        /// Occurs when a report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> ReportProgressChanged;
        /// <summary>
        /// Occurs when a report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> ReportCompleted;
        /// <summary>
        /// Occurs when a Duplex report result is received.
        /// </summary>
        event EventHandler<DuplexReportResultReceivedEventArgs> DuplexReportResultReceived;
        /// <summary>
        /// Occurs when a Duplex report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> DuplexReportProgressChanged;
        /// <summary>
        /// Occurs when a Duplex report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> DuplexReportCompleted;
        /// <summary>
        /// Occurs when a ErrDisable report result is received.
        /// </summary>
        event EventHandler<ErrDisableReportResultReceivedEventArgs> ErrDisableReportResultReceived;
        /// <summary>
        /// Occurs when a ErrDisable report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> ErrDisableReportProgressChanged;
        /// <summary>
        /// Occurs when a ErrDisable report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> ErrDisableReportCompleted;
        /// <summary>
        /// Occurs when a PacketError report result is received.
        /// </summary>
        event EventHandler<PacketErrorReportResultReceivedEventArgs> PacketErrorReportResultReceived;
        /// <summary>
        /// Occurs when a PacketError report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> PacketErrorReportProgressChanged;
        /// <summary>
        /// Occurs when a PacketError report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> PacketErrorReportCompleted;
        /// <summary>
        /// Occurs when a HostName report result is received.
        /// </summary>
        event EventHandler<HostNameReportResultReceivedEventArgs> HostNameReportResultReceived;
        /// <summary>
        /// Occurs when a HostName report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> HostNameReportProgressChanged;
        /// <summary>
        /// Occurs when a HostName report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> HostNameReportCompleted;
        /// <summary>
        /// Occurs when reachability report result is received.
        /// </summary>
        event EventHandler<ReachabilityReportResultEventArgs> ReachabilityReportResultReceived;
        /// <summary>
        /// Occurs when a Reachability report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> ReachabilityReportProgressChanged;
        /// <summary>
        /// Occurs when a Reachability report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> ReachabilityReportCompleted;
        /// <summary>
        /// Occurs when CPU Load report result is received.
        /// </summary>
        event EventHandler<CpuLoadReportResultEventArgs> CpuLoadReportResultReceived;
        /// <summary>
        /// Occurs when a CPU Load report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> CpuLoadReportProgressChanged;
        /// <summary>
        /// Occurs when a CPU Load report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> CpuLoadReportCompleted;
        /// <summary>
        /// Occurs when RAM usage report result is received.
        /// </summary>
        event EventHandler<RamUsageReportResultEventArgs> RamUsageReportResultReceived;
        /// <summary>
        /// Occurs when a RAM usage report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> RamUsageReportProgressChanged;
        /// <summary>
        /// Occurs when a RAM usage report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> RamUsageReportCompleted;
        /// <summary>
        /// Occurs when an inventory report result is received.
        /// </summary>
        event EventHandler<InventoryReportResultEventArgs> InventoryReportResultReceived;
        /// <summary>
        /// Occurs when an inventory report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> InventoryReportProgressChanged;
        /// <summary>
        /// Occurs when an inventory report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> InventoryReportCompleted;
        /// <summary>
        /// Occurs when a CDP Neighbours report result is received.
        /// </summary>
        event EventHandler<CdpNeighboursReportResultEventArgs> CdpNeighboursReportResultReceived;
        /// <summary>
        /// Occurs when a CDP Neighbours report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> CdpNeighboursReportProgressChanged;
        /// <summary>
        /// Occurs when a CDP Neighbours report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> CdpNeighboursReportCompleted;
        /// <summary>
        /// Occurs when an uptime report result is received.
        /// </summary>
        event EventHandler<UpTimeReportResultEventArgs> UpTimeReportResultReceived;
        /// <summary>
        /// Occurs when an uptime report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> UpTimeReportProgressChanged;
        /// <summary>
        /// Occurs when an uptime report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> UpTimeReportCompleted;
        /// <summary>
        /// Occurs when a MAC address report result is received.
        /// </summary>
        event EventHandler<MacAddressReportResultEventArgs> MacAddressReportResultReceived;
        /// <summary>
        /// Occurs when a MAC address report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> MacAddressReportProgressChanged;
        /// <summary>
        /// Occurs when a MAC address report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> MacAddressReportCompleted;
        /// <summary>
        /// Occurs when an IP search report result is received.
        /// </summary>
        event EventHandler<IPSearchReportResultEventArgs> IPSearchReportResultReceived;
        /// <summary>
        /// Occurs when an IP search report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> IPSearchReportProgressChanged;
        /// <summary>
        /// Occurs when an IP search report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> IPSearchReportCompleted;
        /// <summary>
        /// Occurs when a Spanning Tree Type report result is received.
        /// </summary>
        event EventHandler<SpanningTreeTypeReportResultEventArgs> SpanningTreeTypeReportResultReceived;
        /// <summary>
        /// Occurs when a Spanning Tree Type report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> SpanningTreeTypeReportProgressChanged;
        /// <summary>
        /// Occurs when a Spanning Tree Type report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> SpanningTreeTypeReportCompleted;
        /// <summary>
        /// Occurs when a Local Time report result is received.
        /// </summary>
        event EventHandler<LocalTimeReportResultEventArgs> LocalTimeReportResultReceived;
        /// <summary>
        /// Occurs when a Local Time report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> LocalTimeReportProgressChanged;
        /// <summary>
        /// Occurs when a Local Time report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> LocalTimeReportCompleted;
        /// <summary>
        /// Occurs when a Duplex Mismatch report result is received.
        /// </summary>
        event EventHandler<DuplexMismatchReportResultEventArgs> DuplexMismatchReportResultReceived;
        /// <summary>
        /// Occurs when a Duplex Mismatch report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> DuplexMismatchReportProgressChanged;
        /// <summary>
        /// Occurs when a Duplex Mismatch report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> DuplexMismatchReportCompleted;
        /// <summary>
        /// Occurs when a System Faults report result is received.
        /// </summary>
        event EventHandler<SystemFaultsReportResultEventArgs> SystemFaultsReportResultReceived;
        /// <summary>
        /// Occurs when a System Faults report's progress changes.
        /// </summary>
        event EventHandler<ProgressEventArgs> SystemFaultsReportProgressChanged;
        /// <summary>
        /// Occurs when a System Faults report has completed.
        /// </summary>
        event EventHandler<ReportCompletedEventArgs> SystemFaultsReportCompleted;

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        void Initialise();

        /// <summary>
        /// Sets the settings to use elsewhere in the application.
        /// </summary>
        /// <param name="communityString">The community string.</param>
        /// <param name="pingTimeout">The ping timeout.</param>
        /// <param name="pingRetryAttempts">The ping retry attempts.</param>
        /// <param name="maxConcurrentPings">The maximum concurrent pings.</param>
        /// <param name="snmpTimeout">The SNMP timeout.</param>
        /// <param name="snmpRetryAttempts">The SNMP retry attempts.</param>
        /// <param name="maxConcurrentSnmpRequests">The maximum concurrent SNMP requests.</param>
        void SetSettings
            ( string communityString
            , int pingTimeout
            , int pingRetryAttempts
            , int maxConcurrentPings
            , int snmpTimeout
            , int snmpRetryAttempts
            , int maxConcurrentSnmpRequests);

        /// <summary>
        /// Shutdowns this instance.
        /// </summary>
        void Shutdown();

        /// <summary>
        /// Requests a new Run Report operation of the specified type on the specified switches.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        /// <param name="state">The state.</param>
        void RequestRunReport
            (ReportType                     report
            , IEnumerable<SwitchData>       switches
            , string                        communityString
            , object                        state = null);

        /// <summary>
        /// Requests to cancel the asynchronous run report.
        /// </summary>
        void RequestCancelReport();

        /// <summary>
        /// Requests a new reachability report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="automatic">if set to <c>true</c> then the report is run automatically.</param>
        void RequestReachabilityReport
            (IEnumerable<SwitchData>        switches
            , bool automatic);

        /// <summary>
        /// Cancels the reachability report.
        /// </summary>
        void CancelReachabilityReport();
        /// <summary>
        /// Cancels the host name report.
        /// </summary>
        void CancelHostNameReport();
        /// <summary>
        /// Cancels the err-disable report.
        /// </summary>
        void CancelErrDisableReport();
        /// <summary>
        /// Cancels the half duplex report.
        /// </summary>
        void CancelHalfDuplexReport();
        /// <summary>
        /// Cancels the packet error report.
        /// </summary>
        void CancelPacketErrorReport();
        /// <summary>
        /// Cancels the CPU load report.
        /// </summary>
        void CancelCpuLoadReport();
        /// <summary>
        /// Cancels the RAM usage report.
        /// </summary>
        void CancelRamUsageReport();
        /// <summary>
        /// Cancels the inventory report.
        /// </summary>
        void CancelInventoryReport();
        /// <summary>
        /// Cancels the CDP neighbours report.
        /// </summary>
        void CancelCdpNeighboursReport();
        /// <summary>
        /// Cancels the up time report.
        /// </summary>
        void CancelUpTimeReport();
        /// <summary>
        /// Cancels the MAC address report.
        /// </summary>
        void CancelMacAddressReport();
        /// <summary>
        /// Cancels the IP search report.
        /// </summary>
        void CancelIPSearchReport();
        /// <summary>
        /// Cancels the spanning tree type report.
        /// </summary>
        void CancelSpanningTreeTypeReport();
        /// <summary>
        /// Cancels the local time report.
        /// </summary>
        void CancelLocalTimeReport();
        /// <summary>
        /// Cancels the duplex mismatch report.
        /// </summary>
        void CancelDuplexMismatchReport();
        /// <summary>
        /// Cancels the system faults report.
        /// </summary>
        void CancelSystemFaultsReport();

        /// <summary>
        /// Requests a new Host Name report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        /// <param name="automatic">if set to <c>true</c> then the report is run automatically.</param>
        void RequestHostNameReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString
            , bool                          automatic);

        /// <summary>
        /// Requests a new Err-Disable report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestErrDisableReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new Half Duplex report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestHalfDuplexReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new Packet Error report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestPacketErrorReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new CPU Load report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestCpuLoadReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new RAM Usage report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestRamUsageReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new inventory report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestInventoryReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new CDP neighbours report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestCdpNeighboursReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new up time report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestUpTimeReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new MAC Address report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        /// <param name="macAddress">The MAC address.</param>
        void RequestMacAddressReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString
            , PhysicalAddress               macAddress);

        /// <summary>
        /// Requests a new IP search report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        /// <param name="searchIP">The search ip.</param>
        /// <param name="routerIP">The router IP.</param>
        void RequestIPSearchReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString
            , IPAddress                     searchIP
            , IPAddress                     routerIP);

        /// <summary>
        /// Requests a new spanning tree type report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestSpanningTreeTypeReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);
        
        /// <summary>
        /// Requests a new local time report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestLocalTimeReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new duplex mismatch report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestDuplexMismatchReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new system faults report on the specified switches.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="communityString">The community string.</param>
        void RequestSystemFaultsReport
            (IEnumerable<SwitchData>        switches
            , string                        communityString);

        /// <summary>
        /// Requests a new asynchronous switches import operation from the specified file.
        /// </summary>
        /// <param name="parentGroup">The parent group.</param>
        /// <param name="filePath">The file path.</param>
        void ImportSwitches
            (GroupData  parentGroup
            , string    filePath);

        /// <summary>
        /// Requests a new asynchronous switches export operation to the specified file.
        /// </summary>
        /// <param name="switches">The switches.</param>
        /// <param name="filePath">The file path.</param>
        void ExportSwitches
            (HashSet<SwitchData>    switches
            , string                filePath);

        /// <summary>
        /// Cancels the import operation.
        /// </summary>
        void CancelImport();

        /// <summary>
        /// Cancels the export operation.
        /// </summary>
        void CancelExport();
        /// <summary>
        /// Adds a new group to the tree.
        /// </summary>
        /// <param name="parentGroup">The parent group <see cref="GroupData">GroupData</see>.</param>
        /// <param name="name">The name of the new group.</param>
        /// <exception cref="System.ArgumentException">Thrown when a group with the same name already exists within the parent group.</exception>
        void AddGroupRequest
            (GroupData  parentGroup
            , string    name);

        /// <summary>
        /// Adds a new switch to the tree.
        /// </summary>
        /// <param name="parentGroup">The parent group <see cref="GroupData">GroupData</see>.</param>
        /// <param name="ip">The ip of the new switch.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when switch is null.</exception>
        /// <exception cref="System.ArgumentException">Thrown when a switch with the same ip already exists.</exception>
        void AddSwitchRequest
            (GroupData  parentGroup
            , string    ip);

        /// <summary>
        /// Moves a group from one parent group to another.
        /// </summary>
        /// <param name="groupData">The group's <see cref="GroupData">GroupData</see>.</param>
        /// <param name="newParentGroup">The new parent group's <see cref="GroupData">GroupData</see>.</param>
        void MoveGroupRequest
            (GroupData  groupData
            , GroupData newParentGroup);

        /// <summary>
        /// Moves a switch from one parent group to another.
        /// </summary>
        /// <param name="switchData">The switch's <see cref="SwitchData">SwitchData</see>.</param>
        /// <param name="newParentGroup">The new parent group's <see cref="GroupData">GroupData</see>.</param>
        void MoveSwitchRequest
            (SwitchData switchData
            , GroupData newParentGroup);

        /// <summary>
        /// Renames a group.
        /// </summary>
        /// <param name="group">The group's <see cref="GroupData">GroupData</see>.</param>
        /// <param name="name">The new name of the group.</param>
        void RenameGroupRequest
            (GroupData  group
            , string    name);

        /// <summary>
        /// Deletes a node.
        /// </summary>
        /// <param name="node">The node's <see cref="NodeData">NodeData</see>.</param>
        void DeleteNodeRequest
            (NodeData   node);
    }
}

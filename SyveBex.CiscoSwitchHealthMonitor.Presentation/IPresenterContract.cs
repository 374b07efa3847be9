/*
 * Lays out the whole presenter surface as an abstract class that implements IPresenter: a
 * current-report property, the set of host names, tree-edit events in group/switch pairs, import
 * and export events, a result/progress/completed event triplet for each report type, and the
 * request and cancel methods. The events and HostNamesInDB are abstract, so a derived class must
 * supply them. Every IPresenter method is implemented explicitly with an empty body. Such a method
 * can be reached only through an IPresenter reference, and calling it does nothing here.
 * CurrentReport is neither abstract nor virtual and always yields null.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contract for Presenter.</summary>
    internal abstract class IPresenterContract : IPresenter
    {
        #region Properties

        /// <summary>Gets the report that is currently in progress, or <see langword="null"/> if no report is in progress.</summary>
        public ReportType? CurrentReport
        {
            // default(ReportType?) is null, so through this class the getter always reports that
            // no report is in progress; because it is not virtual, a derived class cannot override
            // it.
            get { return default(ReportType?); }
        }

        /// <summary>
        /// Abstract, so the deriving class decides how the set is filled and kept; being a HashSet,
        /// it holds each name at most once and answers membership tests by hash lookup.
        /// </summary>
        public abstract HashSet<string> HostNamesInDB
        {
            get;
        }

        #endregion

        #region Events

        /// <summary>
        /// Carries plain EventArgs with no payload, so a handler learns only that something changed
        /// and must read HostNamesInDB to get the names.
        /// </summary>
        public abstract event EventHandler<EventArgs> HostNamesChanged;

        //tree
        public abstract event EventHandler<RootNodeEventArgs> BuildTree;
        /// <summary>
        /// The add, remove, update and move events come in group/switch pairs, with GroupEventArgs
        /// as the payload for groups and SwitchEventArgs for switches.
        /// </summary>
        public abstract event EventHandler<GroupEventArgs> GroupsAdded;
        public abstract event EventHandler<GroupEventArgs> GroupsRemoved;
        public abstract event EventHandler<SwitchEventArgs> SwitchesAdded;
        public abstract event EventHandler<SwitchEventArgs> SwitchesRemoved;
        public abstract event EventHandler<GroupEventArgs> GroupsUpdated;
        public abstract event EventHandler<SwitchEventArgs> SwitchesUpdated;
        public abstract event EventHandler<GroupEventArgs> GroupsMoved;
        public abstract event EventHandler<SwitchEventArgs> SwitchesMoved;

        //import/export
        public abstract event EventHandler<PresentationEventArgs> ImportStarted;
        /// <summary>
        /// Of the import and export completion events, only ImportCompleted has its own argument
        /// type, which carries the cancellation flag, any error, and the imported and skipped
        /// counts.
        /// </summary>
        public abstract event EventHandler<ImportCompletedEventArgs> ImportCompleted;
        /// <summary>
        /// Import and export progress both use ProgressEventArgs, the same type the report progress
        /// events use.
        /// </summary>
        public abstract event EventHandler<ProgressEventArgs> ImportProgressChanged;
        public abstract event EventHandler<PresentationEventArgs> ExportStarted;
        /// <summary>
        /// ExportCompleted uses the base PresentationEventArgs, so its handlers receive no
        /// cancellation flag, error or counts.
        /// </summary>
        public abstract event EventHandler<PresentationEventArgs> ExportCompleted;
        public abstract event EventHandler<ProgressEventArgs> ExportProgressChanged;

        //report
        public abstract event EventHandler<EventArgs> ReportResultReceived;
        /// <summary>
        /// These pair with the general ReportResultReceived, whose payload is typed only as
        /// EventArgs, so a handler has to test the argument's runtime type to read any result.
        /// </summary>
        public abstract event EventHandler<ProgressEventArgs> ReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> ReportCompleted;

        /// <summary>
        /// From here on, each report type has its own triplet; progress always uses
        /// ProgressEventArgs and completion ReportCompletedEventArgs, so a subclass such as
        /// PortsFromMacReportCompletedEventArgs can travel through any completion event.
        /// </summary>
        public abstract event EventHandler<ErrDisableReportResultReceivedEventArgs> ErrDisableReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> ErrDisableReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> ErrDisableReportCompleted;

        public abstract event EventHandler<PacketErrorReportResultReceivedEventArgs> PacketErrorReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> PacketErrorReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> PacketErrorReportCompleted;

        /// <summary>
        /// This is the Presentation-namespace DuplexReportResultReceivedEventArgs, which derives
        /// from ReportResultReceivedEventArgs, not the same-named type in Reports.
        /// </summary>
        public abstract event EventHandler<DuplexReportResultReceivedEventArgs> DuplexReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> DuplexReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> DuplexReportCompleted;
  
        /// <summary>
        /// The HostName, CpuLoad, RamUsage, Inventory, CdpNeighbours and LocalTime result types
        /// derive directly from EventArgs. The Duplex, PacketError, IPSearch and SystemFaults
        /// result types derive from ReportResultReceivedEventArgs. Code that reads Switch through
        /// that base class therefore works only for the second group.
        /// </summary>
        public abstract event EventHandler<HostNameReportResultReceivedEventArgs> HostNameReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> HostNameReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> HostNameReportCompleted;

        public abstract event EventHandler<ReachabilityReportResultEventArgs> ReachabilityReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> ReachabilityReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> ReachabilityReportCompleted;

        public abstract event EventHandler<CpuLoadReportResultEventArgs> CpuLoadReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> CpuLoadReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> CpuLoadReportCompleted;
    
        public abstract event EventHandler<RamUsageReportResultEventArgs> RamUsageReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> RamUsageReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> RamUsageReportCompleted;

        public abstract event EventHandler<InventoryReportResultEventArgs> InventoryReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> InventoryReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> InventoryReportCompleted;

        /// <summary>
        /// A CdpNeighbours result describes one link: Switch1 is the monitored Switch object, while
        /// Switch2 is only the neighbour's IPAddress.
        /// </summary>
        public abstract event EventHandler<CdpNeighboursReportResultEventArgs> CdpNeighboursReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> CdpNeighboursReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> CdpNeighboursReportCompleted;

        public abstract event EventHandler<UpTimeReportResultEventArgs> UpTimeReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> UpTimeReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> UpTimeReportCompleted;

        public abstract event EventHandler<MacAddressReportResultEventArgs> MacAddressReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> MacAddressReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> MacAddressReportCompleted;

        public abstract event EventHandler<IPSearchReportResultEventArgs> IPSearchReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> IPSearchReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> IPSearchReportCompleted;

        public abstract event EventHandler<SpanningTreeTypeReportResultEventArgs> SpanningTreeTypeReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> SpanningTreeTypeReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> SpanningTreeTypeReportCompleted;

        public abstract event EventHandler<LocalTimeReportResultEventArgs> LocalTimeReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> LocalTimeReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> LocalTimeReportCompleted;

        public abstract event EventHandler<DuplexMismatchReportResultEventArgs> DuplexMismatchReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> DuplexMismatchReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> DuplexMismatchReportCompleted;

        public abstract event EventHandler<SystemFaultsReportResultEventArgs> SystemFaultsReportResultReceived;
        public abstract event EventHandler<ProgressEventArgs> SystemFaultsReportProgressChanged;
        public abstract event EventHandler<ReportCompletedEventArgs> SystemFaultsReportCompleted;
        #endregion

        #region Methods

        /// <summary>Initialise Data Model and build tree.</summary>
        void IPresenter.Initialise()
        {
        }

        /// <summary>Updates the settings.</summary>
        void IPresenter.SetSettings(string communityString, int pingTimeout, int pingRetryAttempts, int maxConcurrentPings, int snmpTimeout, int snmpRetryAttempts, int maxConcurrentSnmpRequests)
        {
        }

        /// <summary>
        /// Like every explicit method below, Shutdown has an empty body, so calling it through
        /// IPresenter has no effect in this class.
        /// </summary>
        void IPresenter.Shutdown()
        {
        }

        /// <summary>Requests cancellation of the report that is currently in progress.</summary>
        void IPresenter.RequestCancelReport()
        {
        }

        /// <summary>Requests to run a report on the specified switches.</summary>
        /// <param name="report">The report to run.</param>
        /// <param name="switches">The switches to run the report on.</param>
        /// <param name="communityString">The SNMP community string used to communicate with the switches.</param>
        /// <param name="state">An optional argument that should be unique for each report earlier in the chain.</param>
        void IPresenter.RequestRunReport(ReportType report, IEnumerable<SwitchData> switches, string communityString, object state)
        {
        }

        /// <summary>
        /// The per-report cancel methods sit alongside the general RequestCancelReport; in this
        /// class none of them does anything.
        /// </summary>
        void IPresenter.CancelReachabilityReport()
        {
        }

        void IPresenter.CancelHostNameReport()
        {
        }

        void IPresenter.CancelErrDisableReport()
        {
        }

        /// <summary>
        /// Named for half duplex, as is RequestHalfDuplexReport, while the matching events are
        /// named Duplex*.
        /// </summary>
        void IPresenter.CancelHalfDuplexReport()
        {
        }

        void IPresenter.CancelPacketErrorReport()
        {
        }

        void IPresenter.CancelCpuLoadReport()
        {
        }

        void IPresenter.CancelRamUsageReport()
        {
        }

        void IPresenter.CancelInventoryReport()
        {
        }

        void IPresenter.CancelCdpNeighboursReport()
        {
        }

        void IPresenter.CancelUpTimeReport()
        {
        }

        void IPresenter.CancelMacAddressReport()
        {
        }

        void IPresenter.CancelIPSearchReport()
        {
        }

        void IPresenter.CancelSpanningTreeTypeReport()
        {
        }

        void IPresenter.CancelLocalTimeReport()
        {
        }

        void IPresenter.CancelDuplexMismatchReport()
        {
        }

        void IPresenter.CancelSystemFaultsReport()
        {
        }
       
        /// <summary>
        /// This is the only report request without a community string; this one and
        /// RequestHostNameReport also take an automatic flag.
        /// </summary>
        void IPresenter.RequestReachabilityReport(IEnumerable<SwitchData> switches, bool automatic)
        {
        }

        void IPresenter.RequestHostNameReport(IEnumerable<SwitchData> switches, string communityString, bool automatic)
        {
        }

        void IPresenter.RequestErrDisableReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestHalfDuplexReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestPacketErrorReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestCpuLoadReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestRamUsageReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestInventoryReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestCdpNeighboursReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestUpTimeReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        /// <summary>
        /// Besides the switches and the community string, this request takes the PhysicalAddress to
        /// search for.
        /// </summary>
        void IPresenter.RequestMacAddressReport(IEnumerable<SwitchData> switches, string communityString, PhysicalAddress macAddress)
        {
        }

        /// <summary>
        /// Takes the IP to search for and a router IP as two separate IPAddress values.
        /// </summary>
        void IPresenter.RequestIPSearchReport(IEnumerable<SwitchData> switches, string communityString, IPAddress searchIP, IPAddress routerIP)
        {
        }

        void IPresenter.RequestSpanningTreeTypeReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestLocalTimeReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestDuplexMismatchReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        void IPresenter.RequestSystemFaultsReport(IEnumerable<SwitchData> switches, string communityString)
        {
        }

        /// <summary>
        /// Imports into parentGroup from a file path; ImportCompletedEventArgs can report the
        /// import as cancelled, failed, or finished with counts.
        /// </summary>
        void IPresenter.ImportSwitches(GroupData parentGroup, string filePath)
        {
        }

        void IPresenter.CancelImport()
        {
        }

        /// <summary>
        /// The switches arrive as a HashSet, so each SwitchData can appear at most once in one
        /// export request.
        /// </summary>
        void IPresenter.ExportSwitches(HashSet<SwitchData> switches, string filePath)
        {
        }

        void IPresenter.CancelExport()
        {
        }

        void IPresenter.AddGroupRequest(GroupData parentGroup, string name)
        {
        }

        /// <summary>
        /// The new switch's address arrives as a string, not an IPAddress, so any parsing or
        /// validation is left to the implementing class.
        /// </summary>
        void IPresenter.AddSwitchRequest(GroupData parentGroup, string ip)
        {
        }

        /// <summary>
        /// The move requests take the node and its new parent group; the GroupsMoved and
        /// SwitchesMoved events have the matching payload types.
        /// </summary>
        void IPresenter.MoveGroupRequest(GroupData groupData, GroupData newParentGroup)
        {
        }

        void IPresenter.MoveSwitchRequest(SwitchData switchData, GroupData newParentGroup)
        {
        }

        void IPresenter.RenameGroupRequest(GroupData group, string name)
        {
        }

        /// <summary>
        /// Takes the common NodeData base, so one call covers both groups and switches.
        /// </summary>
        void IPresenter.DeleteNodeRequest(NodeData node)
        {
        }

        #endregion
    }
}

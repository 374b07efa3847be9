/*
 * Defines the shared base for a presenter that connects a view to the switch-monitoring work.
 * Derived classes implement the abstract operations: applying ping and SNMP settings, running and
 * cancelling the per-kind reports, importing and exporting switches, and editing a group/switch
 * tree. They report outcomes by calling the protected On* methods, which raise the matching public
 * events. Each report kind has a request method, a cancel method, and result, progress and
 * completion events, but the base class enforces no order among them. The only state kept here is
 * the host-name set and the current report kind, and only derived classes can write either.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Presentation {
    using Presentation.Data;
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Net.NetworkInformation;

    /// <summary>
    /// The events below are field-like, so only code in this class can invoke them. Derived classes
    /// must raise them through the protected On* methods. An override of one of those methods that
    /// does not call base stops that event from reaching its subscribers.
    /// </summary>
    public abstract class AbstractPresenter : IPresenter {

        /// <summary>
        /// Created empty by the constructor and never reassigned because it is readonly, so derived
        /// classes can add and remove names but cannot swap the set. It uses the default string
        /// comparer, so names that differ only in case are kept as separate entries.
        /// </summary>
        protected readonly HashSet<String> hostnamesInDB;

        /// <summary>
        /// Runs before any derived constructor body, so hostnamesInDB already exists when a
        /// subclass constructor starts using it.
        /// </summary>
        public AbstractPresenter() {
            this.hostnamesInDB = new HashSet<String>();
        }

        /// <summary>
        /// Abstract, so each subclass decides what set to expose. Nothing at this level ties the
        /// property to the hostnamesInDB field.
        /// </summary>
        public abstract HashSet<String> HostNamesInDB {
            get;
        }

        /// <summary>
        /// Starts as null because a nullable auto-property has no value until assigned. Outside
        /// code can read it, but only derived classes can change it.
        /// </summary>
        public ReportType? CurrentReport {
            get;
            protected set;
        }

        /// <summary>
        /// Initialise, SetSettings and Shutdown declare no order or state checks here. Any required
        /// call sequence is up to the implementation.
        /// </summary>
        public abstract void Initialise();
        /// <summary>
        /// Takes plain Int32 values with no range checks at this level. Limits such as a zero or
        /// negative timeout, retry count or concurrency count are left to the override.
        /// </summary>
        public abstract void SetSettings(String communityString, Int32 pingTimeout, Int32 pingRetryAttempts, Int32 maxConcurrentPings, Int32 snmpTimeout, Int32 snmpRetryAttempts, Int32 maxConcurrentSnmpRequests);
        public abstract void Shutdown();
        /// <summary>
        /// The default of null for state is bound at compile time from the static type. A call made
        /// through an AbstractPresenter reference gets null even if an override declares a
        /// different default.
        /// </summary>
        public abstract void RequestRunReport(ReportType report, IEnumerable<SwitchData> switches, String communityString, Object state = null);
        /// <summary>
        /// Unlike the per-kind cancel methods below, this one takes no report kind, so what it
        /// stops is defined entirely by the override.
        /// </summary>
        public abstract void RequestCancelReport();
        /// <summary>
        /// Sixteen per-kind cancel methods follow, one for each of the sixteen Request*Report
        /// methods from RequestReachabilityReport to RequestSystemFaultsReport.
        /// </summary>
        public abstract void CancelReachabilityReport();
        public abstract void CancelHostNameReport();
        public abstract void CancelErrDisableReport();
        public abstract void CancelHalfDuplexReport();
        public abstract void CancelPacketErrorReport();
        public abstract void CancelCpuLoadReport();
        public abstract void CancelRamUsageReport();
        public abstract void CancelInventoryReport();
        public abstract void CancelCdpNeighboursReport();
        public abstract void CancelUpTimeReport();
        public abstract void CancelMacAddressReport();
        public abstract void CancelIPSearchReport();
        public abstract void CancelSpanningTreeTypeReport();
        public abstract void CancelLocalTimeReport();
        public abstract void CancelDuplexMismatchReport();
        public abstract void CancelSystemFaultsReport();
        /// <summary>
        /// The only per-kind request without a community string. notifyCompletion is only passed
        /// through, and the base class never raises ReachabilityReportCompleted on its own.
        /// </summary>
        public abstract void RequestReachabilityReport(IEnumerable<SwitchData> switches, Boolean notifyCompletion);
        /// <summary>
        /// The automatic flag is only declared here, and how it changes the run is set by the
        /// override.
        /// </summary>
        public abstract void RequestHostNameReport(IEnumerable<SwitchData> switches, String communityString, Boolean automatic);
        public abstract void RequestErrDisableReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestHalfDuplexReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestPacketErrorReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestCpuLoadReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestRamUsageReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestInventoryReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestCdpNeighboursReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestUpTimeReport(IEnumerable<SwitchData> switches, String communityString);
        /// <summary>
        /// The MAC to look for arrives as an already parsed PhysicalAddress, so callers must
        /// convert any text before calling. No parsing happens at this level.
        /// </summary>
        public abstract void RequestMacAddressReport(IEnumerable<SwitchData> switches, String communityString, PhysicalAddress macAddress);
        /// <summary>
        /// Takes two addresses, the one to search for and a router address, both as IPAddress
        /// values. Any text must be converted before the call.
        /// </summary>
        public abstract void RequestIPSearchReport(IEnumerable<SwitchData> switches, String communityString, IPAddress searchIP, IPAddress routerIP);
        public abstract void RequestSpanningTreeTypeReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestLocalTimeReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestDuplexMismatchReport(IEnumerable<SwitchData> switches, String communityString);
        public abstract void RequestSystemFaultsReport(IEnumerable<SwitchData> switches, String communityString);

        /// <summary>
        /// Import and export progress reach the view through the
        /// ImportStarted/ImportProgressChanged/ImportCompleted and
        /// ExportStarted/ExportProgressChanged/ExportCompleted events. Those events fire only when
        /// a derived class calls the matching On* methods.
        /// </summary>
        public abstract void ImportSwitches(GroupData parentGroup, String filePath);
        public abstract void CancelImport();
        /// <summary>
        /// Takes a HashSet, so the switches to export are already distinct under SwitchData's
        /// equality. A switch added twice by the caller is exported at most once from this set.
        /// </summary>
        public abstract void ExportSwitches(HashSet<SwitchData> switches, String filePath);
        public abstract void CancelExport();

        /// <summary>
        /// The name and ip arrive as raw strings with no validation here. The tree events
        /// (GroupsAdded, SwitchesMoved and the rest) fire only when a derived class calls the
        /// matching On* raiser, and nothing in this class links a request to its event.
        /// </summary>
        public abstract void AddGroupRequest(GroupData parentGroup, String name);
        public abstract void AddSwitchRequest(GroupData parentGroup, String ip);
        public abstract void MoveGroupRequest(GroupData groupData, GroupData newParentGroup);
        public abstract void MoveSwitchRequest(SwitchData switchData, GroupData newParentGroup);
        public abstract void RenameGroupRequest(GroupData group, String name);
        /// <summary>
        /// Takes the general NodeData type rather than separate group and switch parameters, so one
        /// method covers deletion of any node the tree passes in.
        /// </summary>
        public abstract void DeleteNodeRequest(NodeData node);

        /// <summary>
        /// For these field-like events, the compiler-generated add and remove accessors swap the
        /// delegate atomically. Subscribers may attach or detach while a derived class is raising
        /// events from another thread.
        /// </summary>
        public event EventHandler<EventArgs> HostNamesChanged;
        /// <summary>
        /// Carries a root GroupData, so a subscriber can rebuild the whole tree from a single event
        /// instead of replaying the individual add events.
        /// </summary>
        public event EventHandler<RootNodeEventArgs> BuildTree;
        public event EventHandler<GroupEventArgs> GroupsAdded;
        public event EventHandler<GroupEventArgs> GroupsRemoved;
        public event EventHandler<GroupEventArgs> GroupsUpdated;
        public event EventHandler<SwitchEventArgs> SwitchesAdded;
        public event EventHandler<SwitchEventArgs> SwitchesRemoved;
        public event EventHandler<SwitchEventArgs> SwitchesUpdated;
        public event EventHandler<GroupEventArgs> GroupsMoved;
        public event EventHandler<SwitchEventArgs> SwitchesMoved;
        /// <summary>
        /// ImportCompleted has its own args type, but ExportCompleted reuses PresentationEventArgs.
        /// Only the import side hands a completion payload to subscribers.
        /// </summary>
        public event EventHandler<PresentationEventArgs> ImportStarted;
        public event EventHandler<ImportCompletedEventArgs> ImportCompleted;
        public event EventHandler<ProgressEventArgs> ImportProgressChanged;
        public event EventHandler<PresentationEventArgs> ExportStarted;
        public event EventHandler<PresentationEventArgs> ExportCompleted;
        public event EventHandler<ProgressEventArgs> ExportProgressChanged;
        /// <summary>
        /// This generic result event is typed with plain EventArgs, so subscribers must test and
        /// cast the runtime type to read a result. The per-kind events further down carry specific
        /// args types instead.
        /// </summary>
        public event EventHandler<EventArgs> ReportResultReceived;
        public event EventHandler<ProgressEventArgs> ReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> ReportCompleted;
        /// <summary>
        /// From here on, each report kind has its own typed result event, a ProgressEventArgs
        /// progress event and a ReportCompletedEventArgs completion event. Because the completion
        /// type is shared, one handler can be attached to the completion of several report kinds.
        /// </summary>
        public event EventHandler<DuplexReportResultReceivedEventArgs> DuplexReportResultReceived;
        public event EventHandler<ProgressEventArgs> DuplexReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> DuplexReportCompleted;
        public event EventHandler<ErrDisableReportResultReceivedEventArgs> ErrDisableReportResultReceived;
        public event EventHandler<ProgressEventArgs> ErrDisableReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> ErrDisableReportCompleted;
        public event EventHandler<PacketErrorReportResultReceivedEventArgs> PacketErrorReportResultReceived;
        public event EventHandler<ProgressEventArgs> PacketErrorReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> PacketErrorReportCompleted;
        public event EventHandler<HostNameReportResultReceivedEventArgs> HostNameReportResultReceived;
        public event EventHandler<ProgressEventArgs> HostNameReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> HostNameReportCompleted;
        public event EventHandler<ReachabilityReportResultEventArgs> ReachabilityReportResultReceived;
        public event EventHandler<ProgressEventArgs> ReachabilityReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> ReachabilityReportCompleted;
        public event EventHandler<CpuLoadReportResultEventArgs> CpuLoadReportResultReceived;
        public event EventHandler<ProgressEventArgs> CpuLoadReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> CpuLoadReportCompleted;
        public event EventHandler<RamUsageReportResultEventArgs> RamUsageReportResultReceived;
        public event EventHandler<ProgressEventArgs> RamUsageReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> RamUsageReportCompleted;
        public event EventHandler<InventoryReportResultEventArgs> InventoryReportResultReceived;
        public event EventHandler<ProgressEventArgs> InventoryReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> InventoryReportCompleted;
        public event EventHandler<CdpNeighboursReportResultEventArgs> CdpNeighboursReportResultReceived;
        public event EventHandler<ProgressEventArgs> CdpNeighboursReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> CdpNeighboursReportCompleted;
        public event EventHandler<UpTimeReportResultEventArgs> UpTimeReportResultReceived;
        public event EventHandler<ProgressEventArgs> UpTimeReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> UpTimeReportCompleted;
        public event EventHandler<MacAddressReportResultEventArgs> MacAddressReportResultReceived;
        public event EventHandler<ProgressEventArgs> MacAddressReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> MacAddressReportCompleted;
        public event EventHandler<IPSearchReportResultEventArgs> IPSearchReportResultReceived;
        public event EventHandler<ProgressEventArgs> IPSearchReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> IPSearchReportCompleted;
        public event EventHandler<SpanningTreeTypeReportResultEventArgs> SpanningTreeTypeReportResultReceived;
        public event EventHandler<ProgressEventArgs> SpanningTreeTypeReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> SpanningTreeTypeReportCompleted;
        public event EventHandler<LocalTimeReportResultEventArgs> LocalTimeReportResultReceived;
        public event EventHandler<ProgressEventArgs> LocalTimeReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> LocalTimeReportCompleted;
        public event EventHandler<DuplexMismatchReportResultEventArgs> DuplexMismatchReportResultReceived;
        public event EventHandler<ProgressEventArgs> DuplexMismatchReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> DuplexMismatchReportCompleted;
        public event EventHandler<SystemFaultsReportResultEventArgs> SystemFaultsReportResultReceived;
        public event EventHandler<ProgressEventArgs> SystemFaultsReportProgressChanged;
        public event EventHandler<ReportCompletedEventArgs> SystemFaultsReportCompleted;

        /// <summary>
        /// Every raiser follows this pattern. Copying the delegate into tmp before the null check
        /// means a handler removed on another thread between the check and the call cannot cause a
        /// NullReferenceException, because the local copy keeps the invocation list as it was.
        /// </summary>
        protected virtual void OnHostNamesChanged() {
            EventHandler<EventArgs> tmp = this.HostNamesChanged;
            if(tmp != null) {
                tmp(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A new RootNodeEventArgs is built on each raise, and only when someone is subscribed.
        /// rootNode itself is not checked for null here.
        /// </summary>
        protected virtual void OnBuildTree(GroupData rootNode) {
            EventHandler<RootNodeEventArgs> tmp = this.BuildTree;
            if(tmp != null) {
                tmp(this, new RootNodeEventArgs(rootNode));
            }
        }

        /// <summary>
        /// Neither null nor an empty sequence is rejected. An empty sequence still raises
        /// GroupsAdded, so handlers should cope with having nothing to add.
        /// </summary>
        protected virtual void OnGroupsAdded(IEnumerable<GroupData> groupsAdded) {
            EventHandler<GroupEventArgs> tmp = this.GroupsAdded;
            if(tmp != null) {
                tmp(this, new GroupEventArgs(groupsAdded));
            }
        }

        protected virtual void OnGroupsRemoved(IEnumerable<GroupData> groupsRemoved) {
            EventHandler<GroupEventArgs> tmp = this.GroupsRemoved;
            if(tmp != null) {
                tmp(this, new GroupEventArgs(groupsRemoved));
            }
        }

        protected virtual void OnGroupsUpdated(IEnumerable<GroupData> groupsUpdated) {
            EventHandler<GroupEventArgs> tmp = this.GroupsUpdated;
            if(tmp != null) {
                tmp(this, new GroupEventArgs(groupsUpdated));
            }
        }

        protected virtual void OnGroupsMoved(IEnumerable<GroupData> groupsMoved) {
            EventHandler<GroupEventArgs> tmp = this.GroupsMoved;
            if(tmp != null) {
                tmp(this, new GroupEventArgs(groupsMoved));
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that calls this method, in subscription order.
        /// If one throws, the exception reaches the derived-class caller and the remaining handlers
        /// in the list are skipped.
        /// </summary>
        protected virtual void OnSwitchesAdded(IEnumerable<SwitchData> switchesAdded) {
            EventHandler<SwitchEventArgs> tmp = this.SwitchesAdded;
            if(tmp != null) {
                tmp(this, new SwitchEventArgs(switchesAdded));
            }
        }

        protected virtual void OnSwitchesRemoved(IEnumerable<SwitchData> switchesRemoved) {
            EventHandler<SwitchEventArgs> tmp = this.SwitchesRemoved;
            if(tmp != null) {
                tmp(this, new SwitchEventArgs(switchesRemoved));
            }
        }

        protected virtual void OnSwitchesUpdated(IEnumerable<SwitchData> switchesUpdated) {
            EventHandler<SwitchEventArgs> tmp = this.SwitchesUpdated;
            if(tmp != null) {
                tmp(this, new SwitchEventArgs(switchesUpdated));
            }
        }

        protected virtual void OnSwitchesMoved(IEnumerable<SwitchData> switchesMoved) {
            EventHandler<SwitchEventArgs> tmp = this.SwitchesMoved;
            if(tmp != null) {
                tmp(this, new SwitchEventArgs(switchesMoved));
            }
        }

        /// <summary>
        /// Passes PresentationEventArgs.Empty rather than building new args, so a start
        /// notification carries only the sender.
        /// </summary>
        protected virtual void OnImportStarted() {
            EventHandler<PresentationEventArgs> tmp = this.ImportStarted;
            if(tmp != null) {
                tmp(this, PresentationEventArgs.Empty);
            }
        }

        /// <summary>
        /// The caller builds the args, and the same instance is handed to every subscriber in turn.
        /// </summary>
        protected virtual void OnImportCompleted(ImportCompletedEventArgs e) {
            EventHandler<ImportCompletedEventArgs> tmp = this.ImportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// progressPercent is wrapped without any range check. A caller passing 150 or -1 delivers
        /// exactly that value to the handlers, so clamping, for example to 0–100, must happen
        /// before the call.
        /// </summary>
        protected virtual void OnImportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.ImportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnExportStarted() {
            EventHandler<PresentationEventArgs> tmp = this.ExportStarted;
            if(tmp != null) {
                tmp(this, PresentationEventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the shared Empty args, unlike OnImportCompleted, which forwards a caller-built
        /// ImportCompletedEventArgs.
        /// </summary>
        protected virtual void OnExportCompleted() {
            EventHandler<PresentationEventArgs> tmp = this.ExportCompleted;
            if(tmp != null) {
                tmp(this, PresentationEventArgs.Empty);
            }
        }

        protected virtual void OnExportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.ExportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        /// <summary>
        /// Accepts any EventArgs subtype. Whatever concrete args the derived class builds are
        /// forwarded unchanged to ReportResultReceived handlers.
        /// </summary>
        protected virtual void OnReportResultReceived(EventArgs e) {
            EventHandler<EventArgs> tmp = this.ReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// This generic progress event is separate from the per-kind ones below. Nothing here
        /// raises both together, so a derived class that wants both must call both raisers.
        /// </summary>
        protected virtual void OnReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.ReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        /// <summary>
        /// No args are built here. The derived class must construct the ReportCompletedEventArgs,
        /// and a null e would be forwarded to handlers as it is.
        /// </summary>
        protected virtual void OnReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.ReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// The Duplex result, progress and completion trio is separate from the DuplexMismatch trio
        /// further down. Each trio has its own events and raisers, and subscribing to one does not
        /// deliver the other.
        /// </summary>
        protected virtual void OnDuplexReportResultReceived(DuplexReportResultReceivedEventArgs e) {
            EventHandler<DuplexReportResultReceivedEventArgs> tmp = this.DuplexReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnDuplexReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.DuplexReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnDuplexReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.DuplexReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// As with the other forwarding raisers, e is not checked for null before the handlers run.
        /// </summary>
        protected virtual void OnErrDisableReportResultReceived(ErrDisableReportResultReceivedEventArgs e) {
            EventHandler<ErrDisableReportResultReceivedEventArgs> tmp = this.ErrDisableReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// The ProgressEventArgs is created only after the null check, so a progress tick with no
        /// subscribers allocates nothing.
        /// </summary>
        protected virtual void OnErrDisableReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.ErrDisableReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnErrDisableReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.ErrDisableReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnPacketErrorReportResultReceived(PacketErrorReportResultReceivedEventArgs e) {
            EventHandler<PacketErrorReportResultReceivedEventArgs> tmp = this.PacketErrorReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnPacketErrorReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.PacketErrorReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnPacketErrorReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.PacketErrorReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Host-name results have their own event. HostNamesChanged is raised separately through
        /// OnHostNamesChanged and sends no payload.
        /// </summary>
        protected virtual void OnHostNameReportResultReceived(HostNameReportResultReceivedEventArgs e) {
            EventHandler<HostNameReportResultReceivedEventArgs> tmp = this.HostNameReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnHostNameReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.HostNameReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnHostNameReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.HostNameReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// No thread marshalling happens here. A handler that updates UI controls runs on whatever
        /// thread the derived class used to call this method.
        /// </summary>
        protected virtual void OnReachabilityReportResultReceived(ReachabilityReportResultEventArgs e) {
            EventHandler<ReachabilityReportResultEventArgs> tmp = this.ReachabilityReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnReachabilityReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.ReachabilityReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnReachabilityReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.ReachabilityReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Being virtual, each raiser can be overridden to log, filter or reshape results. Calling
        /// base keeps the event reaching subscribers.
        /// </summary>
        protected virtual void OnCpuLoadReportResultReceived(CpuLoadReportResultEventArgs e) {
            EventHandler<CpuLoadReportResultEventArgs> tmp = this.CpuLoadReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnCpuLoadReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.CpuLoadReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnCpuLoadReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.CpuLoadReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnRamUsageReportResultReceived(RamUsageReportResultEventArgs e) {
            EventHandler<RamUsageReportResultEventArgs> tmp = this.RamUsageReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnRamUsageReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.RamUsageReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnRamUsageReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.RamUsageReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// The same instance of e is shared by every subscriber, so a handler that changes its
        /// contents changes what later handlers see.
        /// </summary>
        protected virtual void OnInventoryReportResultReceived(InventoryReportResultEventArgs e) {
            EventHandler<InventoryReportResultEventArgs> tmp = this.InventoryReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnInventoryReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.InventoryReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnInventoryReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.InventoryReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnCdpNeighboursReportResultReceived(CdpNeighboursReportResultEventArgs e) {
            EventHandler<CdpNeighboursReportResultEventArgs> tmp = this.CdpNeighboursReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnCdpNeighboursReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.CdpNeighboursReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnCdpNeighboursReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.CdpNeighboursReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Like every per-kind progress raiser, OnUpTimeReportProgressChanged below builds a fresh
        /// ProgressEventArgs from the raw integer it is given.
        /// </summary>
        protected virtual void OnUpTimeReportResultReceived(UpTimeReportResultEventArgs e) {
            EventHandler<UpTimeReportResultEventArgs> tmp = this.UpTimeReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnUpTimeReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.UpTimeReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnUpTimeReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.UpTimeReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnMacAddressReportResultReceived(MacAddressReportResultEventArgs e) {
            EventHandler<MacAddressReportResultEventArgs> tmp = this.MacAddressReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnMacAddressReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.MacAddressReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnMacAddressReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.MacAddressReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// IP-search results come back through this typed event. The search and router addresses
        /// given to RequestIPSearchReport are not echoed back by anything in this class.
        /// </summary>
        protected virtual void OnIPSearchReportResultReceived(IPSearchReportResultEventArgs e) {
            EventHandler<IPSearchReportResultEventArgs> tmp = this.IPSearchReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnIPSearchReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.IPSearchReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnIPSearchReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.IPSearchReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnSpanningTreeTypeReportResultReceived(SpanningTreeTypeReportResultEventArgs e) {
            EventHandler<SpanningTreeTypeReportResultEventArgs> tmp = this.SpanningTreeTypeReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnSpanningTreeTypeReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.SpanningTreeTypeReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnSpanningTreeTypeReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.SpanningTreeTypeReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Handlers for this event receive this presenter as sender, which lets one handler tell
        /// apart several presenter instances it subscribed to.
        /// </summary>
        protected virtual void OnLocalTimeReportResultReceived(LocalTimeReportResultEventArgs e) {
            EventHandler<LocalTimeReportResultEventArgs> tmp = this.LocalTimeReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnLocalTimeReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.LocalTimeReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnLocalTimeReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.LocalTimeReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Raised only when a derived class calls it. No base-class logic raises it in response to
        /// RequestDuplexMismatchReport.
        /// </summary>
        protected virtual void OnDuplexMismatchReportResultReceived(DuplexMismatchReportResultEventArgs e) {
            EventHandler<DuplexMismatchReportResultEventArgs> tmp = this.DuplexMismatchReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnDuplexMismatchReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.DuplexMismatchReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        protected virtual void OnDuplexMismatchReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.DuplexMismatchReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        /// <summary>
        /// Last of the sixteen per-kind result raisers. A new report kind in this class follows the
        /// same shape: a request, a cancel, three events and three raisers.
        /// </summary>
        protected virtual void OnSystemFaultsReportResultReceived(SystemFaultsReportResultEventArgs e) {
            EventHandler<SystemFaultsReportResultEventArgs> tmp = this.SystemFaultsReportResultReceived;
            if(tmp != null) {
                tmp(this, e);
            }
        }

        protected virtual void OnSystemFaultsReportProgressChanged(Int32 progressPercent) {
            EventHandler<ProgressEventArgs> tmp = this.SystemFaultsReportProgressChanged;
            if(tmp != null) {
                tmp(this, new ProgressEventArgs(progressPercent));
            }
        }

        /// <summary>
        /// Completion for system-fault reports uses the same shared ReportCompletedEventArgs type
        /// as every other per-kind completion event.
        /// </summary>
        protected virtual void OnSystemFaultsReportCompleted(ReportCompletedEventArgs e) {
            EventHandler<ReportCompletedEventArgs> tmp = this.SystemFaultsReportCompleted;
            if(tmp != null) {
                tmp(this, e);
            }
        }
    }
}

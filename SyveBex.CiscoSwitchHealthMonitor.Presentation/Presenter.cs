namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    using System.Threading;
    using System;
    using System.Xml;
    using System.Security;
    using System.IO;
    using System.Linq;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Net;
    using System.Diagnostics;
    using System.Net.NetworkInformation;

    using SyveBex.CiscoSwitchHealthMonitor.Datastore;
    using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
    using SyveBex.CiscoSwitchHealthMonitor.Presentation.Utilities;
    using SyveBex.CiscoSwitchHealthMonitor.Snmp;
    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
    using SyveBex.CiscoSwitchHealthMonitor.Reports;
    using SyveBex.CiscoSwitchHealthMonitor.Model;
    using SyveBex.CiscoSwitchHealthMonitor.Presentation.Properties;

    /// <summary>
    /// Represents the application presenter with which the view communicates.
    /// </summary>
    public sealed class Presenter : AbstractPresenter
    {
        /// <summary>
        /// A map linking NodeData instances with their respective Node instances.
        /// </summary>
        private readonly NodeDataMap nodeMap = new NodeDataMap();

        /// <summary>
        /// The root group containing the switches of the network.
        /// </summary>
        private Group rootGroup;

        /// <summary>
        /// The presentation data for the root group.
        /// </summary>
        /// <remarks>
        /// This field serves mainly to avoid having to perform <see cref="Group.Contains"/> on the root group every time
        /// <see cref="GroupData.Parent"/> is invoked.
        /// </remarks>
        private GroupData rootGroupData;

        /// <summary>
        /// The currently running switch import (if any).
        /// </summary>
        private FileImporter importer;

        /// <summary>
        /// The currently running switch export (if any).
        /// </summary>
        private CsvExporter exporter;

        /// <summary>
        /// The sender used to send generic SNMP requests.
        /// </summary>
        private readonly SnmpSender snmpSender = new SnmpSender(string.Empty, 1000, 100, 3);

        /// <summary>
        /// The sender used to send ICMP ping requests.
        /// </summary>
        private readonly PingSender pingSender = new PingSender(2000, 100, 3, 200);

        /// <summary>
        /// The currently running report (if any).
        /// </summary>
        private Report currentReport;

        /// <summary>
        /// The report used to perform err-disable reports.
        /// </summary>
        private readonly ErrDisableReport errDisableReport;

        /// <summary>
        /// The report used to perform half-duplex reports.
        /// </summary>
        private readonly DuplexReport duplexReport;

        /// <summary>
        /// The report used to perform packet error reports.
        /// </summary>
        private readonly PacketErrorReport packetErrorReport;

        /// <summary>
        /// The report used to perform reachability reports.
        /// </summary>
        private readonly ReachabilityReport reachabilityReport;

        /// <summary>
        /// The report used to perform hostname reports.
        /// </summary>
        private readonly HostNameReport hostNameReport;

        /// <summary>
        /// The report used to perform CPU load reports.
        /// </summary>
        private readonly CpuLoadReport cpuLoadReport;

        /// <summary>
        /// The report used to perform RAM usage reports.
        /// </summary>
        private readonly RamUsageReport ramUsageReport;

        /// <summary>
        /// The report used to perform switch inventory reports.
        /// </summary>
        private readonly InventoryReport inventoryReport;

        /// <summary>
        /// The report used to perform CDP neighbours reports.
        /// </summary>
        private readonly CdpNeighbourReport cdpNeighboursReport;

        /// <summary>
        /// The report used to perform up time reports.
        /// </summary>
        private readonly UpTimeReport upTimeReport;

        /// <summary>
        /// The report used to perform MAC address reports.
        /// </summary>
        private readonly PortsFromMacReport macAddressReport;

        /// <summary>
        /// The report used to perform IP searches.
        /// </summary>
        private readonly IPSearchReport ipSearchReport;

        /// <summary>
        /// The report used to perform spanning-tree type reports.
        /// </summary>
        private readonly SpanningTreeTypeReport spanningTreeTypeReport;

        /// <summary>
        /// The report used to perform local time reports.
        /// </summary>
        private readonly LocalTimeReport localTimeReport;

        /// <summary>
        /// The report used to perform duplex mismatch reports.
        /// </summary>
        private readonly DuplexMismatchReport duplexMismatchReport;

        /// <summary>
        /// The report used to perform system fault reports.
        /// </summary>
        private readonly SystemFaultsReport systemFaultsReport;

        /// <summary>
        /// Initialises a new instance of the <see cref="Presenter"/> class.
        /// </summary>
        public Presenter()
        {
            reachabilityReport = new ReachabilityReport(snmpSender, pingSender);
            reachabilityReport.ResultReceived += (sender, e) =>
                e.Switch.Reachability = ((Reports.ReachabilityReportResultEventArgs)e).Reachability;

            hostNameReport = new HostNameReport(snmpSender);
            hostNameReport.ResultReceived += (sender, e) =>
                e.Switch.HostName = ((Reports.HostNameReportResultReceivedEventArgs)e).HostName;

            errDisableReport = new ErrDisableReport(snmpSender);
            duplexReport = new DuplexReport(snmpSender);
            packetErrorReport = new PacketErrorReport(snmpSender);

            cpuLoadReport = new CpuLoadReport(snmpSender);
            ramUsageReport = new RamUsageReport(snmpSender);
            inventoryReport = new InventoryReport(snmpSender);
            cdpNeighboursReport = new CdpNeighbourReport(snmpSender);
            upTimeReport = new UpTimeReport(snmpSender);
            macAddressReport = new PortsFromMacReport(snmpSender);
            ipSearchReport = new IPSearchReport(snmpSender);
            spanningTreeTypeReport = new SpanningTreeTypeReport(snmpSender);
            localTimeReport = new LocalTimeReport(snmpSender);
            duplexMismatchReport = new DuplexMismatchReport(snmpSender);
            systemFaultsReport = new SystemFaultsReport(snmpSender);

            reachabilityReport.ProgressChanged += (sender, e) => OnReachabilityReportProgressChanged(e.ProgressPercent);
            reachabilityReport.Completed += (sender, e) => OnReachabilityReportCompleted(
                new ReachabilityReportCompletedEventArgs((Reports.ReachabilityReportCompletedEventArgs)e));

            hostNameReport.ProgressChanged += (sender, e) => OnHostNameReportProgressChanged(e.ProgressPercent);
            hostNameReport.Completed += (sender, e) => OnHostNameReportCompleted(
                new ReportCompletedEventArgs(e));

            errDisableReport.ResultReceived += (sender, e) => OnErrDisableReportResultReceived(
                new ErrDisableReportResultReceivedEventArgs((Reports.ErrDisableReportResultReceivedEventArgs)e));
            errDisableReport.ProgressChanged += (sender, e) => OnErrDisableReportProgressChanged(e.ProgressPercent);
            errDisableReport.Completed += (sender, e) => OnErrDisableReportCompleted(
                new PortBasedReportCompletedEventArgs((Reports.PortBasedReportCompletedEventArgs)e));
            duplexReport.ResultReceived += (sender, e) => OnDuplexReportResultReceived(
                new DuplexReportResultReceivedEventArgs((Reports.DuplexReportResultReceivedEventArgs)e));
            duplexReport.ProgressChanged += (sender, e) => OnDuplexReportProgressChanged(e.ProgressPercent);
            duplexReport.Completed += (sender, e) => OnDuplexReportCompleted(
                new PortBasedReportCompletedEventArgs((Reports.PortBasedReportCompletedEventArgs)e));
            packetErrorReport.ResultReceived += (sender, e) => OnPacketErrorReportResultReceived(
                new PacketErrorReportResultReceivedEventArgs((Reports.PacketErrorReportResultReceivedEventArgs)e));
            packetErrorReport.ProgressChanged += (sender, e) => OnPacketErrorReportProgressChanged(e.ProgressPercent);
            packetErrorReport.Completed += (sender, e) => OnPacketErrorReportCompleted(
                new PortBasedReportCompletedEventArgs((Reports.PortBasedReportCompletedEventArgs)e));

            cpuLoadReport.ResultReceived += (sender, e) => OnCpuLoadReportResultReceived(
                new CpuLoadReportResultEventArgs((Reports.CpuLoadReportResultReceivedEventArgs)e));
            cpuLoadReport.ProgressChanged += (sender, e) => OnCpuLoadReportProgressChanged(e.ProgressPercent);
            cpuLoadReport.Completed += (sender, e) => OnCpuLoadReportCompleted(new ReportCompletedEventArgs(e));

            ramUsageReport.ResultReceived += (sender, e) => OnRamUsageReportResultReceived(
                new RamUsageReportResultEventArgs((Reports.RamUsageReportResultReceivedEventArgs)e));
            ramUsageReport.ProgressChanged += (sender, e) => OnRamUsageReportProgressChanged(e.ProgressPercent);
            ramUsageReport.Completed += (sender, e) => OnRamUsageReportCompleted(new ReportCompletedEventArgs(e));

            inventoryReport.ResultReceived += (sender, e) => OnInventoryReportResultReceived(
                new InventoryReportResultEventArgs((Reports.InventoryReportResultReceivedEventArgs)e));
            inventoryReport.ProgressChanged += (sender, e) => OnInventoryReportProgressChanged(e.ProgressPercent);
            inventoryReport.Completed += (sender, e) => OnInventoryReportCompleted(new ReportCompletedEventArgs(e));

            cdpNeighboursReport.ResultReceived += (sender, e) => OnCdpNeighboursReportResultReceived(
                new CdpNeighboursReportResultEventArgs((Reports.CdpNeighbourReportResultReceivedEventArgs)e));
            cdpNeighboursReport.ProgressChanged += (sender, e) => OnCdpNeighboursReportProgressChanged(e.ProgressPercent);
            cdpNeighboursReport.Completed += (sender, e) => OnCdpNeighboursReportCompleted(
                new ReportCompletedEventArgs(e));

            upTimeReport.ResultReceived += (sender, e) => OnUpTimeReportResultReceived(
                new UpTimeReportResultEventArgs((Reports.UpTimeReportResultReceivedEventArgs)e));
            upTimeReport.ProgressChanged += (sender, e) => OnUpTimeReportProgressChanged(e.ProgressPercent);
            upTimeReport.Completed += (sender, e) => OnUpTimeReportCompleted(new ReportCompletedEventArgs(e));

            macAddressReport.ResultReceived += (sender, e) => OnMacAddressReportResultReceived(
                new MacAddressReportResultEventArgs((Reports.PortsFromMacReportResultReceivedEventArgs)e));
            macAddressReport.ProgressChanged += (sender, e) => OnMacAddressReportProgressChanged(e.ProgressPercent);
            macAddressReport.Completed += (sender, e) => OnMacAddressReportCompleted(
                new PortsFromMacReportCompletedEventArgs((Reports.PortsFromMacReportCompletedEventArgs)e));

            ipSearchReport.ResultReceived += (sender, e) => OnIPSearchReportResultReceived(
                new IPSearchReportResultEventArgs((Reports.IPSearchReportResultReceivedEventArgs)e));
            ipSearchReport.ProgressChanged += (sender, e) => OnIPSearchReportProgressChanged(e.ProgressPercent);
            ipSearchReport.Completed += (sender, e) => OnIPSearchReportCompleted(
                new IPSearchReportCompletedEventArgs((Reports.IPSearchReportCompletedEventArgs)e));

            spanningTreeTypeReport.ResultReceived += (sender, e) => OnSpanningTreeTypeReportResultReceived(
                new SpanningTreeTypeReportResultEventArgs((Reports.SpanningTreeTypeReportResultReceivedEventArgs)e));
            spanningTreeTypeReport.ProgressChanged += (sender, e) => OnSpanningTreeTypeReportProgressChanged(e.ProgressPercent);
            spanningTreeTypeReport.Completed += (sender, e) => OnSpanningTreeTypeReportCompleted(
                new ReportCompletedEventArgs(e));

            localTimeReport.ResultReceived += (sender, e) => OnLocalTimeReportResultReceived(
                new LocalTimeReportResultEventArgs((Reports.LocalTimeReportResultReceivedEventArgs)e));
            localTimeReport.ProgressChanged += (sender, e) => OnLocalTimeReportProgressChanged(e.ProgressPercent);
            localTimeReport.Completed += (sender, e) => OnLocalTimeReportCompleted(new ReportCompletedEventArgs(e));

            duplexMismatchReport.ResultReceived += (sender, e) => OnDuplexMismatchReportResultReceived(
                new DuplexMismatchReportResultEventArgs((Reports.DuplexMismatchReportResultReceivedEventArgs)e));
            duplexMismatchReport.ProgressChanged += (sender, e) => OnDuplexMismatchReportProgressChanged(e.ProgressPercent);
            duplexMismatchReport.Completed += (sender, e) => OnDuplexMismatchReportCompleted(
                new ReportCompletedEventArgs(e));

            systemFaultsReport.ResultReceived += (sender, e) => OnSystemFaultsReportResultReceived(
                new SystemFaultsReportResultEventArgs((Reports.SystemFaultsReportResultReceivedEventArgs)e));
            systemFaultsReport.ProgressChanged += (sender, e) => OnSystemFaultsReportProgressChanged(e.ProgressPercent);
            systemFaultsReport.Completed += (sender, e) => OnSystemFaultsReportCompleted(
                new ReportCompletedEventArgs(e));
        }

        /// <summary>
        /// Declares the object invariants of the presenter.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }

        /// <summary>
        /// Gets the network's root group.
        /// </summary>
        private Group RootGroup
        {
            get { return rootGroup; }
        }

        /// <summary>
        /// Gets a collection of hostnames stored in the network.
        /// </summary>
        public override HashSet<string> HostNamesInDB
        {
            get
            {
                // Each read recomputes the set from the tree and returns a copy, so callers cannot
                // change the presenter's own set.
                UpdateHostnames();
                return new HashSet<string>(hostnamesInDB);
            }
        }

        /// <summary>
        /// Initialises the presenter.
        /// </summary>
        /// <remarks>
        /// This method performs all necessary initialisations, including loading the cached data.
        /// </remarks>
        public override void Initialise()
        {
            // Load cached data.
            DatastoreReader datastoreReader = new DatastoreReader("Network.xml");
            // The field is reset so that a read which throws leaves it null and the default root
            // group is created further down.
            rootGroup = null;  // since root group is not readonly
            try
            {
                rootGroup = datastoreReader.Read();
            }
            catch (FileNotFoundException)
            {
                // Silent fail: the null check after this statement will handle setting appropriate default
            }
            catch (DirectoryNotFoundException)
            {
                // Silent fail: the null check after this statement will handle setting appropriate default
            }
            catch (IOException)
            {
                // Silent fail: the null check after this statement will handle setting appropriate default
            }
            catch (XmlException)
            {
                // A malformed datastore is only logged and the application starts with an empty
                // tree; saving on shutdown then overwrites the old file.
                Trace.TraceError("Datastore is malformed and could not be loaded.");
            }
            catch (System.Xml.Schema.XmlSchemaValidationException)
            {
                // Silent fail: the null check after this statement will handle setting appropriate default
            }

            // Product OIDs are optional; failing to load them only logs a warning and the rest of
            // start-up continues.
            try
            {
                var oidParser = new OidParser("CISCO-PRODUCTS-MIB.oid");
                IEnumerable<KeyValuePair<string, string>> oids = oidParser.Load();
                foreach (var oidPair in oids)
                    SnmpOids.AddOid(oidPair.Key, oidPair.Value);
            }
            catch (IOException)
            {
                Trace.TraceWarning("Unable to load Cisco product OIDs. IO error, check that the file exists (CISCO-PRODUCTS-MIB.oid).");
            }
            catch (UnauthorizedAccessException)
            {
                Trace.TraceWarning("Unable to load Cisco product OIDs. Permissions do not allow the file to be read.");
            }
            catch (SecurityException)
            {
                Trace.TraceWarning("Unable to load Cisco product OIDs. Application is not running within a full-trust environment.");
            }

            // Any failed or missing load ends here with a new root group named from the resources.
            if (rootGroup == null)
                rootGroup = new Group(Resources.DefaultRootGroupName);

            // The data tree must be built before subscriptions and before BuildTree is raised,
            // since the handlers look nodes up in the map it fills.
            rootGroupData = BuildData(rootGroup);

            // The loaded groups and the ones built from them need to subscribe to view events.
            SubscribeEventsRecursive(rootGroup);

            // The view gets the whole tree at once rather than a series of add events.
            OnBuildTree(rootGroupData);
        }

        /// <summary>
        /// Sets settings that are changeable by the user from within the application.
        /// </summary>
        /// <param name="communityString">The community string that will be used when sending SNMP requests.</param>
        /// <param name="pingTimeout">The number of milliseconds that the application waits when pinging a switch before timing out.</param>
        /// <param name="pingRetryAttempts">The number of times that the application retries pinging a switch if the last attempt failed.</param>
        /// <param name="maxConcurrentPings">The maximum number of pings the application may perform concurrently.</param>
        /// <param name="snmpTimeout">The number of milliseconds that the application waits when sending an SNMP request before timing out.</param>
        /// <param name="snmpRetryAttempts">The number of times that the application retries sending an SNMP request if the last attempt failed.</param>
        /// <param name="maxConcurrentSnmpRequests">The maximum number of SNMP requests the application may send concurrently.</param>
        public override void SetSettings(string communityString, int pingTimeout, int pingRetryAttempts,
            int maxConcurrentPings, int snmpTimeout, int snmpRetryAttempts, int maxConcurrentSnmpRequests)
        {
            pingSender.Timeout = pingTimeout;
            // The setting counts retries, while the sender counts total pings, so two retries give
            // three pings per host.
            pingSender.PingsPerHost = pingRetryAttempts + 1;
            pingSender.MaxConcurrentPings = maxConcurrentPings;
            snmpSender.CommunityString = communityString;
            // The sender keeps its timeout as a TimeSpan, so 1000 milliseconds becomes one second.
            snmpSender.Timeout = TimeSpan.FromMilliseconds(snmpTimeout);
            snmpSender.MaxRetryAttempts = snmpRetryAttempts;
            snmpSender.MaxConcurrentRequests = maxConcurrentSnmpRequests;
        }

        /// <summary>
        /// Performs shutdown and cleanup operations.
        /// </summary>
        public override void Shutdown()
        {
            SaveData();
        }

        /// <summary>
        /// Performs shutdown/save-and-quit operations using a specified datastore filename.
        /// </summary>
        /// <remarks>This method is only intended to be used in unit tests.</remarks>
        public void Shutdown(string datastoreFile)
        {
            SaveData(datastoreFile);
        }

        /// <summary>
        /// Serialises the network tree and the associated presentation data tree.
        /// </summary>
        public void SaveData()
        {
            SaveData("Network.xml");
        }

        /// <summary>
        /// Serialises the network tree and the associated presentation data tree (using a specified datastore filename).
        /// </summary>
        /// <remarks>This method is only really intended to be used in unit tests.</remarks>
        public void SaveData(string datastoreFile)
        {
            // File and permission failures are wrapped in one exception type so callers of
            // shutdown handle a single kind of save error.
            try
            {
                var datastoreWriter = new DatastoreWriter(datastoreFile);
                datastoreWriter.Write(rootGroup);
            }
            catch (IOException e)
            {
                throw new DatastoreException(e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new DatastoreException(e);
            }
            catch (SecurityException e)
            {
                throw new DatastoreException(e);
            }
        }

        /// <summary>
        /// Cancels the currently running automatic reachability report (if any).
        /// </summary>
        public override void CancelReachabilityReport()
        {
            reachabilityReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running hostname report (if any).
        /// </summary>
        public override void CancelHostNameReport()
        {
            hostNameReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running err-disable report (if any).
        /// </summary>
        public override void CancelErrDisableReport()
        {
            errDisableReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running half-duplex report (if any).
        /// </summary>
        public override void CancelHalfDuplexReport()
        {
            duplexReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running packet error report (if any).
        /// </summary>
        public override void CancelPacketErrorReport()
        {
            packetErrorReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running CPU load report (if any).
        /// </summary>
        public override void CancelCpuLoadReport()
        {
            cpuLoadReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running RAM usage report (if any).
        /// </summary>
        public override void CancelRamUsageReport()
        {
            ramUsageReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running switch inventory report (if any).
        /// </summary>
        public override void CancelInventoryReport()
        {
            inventoryReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running CDP neighbours report (if any).
        /// </summary>
        public override void CancelCdpNeighboursReport()
        {
            cdpNeighboursReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running switch up time report (if any).
        /// </summary>
        public override void CancelUpTimeReport()
        {
            upTimeReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running MAC address report (if any).
        /// </summary>
        public override void CancelMacAddressReport()
        {
            macAddressReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running IP search report (if any).
        /// </summary>
        public override void CancelIPSearchReport()
        {
            ipSearchReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running spanning-tree type report (if any).
        /// </summary>
        public override void CancelSpanningTreeTypeReport()
        {
            spanningTreeTypeReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running local time report (if any).
        /// </summary>
        public override void CancelLocalTimeReport()
        {
            localTimeReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running duplex mismatch report (if any).
        /// </summary>
        public override void CancelDuplexMismatchReport()
        {
            duplexMismatchReport.Cancel();
        }

        /// <summary>
        /// Cancels the currently running system faults report (if any).
        /// </summary>
        public override void CancelSystemFaultsReport()
        {
            systemFaultsReport.Cancel();
        }

        /// <summary>
        /// Requests that <see cref="ReachabilityReport"/> fetches reachability data for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="automatic">
        /// <b>true</b> if this report is being invoked automatically, <b>false</b> otherwise.
        /// </param>
        /// <remarks>
        /// Progress and results are reported via separate node and summary bars events.
        /// </remarks>
        public override void RequestReachabilityReport(IEnumerable<SwitchData> switches, bool automatic)
        {
            ReachabilityReport report;
            // The automatic instance is fresh for the same reason, and it reports no progress so
            // background checks do not move the progress bars.
            if (automatic)
            {
                report = new ReachabilityReport(snmpSender, pingSender);
                report.ResultReceived += (sender, e) =>
                    e.Switch.Reachability = ((Reports.ReachabilityReportResultEventArgs)e).Reachability;
                report.Completed += (sender, e) => OnReachabilityReportCompleted(
                    new ReachabilityReportCompletedEventArgs((Reports.ReachabilityReportCompletedEventArgs)e));
            }
            else
                report = reachabilityReport;

            // The switch list is copied on the calling thread before the worker starts, so later
            // changes to the caller's sequence do not reach the running report.
            List<Switch> switchList = new List<Switch>(switches.Select(switchData => nodeMap[switchData]));

            // Reports run on background threads, so they do not keep the process alive on exit,
            // and below normal priority to keep the UI responsive.
            var thread = new Thread(() => report.Run(switchList, automatic))
            {
                Name = report.ToString() + " (thread)",
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };
            thread.Start();
        }

        /// <summary>
        /// Requests that <see cref="HostNameReport"/> fetches hostnames for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        /// <param name="automatic">
        /// <b>true</b> if this report is being invoked automatically, <b>false</b> otherwise.
        /// </param>
        /// <remarks>
        /// Progress and results are reported via separate node and summary bars events.
        /// </remarks>
        public override void RequestHostNameReport(IEnumerable<SwitchData> switches, string communityString,
            bool automatic)
        {
            snmpSender.CommunityString = communityString;

            HostNameReport report;
            if (automatic)
            {
                report = new HostNameReport(snmpSender);
                report.ResultReceived += (sender, e) =>
                    e.Switch.HostName = ((Reports.HostNameReportResultReceivedEventArgs)e).HostName;
                report.Completed += (sender, e) => OnHostNameReportCompleted(
                    new ReportCompletedEventArgs(e));
            }
            else
                report = hostNameReport;

            RunReport(report, switches, communityString, automatic);
        }

        /// <summary>
        /// Requests that <see cref="ErrDisableReport"/> fetches err-disable statuses and reasons for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestErrDisableReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(errDisableReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="DuplexReport"/> fetches duplex port configurations for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestHalfDuplexReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(duplexReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="PacketErrorReport"/> fetches packet errors for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestPacketErrorReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(packetErrorReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="CpuLoadReport"/> fetches CPU load for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestCpuLoadReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(cpuLoadReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="RamUsageReport"/> fetches RAM usage for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestRamUsageReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(ramUsageReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="InventoryReport"/> fetches inventory data for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestInventoryReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(inventoryReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="CdpNeighbourReport"/> fetches CDP neighbour data for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestCdpNeighboursReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(cdpNeighboursReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="UpTimeReport"/> fetches up time data for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestUpTimeReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(upTimeReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="PortsFromMacReport"/> fetches MAC address table entries for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        /// <param name="macAddress">The MAC address to search for.</param>
        public override void RequestMacAddressReport(IEnumerable<SwitchData> switches, string communityString,
            PhysicalAddress macAddress)
        {
            // The search address is set on the shared report instance before it starts; a second
            // request before the first finishes would overwrite it.
            macAddressReport.MacAddress = macAddress;
            RunReport(macAddressReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="IPSearchReport"/> performs an ARP search for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        /// <param name="searchIP">The IP address to search for.</param>
        /// <param name="routerIP">The IP address of the router to start the search from.</param>
        public override void RequestIPSearchReport(IEnumerable<SwitchData> switches, string communityString,
            IPAddress searchIP, IPAddress routerIP)
        {
            // Both addresses live on the shared instance, so they must be set before RunReport
            // starts the thread.
            ipSearchReport.IPAddress = searchIP;
            ipSearchReport.RouterAddress = routerIP;
            RunReport(ipSearchReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="SpanningTreeTypeReport"/> fetches spanning-tree protocol types for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestSpanningTreeTypeReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(spanningTreeTypeReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="LocalTimeReport"/> fetches local time and timezone information for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestLocalTimeReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(localTimeReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="DuplexMismatchReport"/> fetches duplex mismatches for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestDuplexMismatchReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(duplexMismatchReport, switches, communityString);
        }

        /// <summary>
        /// Requests that <see cref="SystemFaultsReport"/> fetches system faults for the supplied switches.
        /// </summary>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        public override void RequestSystemFaultsReport(IEnumerable<SwitchData> switches, string communityString)
        {
            RunReport(systemFaultsReport, switches, communityString);
        }

        /// <summary>
        /// Requests that the currently running report (if any) is cancelled.
        /// </summary>
        public override void RequestCancelReport()
        {
            // This cancels only the report most recently started through RunReport, if there is one.
            if (currentReport != null)
                currentReport.Cancel();
        }

        #region Report

        /// <summary>
        /// Requests that a report is run for the supplied switches.
        /// </summary>
        /// <param name="report">The report to run.</param>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        /// <param name="state">
        /// A user-supplied object that will be passed unmodified to that report's event handlers when the report is completed.
        /// <remarks>Progress and results are reported via events (see example below).</remarks>
        /// <example>
        /// presenter.ReportCompleted += (sender, e) =>
        /// {
        ///   MyReportTag tag = e.State as MyReportTag;
        ///   if(tag != null)
        ///     DoSomethingWith(tag);
        /// };
        /// </example>
        /// </param>
        public override void RequestRunReport(ReportType report, IEnumerable<SwitchData> switches,
            string communityString, object state = null)
        {
            Report reportToRun;
            // Only a boxed true counts as automatic; null, a false bool or any other object gives
            // a manual run of the shared report instance.
            bool automatic = state is bool && (bool)state;

            switch(report)
            {
                case ReportType.Reachability:
                    // An automatic run gets its own report instance so it can run beside a manual
                    // run of the same kind without sharing cancellation or progress events; it
                    // subscribes to results and completion only, not progress.
                    if (automatic)
                    {
                        reportToRun = new ReachabilityReport(snmpSender, pingSender);
                        reportToRun.ResultReceived += (sender, e) =>
                            e.Switch.Reachability = ((Reports.ReachabilityReportResultEventArgs)e).Reachability;
                        reportToRun.Completed += (sender, e) => OnReportCompleted(
                            new ReachabilityReportCompletedEventArgs((Reports.ReachabilityReportCompletedEventArgs)e));
                    }
                    else
                        reportToRun = reachabilityReport;
                    break;

                case ReportType.HostName:
                    if (automatic)
                    {
                        reportToRun = new HostNameReport(snmpSender);
                        reportToRun.ResultReceived += (sender, e) =>
                            e.Switch.HostName = ((Reports.HostNameReportResultReceivedEventArgs)e).HostName;
                        reportToRun.Completed += (sender, e) => OnHostNameReportCompleted(
                            new ReportCompletedEventArgs(e));
                    }
                    else
                        reportToRun = hostNameReport;
                    break;

                case ReportType.ErrDisable: reportToRun = errDisableReport; break;
                case ReportType.HalfDuplex: reportToRun = duplexReport; break;
                case ReportType.PacketError: reportToRun = packetErrorReport; break;
                case ReportType.CpuLoad: reportToRun = cpuLoadReport; break;
                case ReportType.RamUsage: reportToRun = ramUsageReport; break;
                case ReportType.Inventory: reportToRun = inventoryReport; break;
                case ReportType.CdpNeighbours: reportToRun = cdpNeighboursReport; break;
                case ReportType.UpTime: reportToRun = upTimeReport; break;
                case ReportType.MacAddress: reportToRun = macAddressReport; break;
                case ReportType.IPSearch: reportToRun = ipSearchReport; break;
                case ReportType.SpanningTreeType: reportToRun = spanningTreeTypeReport; break;
                case ReportType.LocalTime: reportToRun = localTimeReport; break;
                case ReportType.DuplexMismatch: reportToRun = duplexMismatchReport; break;
                case ReportType.SystemFaults: reportToRun = systemFaultsReport; break;
                default: throw new ArgumentException("Unsupported ReportType value.");
            }

            RunReport(reportToRun, switches, communityString, state);
        }

        /// <summary>
        /// Runs a report for the supplied switches.
        /// </summary>
        /// <remarks>
        /// Progress (and non-summary results) for are supplied using the report's own events. See the relevant report
        /// class for more information.
        /// </remarks>
        /// <param name="report">The report to run.</param>
        /// <param name="switches">The switches to perform the report on.</param>
        /// <param name="communityString">The community string to use in requests to the switches.</param>
        /// <seealso cref="SyveBex.CiscoSwitchHealthMonitor.Reports"/>
        private void RunReport(Report report, IEnumerable<SwitchData> switches, string communityString,
            object state = null)
        {
            // The community string is set on the shared sender used by every report, so starting
            // one report changes the string for any report still running.
            snmpSender.CommunityString = communityString;

            // Only the last report started is tracked; cancelling through RequestCancelReport
            // reaches that report alone.
            currentReport = report;
            int reportType = Array.IndexOf(new Report[] { errDisableReport, duplexReport, packetErrorReport,
                reachabilityReport, hostNameReport, cpuLoadReport, ramUsageReport, inventoryReport, cdpNeighboursReport,
                upTimeReport, macAddressReport, ipSearchReport, spanningTreeTypeReport, localTimeReport,
                duplexMismatchReport, systemFaultsReport }, report);
            CurrentReport = reportType < 0 ? (ReportType?)null : (ReportType)reportType;

            List<Switch> switchList = new List<Switch>(switches.Select(switchData => nodeMap[switchData]));

            var thread = new Thread(() => report.Run(switchList, state))
            {
                Name = report.ToString() + " (thread)",
                IsBackground = true,
                Priority = ThreadPriority.BelowNormal
            };
            thread.Start();
        }

        #endregion

        #region Import/export

        /// <summary>
        /// Requests that a switch import be performed from a specified filename and into a specified parent group.
        /// </summary>
        /// <param name="parentGroup">The intended parent group into which the switches should be imported.</param>
        /// <param name="filePath">The path of the file from which switches should be imported.</param>
        /// <remarks>
        /// An <see cref="ImportCompleted"/> event will be raised when the import completes.
        /// </remarks>
        public override void ImportSwitches(GroupData parentGroup, string filePath)
        {
            // Each import gets a new importer, replacing the reference to any earlier one.
            importer = new FileImporter(filePath);
            importer.ProgressChanged += (sender, e) => OnImportProgressChanged(e.ProgressPercent);
            importer.Completed += HandleImportCompleted;

            // The parent group is passed as the import state and read back when the import
            // completes.
            Group parent = nodeMap[parentGroup];
            importer.ImportAsync(parent);
            OnImportStarted();
        }

        /// <summary>
        /// Requests that the currently running switch import (if any) is cancelled.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///  Thrown if an import is not currently running.
        /// </exception>
        public override void CancelImport()
        {
            // Cancelling before any import has started is treated as a caller error.
            if (importer == null)
                throw new InvalidOperationException();
            importer.Cancel();
        }

        /// <summary>
        /// Requests that switches be exported to a specified filename.
        /// </summary>
        /// <param name="switches">The switches to export.</param>
        /// <param name="filePath">The path of the file to which switches should be exported.</param>
        /// <remarks>
        /// An <see cref="ExportCompleted"/> event will be raised when the export completes.
        /// </remarks>
        public override void ExportSwitches(HashSet<SwitchData> switches, string filePath)
        {
            exporter = new CsvExporter(filePath);
            exporter.ProgressChanged += (sender, e) => OnExportProgressChanged(e.ProgressPercent);
            exporter.Completed += (sender, e) => OnExportCompleted();

            IEnumerable<Switch> switchList = switches.Select(switchData => nodeMap[switchData]);
            // The export works on its own set of switches built from the selection, so the
            // selection can change during the export.
            exporter.ExportAsync(new HashSet<Switch>(switchList), null);
            OnExportStarted();
        }

        /// <summary>
        /// Requests that the currently running switch export (if any) is cancelled.
        /// </summary>
        /// <exception cref="InvalidOperationException">
        ///  Thrown if an export is not currently running.
        /// </exception>
        public override void CancelExport()
        {
            // Cancelling before any export has started is treated as a caller error.
            if (exporter == null)
                throw new InvalidOperationException();
            exporter.Cancel();
        }

        #endregion

        #region Modify

        /// <summary>
        /// Adds a group to a specified parent group with the supplied name (the application internally generates the
        /// associated presentation data class).
        /// </summary>
        /// <param name="parentGroup">The parent group into which the new group should be inserted.</param>
        /// <param name="name">The name of the group to add.</param>
        /// <exception cref="InvalidGroupNameException">
        /// Thrown when the supplied group name is empty.
        /// </exception>
        /// <exception cref="DuplicateGroupNameException">
        /// Thrown when the supplied group name already exists within the parent group.
        /// </exception>
        public override void AddGroupRequest(GroupData parentGroup, string name)
        {
            Group parent = nodeMap.Get(parentGroup);

            // Empty names are rejected before the duplicate check; name comparison is exact and
            // case-sensitive.
            if (string.IsNullOrEmpty(name))
                throw new InvalidGroupNameException();
            if (parent.Groups.Any(childGroup => childGroup.Name == name))
                throw new DuplicateGroupNameException();

            // The data for the new group is built by the GroupsAdded handler raised from the
            // parent, not here.
            var group = new Group(name);
            parent.Add(group);

            // Events are subscribed after the add, so the new group's own handlers see only later
            // changes.
            SubscribeEventsRecursive(group);
        }

        /// <summary>
        /// Adds a {switch} to a specified parent group with the supplied name (the application internally generates the
        /// associated presentation data class).
        /// </summary>
        /// <param name="parentGroup">The parent group into which the new {switch} should be inserted.</param>
        /// <param name="ip">The IP address of the {switch} to add.</param>
        /// <exception cref="InvalidIPException">
        /// Thrown when the supplied IP address string is invalid.
        /// </exception>
        /// <exception cref="DuplicateIPException">
        /// Thrown when the supplied IP address string already exists within the network.
        /// </exception>
        public override void AddSwitchRequest(GroupData parentGroup, string ip)
        {
            IPAddress ipAddress;
            if (!IPAddressHelper.TryParse(ip, out ipAddress))
                throw new InvalidIPException();

            // IP addresses must be unique across the whole tree, not just within the parent.
            if (RootGroup.ContainsIP(ipAddress))
                throw new DuplicateIPException();

            Group parent = nodeMap.Get(parentGroup);
            var @switch = new Switch(ipAddress);
            // Events are subscribed before the add, so the data built on SwitchesAdded is matched
            // by change notifications from the start.
            SubscribeEventsRecursive(@switch);
            parent.Add(@switch);
        }

        /// <summary>
        /// Changes the parent of a specified group.
        /// </summary>
        /// <param name="groupData">The group whose parent to change.</param>
        /// <param name="newParentGroup">The group's new parent.</param>
        /// <remarks>
        /// A <see cref="GroupsMoved"/> event is raised when this operation completes summarising the moved group.
        /// </remarks>
        public override void MoveGroupRequest(GroupData groupData, GroupData newParentGroup)
        {
            Group group = nodeMap[groupData];
            Group newParent = nodeMap[newParentGroup];

            // Moving a group is done by detaching the removal handler, removing, then reattaching;
            // if GroupsRemoved ran here it would destroy the group's node map entries and its data
            // would be lost before being re-added under the new parent.
            Group oldParent = group.Parent;
            oldParent.GroupsRemoved -= GroupsRemoved;
            oldParent.Remove(group);
            oldParent.GroupsRemoved += GroupsRemoved;
            groupData.Parent.Remove(groupData);

            // The addition handler is detached for the same reason: GroupsAdded would build a
            // second GroupData for a group that already has one, so the existing data object is
            // moved by hand instead.
            newParent.GroupsAdded -= GroupsAdded;
            newParent.Add(group);
            newParent.GroupsAdded += GroupsAdded;
            newParentGroup.Add(groupData);

            OnGroupsMoved(new[] { groupData });
        }

        /// <summary>
        /// Changes the parent of a specified switch.
        /// </summary>
        /// <param name="switchData">The switch whose parent to change.</param>
        /// <param name="newParentGroup">The switch's new parent.</param>
        /// <remarks>
        /// A <see cref="SwitchesMoved"/> event is raised when this operation completes summarising the moved switch.
        /// </remarks>
        public override void MoveSwitchRequest(SwitchData switchData, GroupData newParentGroup)
        {
            // The old parent is taken from the data tree rather than from the switch, so the data
            // tree and the model tree must agree before a move.
            Group oldParent = nodeMap[switchData.Parent];
            Group newParent = nodeMap[newParentGroup];
            Switch @switch = nodeMap[switchData];

            // Same detach-remove-reattach pattern as group moves: SwitchesRemoved would drop the
            // switch from the node map, and the later nodeMap lookups for this switch would then
            // fail.
            oldParent.SwitchesRemoved -= SwitchesRemoved;
            oldParent.Remove(@switch);
            oldParent.SwitchesRemoved += SwitchesRemoved;
            switchData.Parent.Remove(switchData);

            // SwitchesAdded is detached so no new SwitchData is built; the existing SwitchData is
            // re-parented below, which keeps the view's object identity across the move.
            newParent.SwitchesAdded -= SwitchesAdded;
            newParent.Add(@switch);
            newParent.SwitchesAdded += SwitchesAdded;
            newParentGroup.Add(switchData);

            OnSwitchesMoved(new[] { switchData });
        }

        /// <summary>
        /// Renames a specified group.
        /// </summary>
        /// <param name="group">The group to rename.</param>
        /// <param name="name">The group's new name.</param>
        /// <exception cref="InvalidGroupNameException">
        /// Thrown when the new group name is empty.
        /// </exception>
        /// <exception cref="DuplicateGroupNameException">
        /// Thrown when the new group name already exists as a sibling group.
        /// </exception>
        public override void RenameGroupRequest(GroupData group, string name)
        {
            // Renaming to the current name is a no-op, which keeps it from failing the sibling
            // duplicate check against itself.
            if (group.Name == name)
                return;
            if (string.IsNullOrEmpty(name))
                throw new InvalidGroupNameException();
            Group groupNode = nodeMap.Get(group);
            // The sibling check runs on the model tree, so it sees the group's siblings through
            // its parent.
            if (groupNode.Parent.Groups.Any(childGroup => childGroup.Name == name))
                throw new DuplicateGroupNameException();

            groupNode.Name = name;
        }

        /// <summary>
        /// Deletes a specified group or switch.
        /// </summary>
        /// <param name="node">The group or switch to delete.</param>
        public override void DeleteNodeRequest(NodeData node)
        {
            Group parent = nodeMap.Get(node.Parent);

            // The exact runtime type is compared, so a subclass of GroupData or SwitchData falls
            // through to NotImplementedException.
            var type = node.GetType();

            if (type == typeof(GroupData))
            {
                Group group = nodeMap.Get((GroupData)node);
                // Removing from the parent raises the removal event, whose handler updates the
                // data tree and node map.
                parent.Remove(group);
            }
            else if (type == typeof(SwitchData))
            {
                Switch @switch = nodeMap.Get((SwitchData)node);
                parent.Remove(@switch);
            }
            else
                throw new NotImplementedException();
        }

        #endregion

        #region Event subscriptions

        private void SubscribeEventsRecursive(Group group)
        {
            group.NameChanged += GroupNameChanged;
            group.GroupsAdded += GroupsAdded;
            group.GroupsRemoved += GroupsRemoved;
            group.SwitchesAdded += SwitchesAdded;
            group.SwitchesRemoved += SwitchesRemoved;

            foreach (var childGroup in group.Groups)
                SubscribeEventsRecursive(childGroup);
            foreach (var childSwitch in group.Switches)
                SubscribeEventsRecursive(childSwitch);
        }

        private void SubscribeEventsRecursive(Switch subSwitch)
        {
            subSwitch.HostNameChanged += HostNameChanged;
            subSwitch.ReachabilityChanged += ReachabilityChanged;
        }

        #endregion

        #region Mirroring methods (for keeping data structures in sync)

        /// <summary>
        /// Recursively builds a <see cref="GroupData"/> tree with the same structure as a given <see cref="Group"/> tree.
        /// </summary>
        /// <param name="newGroup">The group for which to initialise and return presentation data.</param>
        /// <returns>The newly built group data tree.</returns>
        private GroupData BuildData(Group newGroup)
        {
            var data = new GroupData(newGroup.Name);
            // The entry is added before children are built, so a child can find its parent's data
            // through the map.
            nodeMap.Add(newGroup, data);

            foreach (var newChildGroup in newGroup.Groups)
            {
                GroupData childData = BuildData(newChildGroup);
                // Parent is set explicitly here because the data tree is built bottom-up from the
                // model.
                childData.Parent = data;
                data.Add(childData);
            }

            foreach (var newChildSwitch in newGroup.Switches)
            {
                SwitchData childData = BuildData(newChildSwitch);
                childData.Parent = data;
                data.Add(childData);
            }

            return data;
        }

        /// <summary>
        /// Initialises corresponding presentation data for a given switch.
        /// </summary>
        /// <param name="newSwitch">The switch for which to initialised and return corresponding data.</param>
        /// <returns>The newly built switch data tree.</returns>
        private SwitchData BuildData(Switch newSwitch)
        {
            var data = new SwitchData(newSwitch);
            nodeMap.Add(newSwitch, data);
            return data;
        }

        /// <summary>
        /// Recursively destroys corresponding presentation data for a given group.
        /// </summary>
        /// <param name="oldGroup">
        /// The group for which to destroy corresponding data (along with any of its child groups and switches).
        /// </param>
        /// <remarks>
        /// This method is called whenever a group is removed. Corresponding data for any child groups and/or switches
        /// must also be removed (but the data objects themselves must remain intact for a possible
        /// <c>NodesMoved</c> operation).
        /// </remarks>
        private void DestroyData(Group oldGroup)
        {
            // Children are destroyed before the group itself; the data objects are left intact and
            // only the map entries go, so a caller holding the data can still re-add it.
            foreach (var newChildGroup in oldGroup.Groups)
            {
                DestroyData(newChildGroup);
            }

            foreach (var newChildSwitch in oldGroup.Switches)
            {
                DestroyData(newChildSwitch);
            }

            // A missing entry is tolerated because the same node can be reached more than once
            // while a subtree is torn down.
            try
            {
                nodeMap.Remove(oldGroup);
            }
            catch (KeyNotFoundException)
            {
                // This can happen e.g. when deleting a group as a descendant is also a child of a parent that doesn't
                // exist in the map
            }
        }

        /// <summary>
        /// Destroys corresponding presentation data for a given switch.
        /// </summary>
        /// <param name="oldSwitch">The switch for which to destroy corresponding data.</param>
        /// <remarks>
        /// This method is called whenever a switch is removed. Corresponding data must also be removed (but the data
        /// objects themselves must remain intact for a possible <c>NodesMoved</c> operation).
        /// </remarks>
        private void DestroyData(Switch oldSwitch)
        {
            try
            {
                nodeMap.Remove(oldSwitch);
            }
            catch (KeyNotFoundException)
            {
                    // This can happen e.g. when deleting a group as a descendant is also a child of a parent that doesn't
                    // exist in the map
            }
        }

        /// <summary>
        /// Adds a new switch to the network along with its presentation data.
        /// </summary>
        /// <remarks>
        /// This method is only intended to be used internally (e.g. during datastore deserialisation).
        /// </remarks>
        /// <param name="parentGroup">The parent group into to insert the new switch.</param>
        /// <param name="ip">The IP address of the switch to add.</param>
        /// <param name="reachabilityState">The initial reachability state of the switch in the network.</param>
        /// <param name="hostname">The initial hostname of the switch in the network.</param>
        /// <exception cref="InvalidIPException">Thrown when the given IP number is invalid.</exception>
        /// <exception cref="DuplicateIPException">Thrown when the givenIP number already exists in the network.</exception>
        private void AddSwitchRequest(GroupData parentGroup, string ip, ReachabilityState reachabilityState, string hostname)
        {
            IPAddress ipAddress;
            if (!IPAddressHelper.TryParse(ip, out ipAddress))
                throw new InvalidIPException();

            if (RootGroup.ContainsIP(ipAddress))
                throw new DuplicateIPException();

            Group parent = nodeMap.Get(parentGroup);
            var @switch = new Switch(ipAddress);
            // Handlers are attached before the state is set, so the reachability and host name set
            // below reach the data tree.
            SubscribeEventsRecursive(@switch);
            parent.Add(@switch);

            // State is applied after the switch has been added, once its data exists in the map.
            @switch.Reachability = (Reports.ReachabilityState)reachabilityState;
            @switch.HostName = hostname;
        }

        /// <summary>
        /// Updates the presenter's internal hostname map by recalculating it from the current switches in the network.
        /// </summary>
        private void UpdateHostnames()
        {
            // Duplicate host names collapse into one entry because the target is a set.
            IEnumerable<string> hostNames = RootGroup.ChildSwitches.Select(s => s.HostName);
            // The set is rebuilt and HostNamesChanged raised only when the contents differ, so
            // repeated reads of HostNamesInDB do not flood the view with events.
            if (!hostnamesInDB.SetEquals(hostNames))
            {
                hostnamesInDB.Clear();
                hostnamesInDB.UnionWith(hostNames);
                OnHostNamesChanged();
            }
        }

        #endregion

        #region Group/switch event handlers

        private void GroupNameChanged(object sender, NameChangedEventArgs e)
        {
            GroupData groupData = nodeMap[e.Group];
            groupData.Name = e.NewName;
            OnGroupsUpdated(groupData.AsEnumerable());
        }

        /// <remarks>
        /// Moving a group technically consists of having <c>GroupsRemoved</c> and <c>GroupsAdded</c> raised in rapid
        /// succession. Move requests therefore detach this handler while they move the group themselves.
        /// </remarks>
        private void GroupsAdded(object sender, Nodes.GroupEventArgs e)
        {
            var newGroupData = new List<GroupData>();
            foreach (var newChildGroup in e.Groups)
            {
                GroupData childData = BuildData(newChildGroup);
                // The parent's data is looked up from the model, so the parent must already be
                // mapped when its child is added.
                GroupData parentData = nodeMap[newChildGroup.Parent];
                parentData.Add(childData);
                newGroupData.Add(childData);
            }
            OnGroupsAdded(newGroupData);
        }

        /// <remarks>
        /// Moving a group technically consists of having <c>GroupsRemoved</c> and <c>GroupsAdded</c> raised in rapid
        /// succession. Move requests therefore detach this handler while they move the group themselves.
        /// </remarks>
        private void GroupsRemoved(object sender, Nodes.GroupEventArgs e)
        {
            var removedData = new List<GroupData>();
            foreach (var childGroup in e.Groups)
            {
                // Both lookups happen before DestroyData removes the entries they rely on.
                GroupData childGroupData = nodeMap[childGroup];
                GroupData parentGroupData = nodeMap[childGroup.Parent];
                parentGroupData.Remove(childGroupData);
                DestroyData(childGroup);
                removedData.Add(childGroupData);
            }

            OnGroupsRemoved(removedData);
        }

        /// <remarks>
        /// Moving a switch technically consists of having <c>SwitchesRemoved</c> and <c>SwitchesAdded</c> raised in rapid
        /// succession. Move requests therefore detach this handler while they move the switch themselves.
        /// </remarks>
        private void SwitchesAdded(object sender, Nodes.SwitchEventArgs e)
        {
            var addedData = new List<SwitchData>();
            foreach (var child in e.Switches)
            {
                SwitchData childData = BuildData(child);
                GroupData parentData = nodeMap[child.Parent];
                // Only switches the parent data really accepted are reported as added.
                if (parentData.Add(childData))
                    addedData.Add(childData);
            }

            OnSwitchesAdded(addedData);
        }

        /// <remarks>
        /// Moving a switch technically consists of having <c>SwitchesRemoved</c> and <c>SwitchesAdded</c> raised in rapid
        /// succession. Move requests therefore detach this handler while they move the switch themselves.
        /// </remarks>
        private void SwitchesRemoved(object sender, Nodes.SwitchEventArgs e)
        {
            var removedData = new List<SwitchData>();
            foreach (var child in e.Switches)
            {
                // The data is looked up before the map entry is destroyed, and is still returned
                // to the view afterwards.
                SwitchData childData = nodeMap[child];
                GroupData parentData = nodeMap[child.Parent];
                parentData.Remove(childData);
                DestroyData(child);
                removedData.Add(childData);
            }

            OnSwitchesRemoved(removedData);
        }

        #endregion

        #region Switch event handlers

        private void HostNameChanged(object sender, HostNameChangedEventArgs e)
        {
            try
            {
                // A switch that has left the map may still raise events from a report thread;
                // those changes are dropped.
                SwitchData switchData = nodeMap[e.Switch];
                switchData.HostName = e.NewHostName;
                OnSwitchesUpdated(new[] { switchData });
            }
            catch (KeyNotFoundException)
            {
                // This can happen e.g. when deleting a group as a descendant is also a child of a parent that doesn't
                // exist in the map
            }
        }

        private void ReachabilityChanged(object sender, ReachabilityChangedEventArgs e)
        {
            try
            {
                // Same as for host names: changes for switches no longer in the map are ignored.
                SwitchData switchData = nodeMap[e.Switch];
                switchData.Reachability = (ReachabilityState)e.NewReachability;
                OnSwitchesUpdated(new[] { switchData });
            }
            catch (KeyNotFoundException)
            {
                // This can happen e.g. when deleting a group as a descendant is also a child of a parent that doesn't
                // exist in the map
            }
        }

        #endregion

        #region Import completed handler

        private void HandleImportCompleted(object sender, Model.ImportCompletedEventArgs e)
        {
            // A cancelled import adds nothing and reports only the cancellation and any error.
            if(!e.Cancelled)
            {
                // The completed event handler is invoked in the same thread as the file loader (i.e. not the main thread
                // so we'll need a new list and need to marshal to the UI thread by invoking the corresponding presenter
                // event
                Group parent = (Group)e.State;

                // Leave out all IP addresses that exist already in the root group
                var newSwitches = new HashSet<Switch>(from address in e.Addresses
                                        select new Switch(address) into @switch
                                        where !RootGroup.ContainsIP(@switch.IP)
                                        select @switch);

                // Switches are subscribed before they are added so their data reflects later
                // reachability and host name changes.
                foreach (var s in newSwitches)
                    SubscribeEventsRecursive(s);

                // The count comes from the add itself; anything not accepted is counted as
                // ignored, as are addresses already in the tree since those were filtered out
                // beforehand.
                int added = parent.Add(newSwitches);
                int ignored = e.Addresses.Count - added;

                OnImportCompleted(new ImportCompletedEventArgs(added, ignored, e.Error));
            }
            else
                OnImportCompleted(new ImportCompletedEventArgs(e.Cancelled, e.Error));
        }

        #endregion
    }
}

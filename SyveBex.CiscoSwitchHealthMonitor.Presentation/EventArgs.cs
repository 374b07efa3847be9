using System;
using System.Net;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    #region Reports
    /// <summary>
    /// Contains data for the reachability report result event.
    /// </summary>
    public sealed class ReachabilityReportResultEventArgs : EventArgs
    {
        private readonly Switch theSwitch;
        private readonly ReachabilityState reachability;

        /// <summary>
        /// Gets the switch the report result is associated with.
        /// </summary>
        /// <returns>
        /// The switch the report result is associated with.
        /// </returns>
        public Switch Switch
        {
            get { return theSwitch; }
        }

        /// <summary>
        /// Gets the reachability state of the switch.
        /// </summary>
        /// <returns>
        /// The reachability state of the switch.
        /// </returns>
        public ReachabilityState Reachability
        {
            get { return reachability; }
        }

        /// <summary>
        /// No argument checks are made, so a null switch reaches event handlers unchanged.
        /// </summary>
        internal ReachabilityReportResultEventArgs(Switch theSwitch, ReachabilityState reachability)
        {
            this.theSwitch = theSwitch;
            this.reachability = reachability;
        }
    }

    /// <summary>
    /// Contains data for the report completed event.
    /// </summary>
    public class ReportCompletedEventArgs : EventArgs
    {
        private readonly Boolean cancelled;
        private readonly Int32 switchCount;
        /// <summary>
        /// Nothing here ensures this count stays at or below the switch count; it is passed on
        /// exactly as the report supplied it.
        /// </summary>
        private readonly Int32 processedSwitchCount;
        private readonly Int32 totalPorts;
        private readonly DateTime timeStarted;
        private readonly DateTime timeEnded;
        /// <summary>
        /// An opaque object handed back to whoever started the report, letting handlers match a
        /// completion to its request.
        /// </summary>
        private readonly Object state;

        /// <summary>
        /// Gets a value indicating whether the report was cancelled.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the report was cancelled; otherwise, <see langword="false"/>.
        /// </returns>
        public Boolean Cancelled
        {
            get { return cancelled; }
        }

        /// <summary>
        /// Gets the number of switches contained in the report.
        /// </summary>
        /// <returns>
        /// The number of switches contained in the report.
        /// </returns>
        public Int32 SwitchCount
        {
            get { return switchCount; }
        }

        /// <summary>
        /// Gets the number of switches that were processed before the report was completed. This number might be lower than <see cref="SwitchCount"/>, for example if the report was cancelled.
        /// </summary>
        /// <returns>
        /// The number of switches that were processed before the report was completed.
        /// </returns>
        public Int32 ProcessedSwitchCount
        {
            get { return processedSwitchCount; }
        }

        /// <summary>
        /// Gets the total number of ports contained in the report.
        /// </summary>
        /// <returns>
        /// The total number of ports contained in the report.
        /// </returns>
        public Int32 TotalPorts
        {
            get { return totalPorts; }
        }

        /// <summary>
        /// Gets the time at which the report was started.
        /// </summary>
        /// <returns>
        /// The time at which the report was started.
        /// </returns>
        public DateTime TimeStarted
        {
            get { return timeStarted; }
        }

        /// <summary>
        /// Gets the time at which the report was completed, either by the worker thread completing or the task being cancelled.
        /// </summary>
        /// <returns>
        /// The time at which the report was completed, either by the worker thread completing or the task being cancelled.
        /// </returns>
        public DateTime TimeEnded
        {
            get { return timeEnded; }
        }

        /// <summary>
        /// Gets the time the report took to complete.
        /// </summary>
        /// <returns>
        /// The time the report took to complete.
        /// </returns>
        public TimeSpan ReportDuration
        {
            // The duration is computed on every read rather than stored, so it always agrees with
            // the two timestamps; it is negative if the end time precedes the start.
            get { return timeEnded - timeStarted; }
        }

        /// <summary>
        /// Gets a user-supplied state object associated with the report.
        /// </summary>
        /// <returns>
        /// A user-supplied state object associated with the report.
        /// </returns>
        public Object State
        {
            get { return state; }
        }

        /// <summary>
        /// Values are stored without validation, so counts may be negative and the end time may
        /// precede the start time.
        /// </summary>
        internal ReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, Int32 totalPorts, DateTime timeStarted, DateTime timeEnded, Object state)
        {
            this.cancelled = cancelled;
            this.switchCount = switchCount;
            this.processedSwitchCount = processedSwitchCount;
            this.totalPorts = totalPorts;
            this.timeStarted = timeStarted;
            this.timeEnded = timeEnded;
            this.state = state;
        }

        /// <summary>
        /// Copies every field from the Reports-layer event so the screens depend only on
        /// Presentation types; the state object is passed on by reference, not cloned.
        /// </summary>
        internal ReportCompletedEventArgs(SyveBex.CiscoSwitchHealthMonitor.Reports.ReportCompletedEventArgs e)
            : this(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.TotalPorts, e.TimeStarted, e.TimeEnded, e.State)
        { }
    }

    /// <summary>
    /// Contains data for the reachability report completed event.
    /// </summary>
    public sealed class ReachabilityReportCompletedEventArgs : ReportCompletedEventArgs
    {
        /// <summary>
        /// These two counts are kept separate, so one switch can add to both if both checks failed.
        /// </summary>
        private readonly Int32 snmpFailures;
        private readonly Int32 icmpFailures;

        /// <summary>
        /// Gets the number of switches in the report for which SNMP was unreachable.
        /// </summary>
        /// <returns>
        /// The number of switches in the report for which SNMP was unreachable.
        /// </returns>
        public Int32 SnmpFailures
        {
            get { return snmpFailures; }
        }

        /// <summary>
        /// Gets the number of switches in the report for which ICMP was unreachable.
        /// </summary>
        /// <returns>
        /// The number of switches in the report for which ICMP was unreachable.
        /// </returns>
        public Int32 IcmpFailures
        {
            get { return icmpFailures; }
        }

        internal ReachabilityReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, Int32 snmpFailures, Int32 icmpFailures, DateTime timeStarted, DateTime timeEnded, Object state)
            : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
        {
            this.snmpFailures = snmpFailures;
            this.icmpFailures = icmpFailures;
        }

        /// <summary>
        /// Maps the Reports-layer event field by field; the failure counts come from the source and
        /// are not recomputed here.
        /// </summary>
        internal ReachabilityReportCompletedEventArgs(SyveBex.CiscoSwitchHealthMonitor.Reports.ReachabilityReportCompletedEventArgs e)
            : this(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.SnmpFailures, e.IcmpFailures, e.TimeStarted, e.TimeEnded, e.State)
        { }
    }

    #endregion

    #region Data
    /// <summary>
    /// Contains data for events in which one or more switches are affected.
    /// </summary>
    public class PresentationEventArgs : EventArgs
    {
        internal PresentationEventArgs()
        { }

        /// <summary>
        /// Gets an empty <see cref="PresentationEventArgs"/> object. This field is read-only.
        /// </summary>
        /// <returns>
        /// An empty <see cref="PresentationEventArgs"/> object.
        /// </returns>
        /// <seealso cref="PresentationEventArgs"/>
        /// <exclude/>
        public static PresentationEventArgs Empty = new PresentationEventArgs();
    }

    /// <summary>
    /// Contains data for events in which one or more switches are affected.
    /// </summary>
    public sealed class SwitchEventArgs : PresentationEventArgs
    {
        private readonly IEnumerable<SwitchData> switches;

        /// <summary>
        /// Gets the switches affected by the event.
        /// </summary>
        public IEnumerable<SwitchData> Switches
        {
            get { return switches; }
        }

        /// <summary>
        /// The sequence is stored as given, not copied, so later changes to it or deferred
        /// evaluation are visible to handlers; a null sequence is accepted.
        /// </summary>
        internal SwitchEventArgs(IEnumerable<SwitchData> switchesAffected)
        {
            switches = switchesAffected;
        }
    }
    #endregion

    /// <summary>
    /// Contains data for the ErrDisable report result received event.
    /// </summary>
    public sealed class ErrDisableReportResultReceivedEventArgs : EventArgs
    {
        private readonly Switch theSwitch;
        private readonly Boolean errDisableState;
        private readonly String port;

        /// <summary>
        /// Gets the switch this report result is associated with.
        /// </summary>
        /// <returns>
        /// The switch this report result is associated with.
        /// </returns>
        public Switch Switch
        {
            get { return theSwitch; }
        }

        /// <summary>
        /// Gets a value indicating whether the switch is in an ErrDisabled state.
        /// </summary>
        /// <returns>
        /// <see langword="true"/> if the switch is in an ErrDisabled state; otherwise, <see langword="false"/>.
        /// </returns>
        public Boolean ErrDisableState
        {
            get { return errDisableState; }
        }

        /// <summary>
        /// Gets the port on this switch this report result is associated with.
        /// </summary>
        /// <returns>
        /// The port on this switch this report result is associated with.
        /// </returns>
        public String Port
        {
            get { return port; }
        }

        /// <summary>
        /// The parameter order is switch, port, state, which differs from the field declaration
        /// order, so positional callers must follow this signature.
        /// </summary>
        internal ErrDisableReportResultReceivedEventArgs(Switch theSwitch, String port, Boolean errDisableState)
        {
            this.theSwitch = theSwitch;
            this.port = port;
            this.errDisableState = errDisableState;
        }

        /// <summary>
        /// Forwards the switch object itself, not a SwitchData wrapper, so handlers see the
        /// Reports-layer switch.
        /// </summary>
        internal ErrDisableReportResultReceivedEventArgs(SyveBex.CiscoSwitchHealthMonitor.Reports.ErrDisableReportResultReceivedEventArgs e)
            : this(e.Switch, e.Port, e.ErrDisableState)
        { }
    }

    /// <summary>
    /// Contains data for the IP search report completed event.
    /// </summary>
    public sealed class IPSearchReportCompletedEventArgs : ReportCompletedEventArgs
    {
        private readonly IPAddress searchIP;

        /// <summary>
        /// Gets an IP address that the search is based upon.
        /// </summary>
        /// <returns>
        /// An IP address that the search is based upon.
        /// </returns>
        public IPAddress SearchIP
        {
            get { return searchIP; }
        }

        internal IPSearchReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, DateTime timeStarted, DateTime timeEnded, IPAddress searchIP, Object state)
            : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
        {
            this.searchIP = searchIP;
        }

        internal IPSearchReportCompletedEventArgs(SyveBex.CiscoSwitchHealthMonitor.Reports.IPSearchReportCompletedEventArgs e)
            : this(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.TimeStarted, e.TimeEnded, e.IPAddress, e.State)
        { }
    }
}

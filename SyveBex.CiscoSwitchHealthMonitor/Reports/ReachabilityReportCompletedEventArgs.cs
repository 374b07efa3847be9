/*
 * Completion data for a reachability report; it keeps SNMP and ICMP failure counts alongside the
 * base fields.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;

    public sealed class ReachabilityReportCompletedEventArgs : ReportCompletedEventArgs
    {
        private readonly Int32 snmpFailures;
        private readonly Int32 icmpFailures;

        public Int32 SnmpFailures
        {
            get { return snmpFailures; }
        }

        public Int32 IcmpFailures
        {
            get { return icmpFailures; }
        }

        /// <summary>
        /// The base port-count argument is passed 0, and the two failure counts are stored only in
        /// this class.
        /// </summary>
        internal ReachabilityReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, Int32 snmpFailures, Int32 icmpFailures, DateTime timeStarted, DateTime timeEnded, Object state)
        : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
        {
            this.snmpFailures = snmpFailures;
            this.icmpFailures = icmpFailures;
        }
    }
}

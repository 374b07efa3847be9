/*
 * Completion data for port-based reports; it adds separate switch-level and port-level failure
 * counts to the base fields.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using SyveBex.NetflowAnalyser.Snmp;

    public sealed class PortBasedReportCompletedEventArgs : ReportCompletedEventArgs
    {
        private readonly Int32 switchLevelFailures;
        private readonly Int32 portLevelFailures;

        public Int32 SwitchLevelFailures
        {
            get { return switchLevelFailures; }
        }

        public Int32 PortLevelFailures
        {
            get { return portLevelFailures; }
        }

        /// <summary>
        /// The two failure counts come between the switch counts and ports here, which differs from
        /// the base order. Only ports is forwarded to the base, and the failure counts are stored
        /// in this class.
        /// </summary>
        internal PortBasedReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, Int32 switchLevelFailures, Int32 portLevelFailures, Int32 ports, DateTime timeStarted, DateTime timeEnded, Object state)
        : base(cancelled, switchCount, processedSwitchCount, ports, timeStarted, timeEnded, state)
        {
            this.switchLevelFailures = switchLevelFailures;
            this.portLevelFailures = portLevelFailures;
        }
    }
}

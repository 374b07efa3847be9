/*
 * A per-switch result holding three fault counts named by severity: catastrophic, critical and
 * high. All three are 64-bit values set once in the internal constructor.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;

    public sealed class SystemFaultsReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly Int64 catastrophicFaults;
        private readonly Int64 criticalFaults;
        private readonly Int64 highFaults;

        public Int64 CatastrophicFaults
        {
            get { return catastrophicFaults; }
        }

        public Int64 CriticalFaults
        {
            get { return criticalFaults; }
        }

        public Int64 HighFaults
        {
            get { return highFaults; }
        }

        /// <summary>
        /// Arguments are stored as given with no range check, unlike the CPU and up-time result
        /// types, which declare invariants.
        /// </summary>
        internal SystemFaultsReportResultReceivedEventArgs(Switch theSwitch, Int64 catastrophicFaults, Int64 criticalFaults, Int64 highFaults)
        : base(theSwitch)
        {
            this.catastrophicFaults = catastrophicFaults;
            this.criticalFaults = criticalFaults;
            this.highFaults = highFaults;
        }
    }
}

/*
 * A per-switch result carrying the up-time value from UpTimeReport, which may be null.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Diagnostics.Contracts;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;

    public sealed class UpTimeReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly Int32? upTime;

        private void ObjectInvariant()
        {
            // Null means the reply value was not an integer; any other value must be non-negative.
            Contract.Invariant(upTime == null || upTime >= 0);
        }

        public Int32? UpTime
        {
            get { return upTime; }
        }

        internal UpTimeReportResultReceivedEventArgs(Switch theSwitch, Int32? upTime)
        : base(theSwitch)
        {
            this.upTime = upTime;
        }
    }
}

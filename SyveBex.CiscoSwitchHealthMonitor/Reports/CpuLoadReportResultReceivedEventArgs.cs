/*
 * Carries one switch's average CPU load, as produced by CpuLoadReport.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Diagnostics.Contracts;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;

    public sealed class CpuLoadReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly Int32 averageLoad;

        private void ObjectInvariant()
        {
            // CpuLoadReport keeps only samples of at most 100 and reports 0 when it has none,
            // which fits this stated 0 to 100 range.
            Contract.Invariant(averageLoad >= 0 && averageLoad <= 100);
        }

        public Int32 AverageLoad
        {
            get { return averageLoad; }
        }

        internal CpuLoadReportResultReceivedEventArgs(Switch theSwitch, Int32 averageLoad)
        : base(theSwitch)
        {
            this.averageLoad = averageLoad;
        }
    }
}

using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a RAM Usage report result.</summary>
    public sealed class RamUsageReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Values are in whatever unit the report returned. Both are unsigned, so neither can be
        /// negative.
        /// </summary>
        private readonly Switch theSwitch;
        private readonly uint usedRam;
        private readonly uint totalRam;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }
        /// <summary>
        /// Nothing enforces UsedRam &lt;= TotalRam. For example, 256 of 1024 gives 25%, but a
        /// caller dividing by TotalRam must guard against 0.
        /// </summary>
        public uint UsedRam { get { return usedRam; } }
        public uint TotalRam { get { return totalRam; } }

        /// <summary>Initialises a new instance of the <see cref="RamUsageReportResultEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        internal RamUsageReportResultEventArgs(Switch theSwitch, uint usedRam, uint totalRam)
        {
            // Stored as given, with no check between the two values.
            this.theSwitch = theSwitch;
            this.usedRam = usedRam;
            this.totalRam = totalRam;
        }

        /// <summary>Initialises a new instance of the <see cref="RamUsageReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal RamUsageReportResultEventArgs(RamUsageReportResultReceivedEventArgs e)
            : this(e.Switch, e.UsedRam, e.TotalRam)
        {
        }
    }
}

using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a CpuLoad report result.</summary>
    public sealed class CpuLoadReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so the value seen by handlers is the one the report delivered.
        /// </summary>
        private readonly Switch theSwitch;
        private readonly int averageLoad;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }
        /// <summary>
        /// A plain int with no range check here. Any clamping or formatting as a percentage is up
        /// to the caller.
        /// </summary>
        public int AverageLoad { get { return averageLoad; } }

        /// <summary>Initialises a new instance of the <see cref="CpuLoadReportResultEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        internal CpuLoadReportResultEventArgs(Switch theSwitch, int averageLoad)
        {
            // Stored as given. A null switch is not rejected.
            this.theSwitch = theSwitch;
            this.averageLoad = averageLoad;
        }

        /// <summary>Initialises a new instance of the <see cref="CpuLoadReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal CpuLoadReportResultEventArgs(CpuLoadReportResultReceivedEventArgs e)
            : this(e.Switch, e.AverageLoad)
        {
        }
    }
}

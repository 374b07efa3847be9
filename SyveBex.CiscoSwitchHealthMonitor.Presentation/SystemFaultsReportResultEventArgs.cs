using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a SystemFaults report result.</summary>
    public sealed class SystemFaultsReportResultEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// The counts are long, so large totals do not overflow.
        /// </summary>
        private readonly long catastrophicFaults;
        private readonly long criticalFaults;
        private readonly long highFaults;

        /// <summary>The results of a <see cref="SystemFaultsReport"/>.</summary>
        public long CatastrophicFaults { get { return catastrophicFaults; } }
        /// <summary>
        /// The three counts are separate severities and are not summed here. A caller wanting a
        /// total must add all three.
        /// </summary>
        public long CriticalFaults { get { return criticalFaults; } }
        public long HighFaults { get { return highFaults; } }

        /// <summary>Initialises a new instance of the <see cref="SystemFaultsReportResultEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        /// <param name="catastrophicFaults">The number of catastrophic faults.</param>
        /// <param name="criticalFaults">The number of critical faults.</param>
        /// <param name="highFaults">The number of high faults.</param>
        internal SystemFaultsReportResultEventArgs(Switch theSwitch, long catastrophicFaults, long criticalFaults, long highFaults)
            : base(theSwitch)
        {
            // Stored as given. Negative values are not rejected.
            this.catastrophicFaults = catastrophicFaults;
            this.criticalFaults = criticalFaults;
            this.highFaults = highFaults;
        }

        /// <summary>Initialises a new instance of the <see cref="SystemFaultsReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="SystemFaultsReport"/>.</param>
        internal SystemFaultsReportResultEventArgs(SystemFaultsReportResultReceivedEventArgs e)
            : this(e.Switch, e.CatastrophicFaults, e.CriticalFaults, e.HighFaults)
        {
        }
    }
}

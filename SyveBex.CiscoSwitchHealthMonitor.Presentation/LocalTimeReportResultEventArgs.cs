using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a LocalTime report result.</summary>
    public sealed class LocalTimeReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly, so handlers cannot change the reported time.
        /// </summary>
        private readonly Switch theSwitch;
        private readonly DateTime localTime;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }
        /// <summary>
        /// The DateTime is kept as passed. Its Kind is whatever the report set; no time-zone
        /// conversion happens here.
        /// </summary>
        public DateTime LocalTime { get { return localTime; } }

        /// <summary>Initialises a new instance of the <see cref="LocalTimeReportResultEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        internal LocalTimeReportResultEventArgs(Switch theSwitch, DateTime localTime)
        {
            // A default DateTime is accepted without a check.
            this.theSwitch = theSwitch;
            this.localTime = localTime;
        }

        /// <summary>Initialises a new instance of the <see cref="LocalTimeReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal LocalTimeReportResultEventArgs(LocalTimeReportResultReceivedEventArgs e)
            : this(e.Switch, e.LocalTime)
        {
        }
    }
}

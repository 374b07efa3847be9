using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a report result.</summary>
    public abstract class ReportResultReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// Set once in the constructor. Derived result types rely on this base for the switch and
        /// hold only their own fields.
        /// </summary>
        private readonly Switch theSwitch;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }

        /// <summary>Initialises a new instance of the <see cref="ReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="switch">The switch that the report result corresponds to.</param>
        protected ReportResultReceivedEventArgs(Switch @switch)
        {
            // The switch is not checked for null.
            theSwitch = @switch;
        }
    }
}

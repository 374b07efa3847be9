using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about an Host Name report result.</summary>
    public sealed class HostNameReportResultReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// This class has the same name as the one in the Reports namespace. The copying
        /// constructor therefore names that type with its namespace.
        /// </summary>
        private readonly Switch theSwitch;
        private readonly string hostname;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }
        /// <summary>
        /// Stored as received, so it may be null or empty if the report supplied that.
        /// </summary>
        public string HostName { get { return hostname; } }

        /// <summary>Initialises a new instance of the <see cref="HostNameReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        /// <param name="hostname">The host name retrieved by the <see cref="Report"/></param>
        internal HostNameReportResultReceivedEventArgs(Switch theSwitch, string hostname)
        {
            // Nothing is checked here. A null switch is carried through to handlers unchanged.
            this.theSwitch = theSwitch;
            this.hostname = hostname;
        }

        /// <summary>Initialises a new instance of the <see cref="HostNameReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal HostNameReportResultReceivedEventArgs(Reports.HostNameReportResultReceivedEventArgs e)
            : this(e.Switch, e.HostName)
        {
        }
    }
}

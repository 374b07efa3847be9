using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a Duplex report result.</summary>
    public sealed class DuplexReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// The Reports namespace has a type with the same name. The copying constructor refers to
        /// it with its namespace to keep the two apart.
        /// </summary>
        private readonly DuplexState duplexState;
        private readonly string interfaceDescription;
        private readonly string interfaceAlias;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public DuplexState DuplexState { get { return duplexState; } }

        /// <summary>
        /// The description and the alias both identify the interface. The alias is kept separately
        /// because it may differ from the description or be empty.
        /// </summary>
        public string InterfaceDescription { get { return interfaceDescription; } }
        public string InterfaceAlias { get { return interfaceAlias; } }

        /// <summary>Initialises a new instance of the <see cref="DuplexReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        /// <param name="interfaceDescription">The interface that the report result corresponds to.</param>
        /// <param name="interfaceAlias">The interface alias that the report result corresponds to.</param>
        /// <param name="duplexState">The duplex state of the interface.</param>
        internal DuplexReportResultReceivedEventArgs(Switch theSwitch, string interfaceDescription, string interfaceAlias, DuplexState duplexState)
            : base(theSwitch)
        {
            // Stored exactly as given. No value is validated.
            this.interfaceDescription = interfaceDescription;
            this.interfaceAlias = interfaceAlias;
            this.duplexState = duplexState;
        }

        /// <summary>Initialises a new instance of the <see cref="DuplexReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal DuplexReportResultReceivedEventArgs(Reports.DuplexReportResultReceivedEventArgs e)
            : this(e.Switch, e.InterfaceDescription, e.InterfaceAlias, e.DuplexState)
        {
        }
    }
}

using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a Packet Error report result.</summary>
    public sealed class PacketErrorReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// Unsigned, so the count cannot be negative. It may cover one interface or several, per
        /// the parameter text.
        /// </summary>
        private readonly uint errorCount;
        private readonly string interfaceDescription;
        private readonly string interfaceAlias;
        
        /// <summary>The results of a <see cref="Report"/>.</summary>
        public uint ErrorCount { get { return errorCount; } }

        /// <summary>
        /// The Reports namespace has a type with the same name. The copying constructor refers to
        /// it with its namespace.
        /// </summary>
        public string InterfaceDescription { get { return interfaceDescription; } }
        public string InterfaceAlias { get { return interfaceAlias; } }

        /// <summary>Initialises a new instance of the <see cref="PacketErrorReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
		/// <param name="interfaceDescription">The interface that the report result corresponds to.</param>
		/// <param name="interfaceAlias">The interface alias that the report result corresponds to.</param>
        /// <param name="errorCount">The number of packet errors that have occurred on the interface(s).</param>
        internal PacketErrorReportResultReceivedEventArgs(Switch theSwitch, string interfaceDescription, string interfaceAlias, uint errorCount)
            : base(theSwitch)
        {
            // Stored exactly as passed. The interface strings may be null or empty.
            this.interfaceDescription = interfaceDescription;
            this.interfaceAlias = interfaceAlias;
            this.errorCount = errorCount;
        }

        /// <summary>Initialises a new instance of the <see cref="PacketErrorReportResultReceivedEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal PacketErrorReportResultReceivedEventArgs(Reports.PacketErrorReportResultReceivedEventArgs e)
            : this(e.Switch, e.InterfaceDescription, e.InterfaceAlias, e.ErrorCount)
        {
        }
    }
}

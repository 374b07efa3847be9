using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about an IPSearch report result.</summary>
    public sealed class IPSearchReportResultEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// Readonly result fields set only by the constructor.
        /// </summary>
        private readonly int vlan;
        private readonly string interfaceName;
        private readonly string interfaceAlias;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public int Vlan { get { return vlan; } }
        /// <summary>
        /// The interface name and the alias are kept apart because the alias may be empty or differ
        /// from the name.
        /// </summary>
        public string InterfaceName { get { return interfaceName; } }
        public string InterfaceAlias { get { return interfaceAlias; } }

        /// <summary>Initialises a new instance of the <see cref="IPSearchReportResultEventArgs"/> class.</summary>
        /// <param name="switch">The switch that the report result corresponds to.</param>
        internal IPSearchReportResultEventArgs(Switch @switch, int vlan, string interfaceName, string interfaceAlias)
            : base(@switch)
        {
            // Stored as given. Neither the VLAN nor the strings are checked.
            this.vlan = vlan;
            this.interfaceName = interfaceName;
            this.interfaceAlias = interfaceAlias;
        }

        /// <summary>Initialises a new instance of the <see cref="IPSearchReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal IPSearchReportResultEventArgs(IPSearchReportResultReceivedEventArgs e)
            : this(e.Switch, e.Vlan, e.InterfaceName, e.InterfaceAlias)
        {
        }
    }
}

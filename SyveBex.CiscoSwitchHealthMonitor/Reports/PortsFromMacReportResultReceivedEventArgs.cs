using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    /// <summary>
    /// Where a MAC address was found: the switch, VLAN and interface, with the interface's name and
    /// alias.
    /// </summary>
    public sealed class PortsFromMacReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly int vlan;
        private readonly string interfaceName;
        private readonly string interfaceAlias;

        public int Vlan
        {
            get
            {
                return this.vlan;
            }
        }
        public string InterfaceName
        {
            get
            {
                return this.interfaceName;
            }
        }
        public string InterfaceAlias
        {
            get
            {
                return this.interfaceAlias;
            }
        }
        internal PortsFromMacReportResultReceivedEventArgs(Switch @switch, int vlan, string interfaceName, string interfaceAlias) : base(@switch)
        {
            this.vlan = vlan;
            this.interfaceName = interfaceName;
            this.interfaceAlias = interfaceAlias;
        }
    }
}

/*
 * VTP VLAN states numbered one to four; PortsFromMacReport sends requests only for VLANs in the
 * Operational state.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    public enum VtpVlanState
    {
        // Version 1.3.6.1.4.1.9.9.46.1.3.1.1.2.1.1 = INTEGER: 1
        Operational = 1,
        // Version 1.3.6.1.4.1.9.9.46.1.3.1.1.2.1.2 = INTEGER: 2
        Suspended = 2,
        // Version 1.3.6.1.4.1.9.9.46.1.3.1.1.2.1.3 = INTEGER: 3
        MtuTooBigForDevice = 3,
        // Version 1.3.6.1.4.1.9.9.46.1.3.1.1.2.1.4 = INTEGER: 4
        MtuTooBigForTrunk = 4
    }
}

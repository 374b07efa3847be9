/*
 * Duplex states numbered from one, so zero matches no named member.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    public enum DuplexState
    {
        Half = 1,
        Full = 2,
        Disagree = 3,
        Auto = 4
    }
}

namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    // RFC 3635 - Definitions of Managed Objects for the Ethernet-like Interface Types
    public enum EtherLikeDuplexState
    {
        // 1
        Unknown = 1,
        // 2
        Half = 2,
        // 3
        Full = 3
    }
}

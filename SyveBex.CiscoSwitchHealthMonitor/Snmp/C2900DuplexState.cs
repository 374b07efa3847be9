namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    // 1.3.6.1.4.1.9.5.1.4.1.1.10
    public enum C2900DuplexState
    {
        // 1
        Full = 1,
        // 2
        Half = 2
    }
}

namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    /// <summary>
    /// ifOperStatus (IF-MIB, RFC 2863): the operational state of an interface.
    /// </summary>
    public enum IfOperStatus
    {
        Up = 1,
        Down = 2,
        Testing = 3,
        Unknown = 4,
        Dormant = 5,
        NotPresent = 6,
        LowerLayerDown = 7
    }
}

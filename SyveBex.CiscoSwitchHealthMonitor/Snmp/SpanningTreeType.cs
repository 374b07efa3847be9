namespace SyveBex.CiscoSwitchHealthMonitor.SNMP
{
    /// <summary>
    /// The integer values match the number returned at 1.3.6.1.4.1.9.9.13.1.5.1.3, so a raw value
    /// can be cast directly to this type.
    /// </summary>
    public enum SpanningTreeType
    {
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 1
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "pvst+"
        PvstPlus = 1,
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 2
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "mistp
        Mistp = 2,
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 3
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "mistp+pvst+"
        MistpPvstPlus = 3,
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 4
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "mst"
        Mst = 4,
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 5
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "rapid+pvst+"
        RapidPvstPlus = 5,
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.3 = INTEGER: 6
        // Version 1.3.6.1.4.1.9.9.13.1.5.1.2 = STRING: "unknown"
        Unknown = 6
    }
}

/*
 * Defines sixteen named report kinds as a single enum.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Members get implicit int values in declaration order, from ErrDisable as 0 to SystemFaults
    /// as 15, so inserting or reordering members renumbers them.
    /// </summary>
    public enum ReportType
    {
        ErrDisable,
        HalfDuplex,
        PacketError,
        Reachability,
        HostName,
        CpuLoad,
        RamUsage,
        Inventory,
        CdpNeighbours,
        UpTime,
        MacAddress,
        IPSearch,
        SpanningTreeType,
        LocalTime,
        DuplexMismatch,
        SystemFaults
    }
}

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Represents the reachability state of a <see cref="Data.NodeData">NodeData</see>.
    /// </summary>
    public enum ReachabilityState : byte
    {
        /// <summary>
        /// The reachability state has not yet been determined.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The NodeData can not be reached by pings or SNMP.
        /// </summary>
        Unreachable = 1,
        /// <summary>
        /// The NodeData can be reached by pings, but not SNMP.
        /// </summary>
        PingReachable = 2,
        /// <summary>
        /// The NodeData can be reached by SNMP, but not pings.
        /// </summary>
        SnmpReachable = 3,
        /// <summary>
        /// The NodeData can be reached by both pings and SNMP.
        /// </summary>
        Both = 4,
    }
}

/*
 * Byte-sized reachability states; Unknown is zero, so an unset value reads as Unknown.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public enum ReachabilityState : byte
    {
        Unknown         = 0,
        Unreachable     = 1,
        PingReachable   = 2,
        SnmpReachable   = 3,
        Both            = 4
    }
}

/*
 * A mutable holder for one cached CDP neighbour row. Every property is nullable or a reference
 * type, so a field that is never set stays null.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
    using System;

    internal sealed class CdpCacheEntry
    {
        public Int32? CdpCacheIfIndex { get; set; }
        public CiscoNetworkProtocol? CdpCacheAddressType { get; set; }
        public Byte[] CdpCacheAddress { get; set; }
        public String CdpCacheDevicePort { get; set; }
        public String CdpCacheSysName { get; set; }
        public String CdpCacheDeviceId { get; set; }
        public String CdpCachePlatform { get; set; }
    }
}

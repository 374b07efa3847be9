/*
 * Holds the dotted OID strings the monitor queries and turns numeric OIDs into readable names. The
 * static constructor builds a prefix tree from a set of registered OIDs. GetOidName replaces the
 * longest registered prefix of an OID with that prefix's name and keeps the remaining components
 * as numbers. A separate dictionary maps OID strings to local names that are supplied at run time
 * through AddOid and read back with GetLocalName.
 */
using System.Collections.Generic;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
	public static class SnmpOids
	{
		internal const string Hostname = "1.3.6.1.2.1.1.5";
		internal const string PortDuplex = "1.3.6.1.4.1.9.5.1.4.1.1.10";
		internal const string EtherLikePortDuplex = "1.3.6.1.2.1.10.7.2.1.19";
		internal const string C2900PortDuplexStatus = "1.3.6.1.4.1.9.9.87.1.4.1.1.32";
		internal const string PortStatus = "1.3.6.1.4.1.9.5.1.4.1.1.23";
		internal const string PortIfIndex = "1.3.6.1.4.1.9.5.1.4.1.1.11";
		internal const string C2900PortIfIndex = "1.3.6.1.4.1.9.9.87.1.4.1.1.25";
		internal const string InterfaceIndex = "1.3.6.1.2.1.2.2.1.1";
		internal const string InterfaceDescription = "1.3.6.1.2.1.2.2.1.2"; //ifDesc, gives port name and speed
		internal const string InterfaceOperationalState = "1.3.6.1.2.1.2.2.1.8"; //ifOperStatus, gives ifindex x up/down
		internal const string InterfaceInboundErrors = "1.3.6.1.2.1.2.2.1.14"; //ifIn Errors, guess what it does
		internal const string InterfaceOutboundErrors = "1.3.6.1.2.1.2.2.1.20"; //ifOut Errors, .. ditto

		internal const string InterfaceName = "1.3.6.1.2.1.31.1.1.1.1";

		internal const string InterfaceAlias = "1.3.6.1.2.1.31.1.1.1.18";

		internal const string CpuTotal5MinRev = "1.3.6.1.4.1.9.9.109.1.1.1.1.8"; //CPMCPUTotal.5Min.Rev, CPU in use over the last 5 mins
		internal const string CpuMemoryUsed = "1.3.6.1.4.1.9.9.109.1.1.1.1.12";
		internal const string CpuMemoryFree = "1.3.6.1.4.1.9.9.109.1.1.1.1.13";

		internal const string MemoryPoolUsed = "1.3.6.1.4.1.9.9.48.1.1.1.5";
		internal const string MemoryPoolFree = "1.3.6.1.4.1.9.9.48.1.1.1.6";

		internal const string SysDesc = "1.3.6.1.2.1.1.1.0"; //1.3.6.1.2.1.1.1.0 - sysDesc - describes the device (eg c2960-lanbase) 
		internal const string SysObjectId = "1.3.6.1.2.1.1.2.0"; //1.3.6.1.2.1.1.2.0 - sysOID - more detail on that (eg c2960-lanbase-M) 
		internal const string EntPhysicalDescr = "1.3.6.1.2.1.47.1.1.1.1.2";

		internal const string EntPhysicalModelName = "1.3.6.1.2.1.47.1.1.1.1.13";
		#region CDP

		internal const string CdpCacheTable = "1.3.6.1.4.1.9.9.23.1.2.1";
		internal const string CdpCacheIfIndex = "1.3.6.1.4.1.9.9.23.1.2.1.1.1"; // Ifindex of the interface on which the CDP information was recieved
		internal const string CdpCacheDuplex = "1.3.6.1.4.1.9.9.23.1.2.1.1.12"; // Duplex settings advertised by attached device in CDP - Notalways supported
		internal const string CdpCacheSysName = "1.3.6.1.4.1.9.9.23.1.2.1.1.17"; // System Name of attached device
		internal const string CdpCacheAddressType = "1.3.6.1.4.1.9.9.23.1.2.1.1.3"; // Does the attached device have an IP Address.  1 = true, 2 = false
		internal const string CdpCacheAddress = "1.3.6.1.4.1.9.9.23.1.2.1.1.4"; // Equipment's IP Address
		internal const string CdpCacheDeviceId = "1.3.6.1.4.1.9.9.23.1.2.1.1.6"; // Chassis MAC address of the Equipment 
		internal const string CdpCacheDevicePort = "1.3.6.1.4.1.9.9.23.1.2.1.1.7"; // Physical port which the device is connected on
		internal const string CdpCachePlatform = "1.3.6.1.4.1.9.9.23.1.2.1.1.8"; // Vendor

		#endregion //CDP

		
		internal const string SnmpEngineTime = "1.3.6.1.6.3.10.2.1.3";

		internal const string VtpVlanState = "1.3.6.1.4.1.9.9.46.1.3.1.1.2";

		internal const string Dot1dTpFdbPort = "1.3.6.1.2.1.17.4.3.1.2";
		internal const string Dot1dBasePortIfIndex = "1.3.6.1.2.1.17.1.4.1.2";

		internal const string IPNetToPhysicalPhysAddress = "1.3.6.1.2.1.4.35.1.4";
		internal const string IPNetToMediaPhysAddress = "1.3.6.1.2.1.4.22.1.2";
		internal const string StpxSpanningTreeType = "1.3.6.1.4.1.9.9.82.1.6.1";

		/// <summary>
		/// Root of the prefix tree; each level below it stands for one numeric OID component, and
		/// only OIDs passed to AddOidNode get named branches.
		/// </summary>
		private static readonly OidNode RootNode;

		internal const string CntpSysClock = "1.3.6.1.4.1.9.9.168.1.1.10";

		internal const string CiscoHealthMonitorCatastrophicFaults = "1.3.6.1.4.1.9.9.243.1.1.1.6";
		internal const string CiscoHealthMonitorCriticalFaults = "1.3.6.1.4.1.9.9.243.1.1.1.7";
		internal const string CiscoHealthMonitorHighSeverityFaults = "1.3.6.1.4.1.9.9.243.1.1.1.8";

		/// <summary>
		/// Filled only by AddOid and separate from the prefix tree, so GetOidName never consults
		/// it.
		/// </summary>
		private static readonly IDictionary<string, string> OidNameMapping;

		static SnmpOids()
		{
			// RootNode must exist before the AddOidNode calls below, because each of them adds a
			// branch beneath it.
			OidNameMapping = new Dictionary<string, string>();
			RootNode = new OidNode(string.Empty);
			// Constants not registered here, such as InterfaceName or the CDP columns, get no name
			// from GetOidName and come back as plain dotted numbers.
			AddOidNode(Hostname, "sysName");
			AddOidNode(PortDuplex, "portDuplex");
			AddOidNode(EtherLikePortDuplex, "dot3StatsDuplexStatus");
			AddOidNode(C2900PortDuplexStatus, "c2900PortDuplexStatus");
			//1.3.6.1.4.1.9.5.1.4.1.1.23 - portAdditionalOperStatus - crucial for telling us what's wrong with the port - mainly for errdisable though
			AddOidNode(PortStatus, "portAdditionalOperStatus");
			AddOidNode(InterfaceIndex, "ifIndex");
			AddOidNode(InterfaceDescription, "ifDesc");
			AddOidNode(InterfaceOperationalState, "ifOperStatus");
			AddOidNode(InterfaceInboundErrors, "ifInErrors");
			AddOidNode(InterfaceOutboundErrors, "ifOutErrors");

			AddOidNode(CpuTotal5MinRev, "cpmCPUTotal5minRev");
			AddOidNode(CpuMemoryUsed, "cpmCPUMemoryUsed");
			AddOidNode(CpuMemoryFree, "cpmCPUMemoryFree");

			AddOidNode(MemoryPoolUsed, "ciscoMemoryPoolUsed");
			AddOidNode(MemoryPoolFree, "ciscoMemoryPoolFree");
			AddOidNode(SysDesc, "sysDescr");
			AddOidNode(SysObjectId, "sysObjectID");
			AddOidNode(EntPhysicalDescr, "entPhysicalDescr");
		}

		/// <summary>
		/// Parses the dotted string into its numeric components and adds them as a path under the
		/// root, starting at component 0, with the name attached to that path.
		/// </summary>
		private static void AddOidNode(string oid, string name)
		{
			AsnObjectIdentifier objectIdentifier = new AsnObjectIdentifier(oid);
			RootNode.AddChild(objectIdentifier.Value, 0, name);
		}

		public static string GetOidName(string oid)
		{
			return GetOidName(new AsnObjectIdentifier(oid));
		}
		/// <summary>
		/// Example: the PortStatus OID followed by ".1.5" walks down to the node added for
		/// PortStatus, finds no child for 1, and returns "portAdditionalOperStatus.1.5".
		/// </summary>
		public static string GetOidName(AsnObjectIdentifier oid)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			OidNode node = RootNode;
			int i;
			for (i = 0; i < oid.Value.Length; i++)
			{
				// A missing child ends the match, leaving i at the first component that was not
				// matched.
				OidNode child = node[oid.Value[i]];
				if (child == null)
				{
					break;
				}
				node = child;
			}
			sb.Append(node.Name);
			// Appends every component from the first unmatched one onward, each preceded by a dot.
			for (; i < oid.Value.Length; i++)
			{
				sb.Append(".");
				sb.Append(oid.Value[i]);
			}
			return sb.ToString();
		}
		/// <summary>
		/// The first name added for an OID wins; adding the same OID again leaves the earlier name
		/// in place.
		/// </summary>
		public static void AddOid(string oid, string localName)
		{
			if (!OidNameMapping.ContainsKey(oid))
			{
				OidNameMapping.Add(oid, localName);
			}
		}

		/// <summary>
		/// An unknown OID yields string.Empty rather than an exception.
		/// </summary>
		public static string GetLocalName(string oid)
		{
			string result;
			if (OidNameMapping.TryGetValue(oid, out result))
			{
				return result;
			}
			return string.Empty;
		}
	}
}

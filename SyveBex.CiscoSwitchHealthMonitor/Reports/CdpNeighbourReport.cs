namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Net;
	using SyveBex.CiscoSwitchHealthMonitor.Nodes;
	using SyveBex.CiscoSwitchHealthMonitor.Snmp;
	using SyveBex.NetflowAnalyser.Snmp;

	/// <summary>
	/// Lists CDP neighbours for a given router.
	/// </summary>
	public sealed class CdpNeighbourReport : Report {
		/// <summary>
		/// The cached CDP info for each switch in the collection.
		/// </summary>
		private readonly IDictionary<Switch, SwitchCdpInfo> switchCdpInfo;

		/// <summary>
		/// Initialises a new instance of the CdpNeighbourReport.
		/// </summary>
		/// <param name="snmpSender">An SNMP sender to use to make the SNMP calls.</param>
		public CdpNeighbourReport(SnmpSender snmpSender) : base(snmpSender) {
			this.switchCdpInfo = new Dictionary<Switch, SwitchCdpInfo>();
		}

		/// <summary>Gets a description of the report.</summary>
		public override string Name {
			get { return "CDP neighbour"; }
		}

		/// <summary>Sends the SNMP requests needed to determine the return value.</summary>
		protected override void RunInternal(IEnumerable<Switch> switches) {
			// Clears data from any earlier run so that entries from two runs never mix.
			this.switchCdpInfo.Clear();
			this.RequestInterfaceNames(switches);
		}

		/// <summary>Raised when the interface names have been received for a switch.</summary>
		/// <param name="switch">The <see cref="Switch"/> for which the interface names have been received.</param>
		/// <param name="success">A value indicating whether the interface names were successfully received.</param>
		protected override void InterfaceNamesReceived(Switch @switch, bool success) {
			if (success) {
				// The first three bindings are scalar starting points and are non-repeaters,
				// taking one next value each; only the CDP cache table repeats, up to 50 rows.
				var pdu = new GetBulkRequestPdu(3, 50);
				pdu.VariableBindings.Add(new VariableBinding(SnmpOids.Hostname));
				pdu.VariableBindings.Add(new VariableBinding(new AsnObjectIdentifier(SnmpOids.EntPhysicalModelName + ".1")));
				pdu.VariableBindings.Add(new VariableBinding(new AsnObjectIdentifier(SnmpOids.EntPhysicalDescr + ".1")));
				pdu.VariableBindings.Add(new VariableBinding(SnmpOids.CdpCacheTable));
				this.SendRequest(@switch, pdu);
			} else {
				// A switch whose interface names could not be read is finished at once, with
				// nothing reported for it.
				this.SwitchComplete(@switch);
			}
		}

		/// <summary>Handles SNMP results.</summary>
		/// <param name="e">The event details.</param>
		protected override void SnmpResultReceived(SnmpResponseEventArgs e) {
			// An empty reply is treated like an error, because the paging below needs a last
			// binding.
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError || e.Reply.Pdu.VariableBindings.Count == 0) {
				// Return and report nothing
				this.SwitchComplete(e.Switch);
				return;
			}

			SwitchCdpInfo switchCdpInfo = this.GetOrCreateSwitchCdpInfo(e.Switch);
			// Only the first reply starts with sysName; its next two bindings are the hardware
			// entity starting points, which fall outside their columns on a switch with fewer
			// than two entity rows.
			bool firstReply = e.Reply.Pdu.VariableBindings[0].Name.Matches(SnmpOids.Hostname);
			foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings) {
				if (binding.Value is SnmpV2Error) {
					continue;
				}

				if (binding.Name.Matches(SnmpOids.Hostname)) {
					// Get the hostname
					switchCdpInfo.Hostname = GetHostname(binding);
				}
				else if (binding.Name.Matches(SnmpOids.EntPhysicalModelName)) {
					// Get the hardware platform information
					string platform = GetString(binding);
					// Only a non-empty value is kept, so the fallback below can still fill in the
					// platform.
					if (!string.IsNullOrEmpty(platform)) {
						switchCdpInfo.HardwarePlatform = platform;
					}
				}
				else if (binding.Name.Matches(SnmpOids.EntPhysicalDescr)) {
					// Sometimes the hardware platform isn't in 1.3.6.1.2.1.47.1.1.1.1.13
					if (string.IsNullOrEmpty(switchCdpInfo.HardwarePlatform)) {
						switchCdpInfo.HardwarePlatform = GetString(binding);
					}
				}
				else if (binding.Name.Matches(SnmpOids.CdpCacheTable)) {
					// Search through CDP cache table, the cache value for a particular binding is in the name after
					// 1.3.6.1.4.1.9.9.23.1.2.1, the field id is in the next id after that, and the index follows.
					CdpCacheEntry cacheEntry = switchCdpInfo.GetOrCreateCacheEntry(binding.Name.Value[binding.Name.Value.Length - 1]);
					cacheEntry.CdpCacheIfIndex = binding.Name.Value[binding.Name.Value.Length - 2];
					if (binding.Name.Matches(SnmpOids.CdpCacheAddressType)) {
						cacheEntry.CdpCacheAddressType = GetAddressType(binding);
					} else if (binding.Name.Matches(SnmpOids.CdpCacheAddress)) {
						cacheEntry.CdpCacheAddress = GetAddress(binding);
					} else if (binding.Name.Matches(SnmpOids.CdpCacheDevicePort)) {
						cacheEntry.CdpCacheDevicePort = GetPort(binding);
					} else if (binding.Name.Matches(SnmpOids.CdpCacheSysName)) {
						cacheEntry.CdpCacheSysName = GetSysName(binding);
					} else if (binding.Name.Matches(SnmpOids.CdpCacheDeviceId)) {
						cacheEntry.CdpCacheDeviceId = GetSysName(binding);
					} else if (binding.Name.Matches(SnmpOids.CdpCachePlatform)) {
						cacheEntry.CdpCachePlatform = GetString(binding);
					}
				} else if (firstReply && e.Reply.Pdu.VariableBindings.IndexOf(binding) < 3) {
					// A hardware entity starting point outside its column gives no platform.
				} else {
					// Reached the end of the requested data, print out the cached enries and return
					foreach (CdpCacheEntry cacheEntry in switchCdpInfo.CacheEntries.Values) {
						if (IsCacheEntryComplete(cacheEntry)) {
							this.ProcessNeighbourInfo(switchCdpInfo, cacheEntry);
						}
					}

					this.SwitchComplete(e.Switch);
					return;
				}
			}

			// Continues the walk from the last name received, 30 rows at a time, until the table
			// is left.
			VariableBinding lastBinding = e.Reply.Pdu.VariableBindings.Last();
			var pdu = new GetBulkRequestPdu(0, 30);
			pdu.VariableBindings.Add(new VariableBinding(lastBinding.Name));
			this.SendRequest(e.Switch, pdu);
		}

		/// <summary>Cancels the report.</summary>
		protected override void CancelInternal() {
		}

		/// <summary>
		/// Gets the network protocol in a variable binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the network protocol.</param>
		/// <returns>A <see cref="Nullable{T}"/> which contains the network protocol, but no value if the binding
		/// did not contain a valid network protocol.</returns>
		private static CiscoNetworkProtocol? GetAddressType(VariableBinding binding) {
			var numeric = binding.Value as AsnInteger;
			if (numeric != null) {
				int value = numeric.Value;
				// Values that are not defined in the enum give null, so the entry is never treated
				// as complete.
				if (Enum.IsDefined(typeof(CiscoNetworkProtocol), value)) {
					return (CiscoNetworkProtocol)value;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the IP address from a variable binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the IP address.</param>
		/// <returns>An array which contains the IP address.</returns>
		private static byte[] GetAddress(VariableBinding binding) {
			byte[] addressBytes = GetStringEncodedBytes(binding);
			// Only 4-byte addresses are accepted; anything else gives null, so entries that are
			// not IPv4 are not reported.
			if (addressBytes == null || addressBytes.Length != 4) {
				return null;
			}

			return addressBytes;
		}

		/// <summary>
		/// Gets the ASCII interface name from a variable binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the interface name.</param>
		/// <returns>A <see cref="string"/> which contains the device port.</returns>
		private static string GetPort(VariableBinding binding) {			
			return GetString(binding);
		}

		/// <summary>
		/// Gets the sys name from an octet string binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the name.</param>
		/// <returns>A <see cref="string"/> which contains the sys name.</returns>
		private static string GetSysName(VariableBinding binding) {
			string sysName = GetString(binding);
			if (sysName != null) {
				// Remove whitespace
				sysName = sysName.Trim();
			}

			return sysName;
		}

		/// <summary>
		/// Gets the hostname from an octet string binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the name.</param>
		/// <returns>A <see cref="string"/> which contains the hostname.</returns>
		private static string GetHostname(VariableBinding binding) {
			string hostname = GetString(binding);
			if (hostname != null) {
				// Remove whitespace
				hostname = hostname.Trim();
			}

			return hostname;
		}

		/// <summary>
		/// Gets the ASCII string from a variable binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the string.</param>
		/// <returns>A <see cref="string"/> which contains the requested string.</returns>
		private static string GetString(VariableBinding binding) {
			if (!(binding.Value is AsnOctetString)) {
				return null;
			}

			// The text comes from the ToString of the octet string type.
			return binding.Value.ToString();
		}

		/// <summary>
		/// Gets the string from an octet string.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the string.</param>
		/// <returns>An <see cref="Array"/> which contains the requested string.</returns>
		private static byte[] GetStringEncodedBytes(VariableBinding binding) {
			if (!(binding.Value is AsnOctetString)) {
				return null;
			}

			return ((AsnOctetString)binding.Value).Value;
		}

		private static bool IsCacheEntryComplete(CdpCacheEntry cacheEntry) {
			// An entry is reported only with an interface index, an IP address type holding a
			// 4-byte address, a device port, and either a system name or a device ID.
			return cacheEntry.CdpCacheIfIndex.HasValue &&
				(cacheEntry.CdpCacheAddressType.HasValue &&
				cacheEntry.CdpCacheAddressType == CiscoNetworkProtocol.Ip &&
				cacheEntry.CdpCacheAddress != null) && cacheEntry.CdpCacheDevicePort != null &&
				(cacheEntry.CdpCacheSysName != null || cacheEntry.CdpCacheDeviceId != null);
		}

		/// <summary>
		/// Gets the <see cref="SwitchCdpInfo"/> for a given <see cref="Switch"/>, creating it if necessary.
		/// </summary>
		/// <param name="switch">The <see cref="Switch"/> whose <see cref="SwitchCdpInfo"/> is required.</param>
		/// <returns>A <see cref="SwitchCdpInfo"/> for the requested switch.</returns>
		private SwitchCdpInfo GetOrCreateSwitchCdpInfo(Switch @switch) {
			SwitchCdpInfo info;
			if (!this.switchCdpInfo.TryGetValue(@switch, out info)) {
				info = new SwitchCdpInfo(@switch);
				this.switchCdpInfo.Add(@switch, info);
			}

			return info;
		}

		/// <summary>
		/// Prints a line of output to specify an entry, along with the associated information.
		/// </summary>
		/// <param name="cacheEntry">The <see cref="CdpCacheEntry"/> to print.</param>
		private void ProcessNeighbourInfo(SwitchCdpInfo cdpInfo, CdpCacheEntry cacheEntry) {
			string interfaceName = "Unknown interface";
			try {
				// An interface index with no known name keeps the placeholder text instead of
				// dropping the neighbour.
				interfaceName = this.GetInterfaceDescription(cdpInfo.Switch, cacheEntry.CdpCacheIfIndex.Value);
			} catch (KeyNotFoundException) {
			}

			// The system name is preferred over the device ID; missing platforms are passed on as
			// empty strings, never null.
			var eventArgs = new CdpNeighbourReportResultReceivedEventArgs(cdpInfo.Switch, new IPAddress(cacheEntry.CdpCacheAddress), interfaceName, cacheEntry.CdpCacheDevicePort, cdpInfo.Hostname, cacheEntry.CdpCacheSysName ?? cacheEntry.CdpCacheDeviceId, cdpInfo.HardwarePlatform ?? string.Empty, cacheEntry.CdpCachePlatform ?? string.Empty);
			this.OnResultReceived(eventArgs);
		}

		/// <summary>
		/// Contains the CDP cache for a given switch.
		/// </summary>
		/// <remarks>
		/// This is used in the building up the results for a switch. When a complete set of results has been received this
		/// is what is passed to the event.
		/// </remarks>
		private sealed class SwitchCdpInfo {
			/// <summary>
			/// The cached CDP entries for a row of the table.
			/// </summary>
			private readonly IDictionary<int, CdpCacheEntry> cacheEntries;

			/// <summary>
			/// The switch this relates to.
			/// </summary>
			private readonly Switch @switch;

			/// <summary>
			/// Initialises a new instance of the CdpNeighbourReport.SwitchCdpInfo class.
			/// </summary>
			/// <param name="switch">The <see cref="Switch"/> which the cache entries relate to.</param>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Done")]
			public SwitchCdpInfo(Switch @switch) {
				this.@switch = @switch;
				this.cacheEntries = new Dictionary<int, CdpCacheEntry>();

				// Starts as empty so that a switch with no readable hostname still reports a
				// non-null value.
				this.Hostname = string.Empty;
			}

			/// <summary>
			/// Gets the switch.
			/// </summary>
			public Switch Switch {
				get { return this.@switch; }
			}

			/// <summary>
			/// Gets the list of cached entries for the switch.
			/// </summary>
			public IDictionary<int, CdpCacheEntry> CacheEntries {
				get { return this.cacheEntries; }
			}

			/// <summary>
			/// Gets or sets the hostname of this switch.
			/// </summary>
			public string Hostname { get; set; }

			/// <summary>
			/// Gets or sets the hardware platform information for this switch.
			/// </summary>
			public string HardwarePlatform { get; set; }

			/// <summary>
			/// Adds a CDP cache entry to the cached CDP information for this switch.
			/// </summary>
			/// <param name="row">The row this entry is for.</param>
			/// <param name="cacheEntry">The entry to add.</param>
			[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Validated elsewhere")] 
			public void AddCacheEntry(int row, CdpCacheEntry cacheEntry) {
				// Adding a row that already exists throws, so GetOrCreateCacheEntry is used while
				// parsing.
				this.cacheEntries.Add(row, cacheEntry);
			}

			/// <summary>
			/// Attempts to get a CDP cache entry.
			/// </summary>
			/// <param name="row">The row to search for.</param>
			/// <param name="cacheEntry">A <see cref="CdpCacheEntry"/> which will be populated with the entry if it was found.</param>
			/// <returns><see langword="true" /> if the entry was found; otherwise, <see langword="false" />.</returns>
			public bool TryGetCacheEntry(int row, out CdpCacheEntry cacheEntry) {
				return this.cacheEntries.TryGetValue(row, out cacheEntry);
			}

			/// <summary>
			/// Determines whether the specified cacheEntry id is contained by this instance.
			/// </summary>
			/// <param name="row">The row to search for.</param>
			/// <returns><see langword="true" /> if this instance contains the specified cacheEntry id; otherwise, <see langword="false" />.</returns>
			public bool ContainsCacheEntry(int row) {
				return this.cacheEntries.ContainsKey(row);
			}

			/// <summary>
			/// Gets an entry from the CDP cache, creating it if necessary.
			/// </summary>
			/// <param name="row">The row to search for.</param>
			/// <returns>A <see cref="CdpCacheEntry"/> for the given row.</returns>
			public CdpCacheEntry GetOrCreateCacheEntry(int row) {
				CdpCacheEntry cacheEntry;
				// Rows arrive column by column, so the same entry is filled in over several
				// bindings and replies.
				if (!this.cacheEntries.TryGetValue(row, out cacheEntry)) {
					cacheEntry = new CdpCacheEntry();
					this.cacheEntries.Add(row, cacheEntry);
				}

				return cacheEntry;
			}
		}
	}
}

namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Net;
	using System.Net.NetworkInformation;
	using SyveBex.CiscoSwitchHealthMonitor.Nodes;
	using SyveBex.CiscoSwitchHealthMonitor.Snmp;
	using SyveBex.NetflowAnalyser.Snmp;

	/// <summary>
	/// Finds the location of an IP address.
	/// </summary>
	public sealed class IPSearchReport : Report {
		/// <summary>
		/// Pings an IP address to try to get ARP to send the traffic.
		/// </summary>
		private const int WakeUpPings = 3;

		/// <summary>
		/// The address family ID for IPv4.
		/// </summary>
		private const int Ipv4 = 1;

		/// <summary>
		/// The report to get the port names from a MAC address report.
		/// </summary>
		private readonly PortsFromMacReport macAddressReport;

		/// <summary>
		/// The cancellation token for the ping task.
		/// </summary>
		private CancellationToken pingCancellationToken;

		/// <summary>
		/// A value indicating whether the promary response has been succesfully received.
		/// </summary>
		private bool expectingTable;

		/// <summary>
		/// Initialises a new instance of the IPSearchReport.
		/// </summary>
		/// <param name="snmpSender">An SNMP sender to use to make the SNMP calls.</param>
		public IPSearchReport(SnmpSender snmpSender) : base(snmpSender) {
			macAddressReport = new PortsFromMacReport(snmpSender);
			macAddressReport.ResultReceived += (sender, e) => MacAddressReportResultReceived((PortsFromMacReportResultReceivedEventArgs)e);
			macAddressReport.Completed += (sender, e) => MacAddressReportCompleted((PortsFromMacReportCompletedEventArgs)e);
			macAddressReport.ProgressChanged += (sender, e) => OnProgressChanged(e);
		}

		/// <summary>
		/// Gets or sets the IP address to find.
		/// </summary>
		public IPAddress IPAddress { get; set; }

		/// <summary>
		/// Gets or sets the address of the router responsible for the <see cref="IPAddress"/> being searched for.
		/// </summary>
		public IPAddress RouterAddress { get; set; }

		/// <summary>Gets a description of the report.</summary>
		public override string Name {
			get { return "IP search"; }
		}

		/// <summary>Sends the SNMP requests needed to determine the return value.</summary>
		protected override void RunInternal(System.Collections.Generic.IEnumerable<Switch> switches) {
			// Reset per run so that a report instance can be run again; a leftover expectingTable
			// of true would send the first reply down the table path.
			this.pingCancellationToken = new CancellationToken();
			this.expectingTable = false;
			// Ping to get the traffic passing now so the router has an ARP entry.
			using (var ping = new Ping()) {
				// Every ping is attempted even when an earlier one fails; the replies are ignored,
				// since the only aim is to make the router resolve the address.
				for (int i = 0; i < WakeUpPings; i++) {
					try {
						// The timeout is 300 milliseconds per ping, so this loop blocks the caller
						// for at most about a second.
						ping.Send(this.IPAddress, 300);
					}
					catch (NotSupportedException) {
					}
					catch (PingException) {
					}
					catch (System.Net.Sockets.SocketException) {
					}
				}

				// Keeps the Ping object reachable until all three sends have been made.
				GC.KeepAlive(ping);
			}

			// Look for the IP address.
			var thisRequest = new Pdu(PduType.GetRequest);
			thisRequest.VariableBindings.Add(new VariableBinding(SnmpOids.IPNetToPhysicalPhysAddress + ".2." + Ipv4 + "." + IPAddress));
			this.SendRequest(new Switch(this.RouterAddress), thisRequest);
		}

		/// <summary>Handles SNMP results.</summary>
		/// <param name="e">The event details.</param>
		protected override void SnmpResultReceived(SnmpResponseEventArgs e) {
			// Any transport or SNMP error ends the whole report, since only one router is queried.
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError) {
				// An error was received.
				this.Complete();
			} else if (!this.expectingTable) {
				// The response was the result from the initial search
				if (e.Reply.Pdu.VariableBindings.Count != 1) {
					this.Complete();
				} else if (!e.Reply.Pdu.VariableBindings[0].Name.Matches(SnmpOids.IPNetToPhysicalPhysAddress + ".2." + Ipv4 + "." + IPAddress)) {
					this.Complete();
				} else {
					VariableBinding binding = e.Reply.Pdu.VariableBindings[0];

					this.HandleInitialResponse(binding);
				}
			} else {
				// This is the response from the table search.
				this.HandleTableResponse(e.Reply.Pdu.VariableBindings);
			}
		}

		/// <summary>Handles the response from the initial search.</summary>
		/// <param name="binding">The reply variable binding.</param>
		private void HandleInitialResponse(VariableBinding binding) {
			// A missing entry makes the router answer with an SNMPv2 exception instead of a value,
			// which triggers the walk of the older ARP table.
			if (binding.Value is SnmpV2Error) {
				// We don't have an entry for the IP address, so must manually search the ARP table.
				this.expectingTable = true;
				// No non-repeaters and up to 50 rows per request; later pages continue from the
				// last name received.
				var pdu = new GetBulkRequestPdu(0, 50);
				pdu.VariableBindings.Add(new VariableBinding(SnmpOids.IPNetToMediaPhysAddress));
				this.SendRequest(new Switch(this.RouterAddress), pdu);
				return;
			}

			// We have the key that could be searched for in the MAC address report.
			PhysicalAddress address = GetMacAddress(binding);

			// A value that is not an octet string gives no MAC address and ends the report.
			if (address != null) {
				this.macAddressReport.MacAddress = address;
				this.macAddressReport.Run(switches);
			} else {
				this.Complete();
			}
		}

		/// <summary>Handles the response from a table search.</summary>
		/// <param name="bindings">The reply variable bindings.</param>
		private void HandleTableResponse(System.Collections.Generic.IEnumerable<VariableBinding> bindings) {
			VariableBinding lastBinding = null;
			foreach (VariableBinding binding in bindings) {
				lastBinding = binding;

				// Exception values are skipped, but they still count as the last binding for
				// paging.
				if (binding.Value is SnmpV2Error) {
					continue;
				}

				// A walk leaves the subtree when it runs past its end, so the first foreign name
				// marks the end of the table.
				if (!binding.Name.Matches(SnmpOids.IPNetToMediaPhysAddress)) {
					// The end of the tree was reached, our IP wasn't there.
					break;
				}

				// Extract the IP address portion of the index.
				int nameLength = binding.Name.Value.Length;
				// The last four index components are the IPv4 address, so a name ending in
				// .192.168.1.20 gives 192.168.1.20.
				var addressBytes = new[] { (byte)binding.Name.Value[nameLength - 4], (byte)binding.Name.Value[nameLength - 3], (byte)binding.Name.Value[nameLength - 2], (byte)binding.Name.Value[nameLength - 1] };
				var address = new IPAddress(addressBytes);
				if (this.IPAddress.Equals(address)) {
					// Search for the MAC address of this entry
					PhysicalAddress macAddress = GetMacAddress(binding);

					// We have the key that could be searched for in the MAC address report.
					if (macAddress != null) {
						this.macAddressReport.MacAddress = macAddress;
						this.macAddressReport.Run(switches);
					} else {
						this.Complete();
					}

					// Stops scanning this page once the address is found so that no further
					// request is sent.
					return;
				}
			}

			// Another page is requested only while the last name is still inside the table;
			// otherwise the address was not present and the report completes.
			if (lastBinding != null && lastBinding.Name.Matches(SnmpOids.IPNetToMediaPhysAddress)) {
				// Get the next part of the table.
				var pdu = new GetBulkRequestPdu(0, 50);
				pdu.VariableBindings.Add(new VariableBinding(lastBinding.Name));
				this.SendRequest(new Switch(this.RouterAddress), pdu);
			} else {
				this.Complete();
			}
		}

		/// <summary>Handles find result from the Mac address report.</summary>
		/// <param name="e">The event details.</param>
		private void MacAddressReportResultReceived(PortsFromMacReportResultReceivedEventArgs e) {
			var eventArgs = new IPSearchReportResultReceivedEventArgs(e.Switch, e.Vlan, e.InterfaceName, e.InterfaceAlias);
			this.OnResultReceived(eventArgs);
		}

		/// <summary>Handles find result from the Mac address report.</summary>
		/// <param name="e">The event details.</param>
		private void MacAddressReportCompleted(PortsFromMacReportCompletedEventArgs e) {
			// The IP search finishes when the MAC search does, so its own completion follows that
			// report's.
			this.Complete();
		}

		/// <summary>Cancels the report.</summary>
		protected override void CancelInternal() {
			this.macAddressReport.Cancel();
			if (this.pingCancellationToken != null) {
				this.pingCancellationToken.Cancel();
			}
		}

		/// <summary>Raises the <see cref="Report.Completed"/> event.</summary>
		/// <param name="e">The event details.</param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Done")]
		protected override void OnCompleted(ReportCompletedEventArgs e) {
			// Wraps the base details so that listeners also receive the address that was searched
			// for.
			base.OnCompleted(new IPSearchReportCompletedEventArgs(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.TimeStarted, e.TimeEnded, this.IPAddress, e.State));
		}

		/// <summary>
		/// Extracts the MAC address from the octet string contained within an Snmp variable binding.
		/// </summary>
		/// <param name="binding">The <see cref="VariableBinding"/> which contains the MAC address.</param>
		/// <returns>A new <see cref="PhysicalAddress"/> which contains the MAC address.</returns>
		private static PhysicalAddress GetMacAddress(VariableBinding binding) {
			var octetString = binding.Value as AsnOctetString;
			if (octetString != null) {
				// The octet string bytes are used as the hardware address as they are, with no
				// length check.
				return new PhysicalAddress(octetString.Value);
			}

			return null;
		}
	}
}

/*
 * Carries the end-of-run summary for a report keyed on one MAC address, adding that address to the
 * base completion data.
 */
using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.NetflowAnalyser.Snmp;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using System.Net.NetworkInformation;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
	public sealed class PortsFromMacReportCompletedEventArgs : ReportCompletedEventArgs
	{
		private readonly PhysicalAddress macAddress;
		public PhysicalAddress MacAddress
		{
			get { return macAddress; }
		}

		/// <summary>
		/// The base always receives 0 for its fourth argument, whatever this report processed.
		/// </summary>
		internal PortsFromMacReportCompletedEventArgs(bool cancelled, int switchCount, int processedSwitchCount, DateTime timeStarted, DateTime timeEnded, PhysicalAddress macAddress, object state) : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
		{
			this.macAddress = macAddress;
		}
	}
}

/*
 * Event data for one switch's reachability result: the base holds the switch, and this adds the
 * ReachabilityState found for it.
 */
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.NetflowAnalyser.Snmp;
using System.Diagnostics;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
	public sealed class ReachabilityReportResultEventArgs : ReportResultReceivedEventArgs
	{
		private readonly ReachabilityState reachability;
		public ReachabilityState Reachability
		{
			get { return reachability; }
		}

		internal ReachabilityReportResultEventArgs(Switch theSwitch, ReachabilityState reachability)
			: base(theSwitch)
		{
			this.reachability = reachability;
		}
	}
}

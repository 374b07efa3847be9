/*
 * Walks a per-port status table on each switch with SNMP GetNext requests, one row at a time. For
 * each port it raises a result saying whether the port's error-disable bit is set. Interface names
 * are fetched first. Once they arrive for a switch, InterfaceNamesReceived starts the walk. Each
 * reply handled by SnmpResultReceived reports one port and asks for the next row, until a reply
 * falls outside the table or fails.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
	public sealed class ErrDisableReport : PortBasedReport
	{
		public override string Name
		{
			get { return "err-disable"; }
		}

		public ErrDisableReport(SnmpSender snmpSender)
			: base(snmpSender)
		{
		}

		protected override void RunInternal(IEnumerable<Switch> switches)
		{
			base.RunInternal(switches);

			// The walk needs interface names to label its ports, so it starts only from
			// InterfaceNamesReceived once these arrive.
			RequestInterfaceNames(switches);
		}


		
		protected override void InterfaceNamesReceived(Switch @switch, bool success)
		{
			if (success)
			{
				// Each GetNext asks for the status column and the if-index column together, so one
				// reply carries both the status and the interface index of the same row.
				Pdu requestData = new Pdu(PduType.GetNext);
				requestData.VariableBindings.Add(new VariableBinding(SnmpOids.PortStatus));
				// portIfIndex: the interface index of the first row, as the table is indexed by
				// module and port.
				requestData.VariableBindings.Add(new VariableBinding(SnmpOids.PortIfIndex));
				SendRequest(@switch, requestData);
			}
			else
			{
				// Without interface names nothing is walked, and the switch completes with zero
				// ports counted.
				SwitchComplete(@switch, false, true, 0);
			}
		}
		protected override void SnmpResultReceived(SnmpResponseEventArgs e)
		{
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
			{
				SwitchComplete(e.Switch, false, false, GetCompletedPortCount(e.Switch));
				return;
			}
			VariableBinding replyVariableBinding = e.Reply.Pdu.VariableBindings[0];
			AsnValue value = replyVariableBinding.Value;
			AsnObjectIdentifier replyOid = replyVariableBinding.Name;

			// A GetNext past the last status row returns an OID outside the table, which is the
			// normal end of the walk, so the switch completes with true as its first flag.
			if (!replyOid.Matches(SnmpOids.PortStatus))
			{
				SwitchComplete(e.Switch, true, false, GetCompletedPortCount(e.Switch));
				return;
			}

			if (value.Type == AsnType.Integer)
			{
				// The row's interface index is used to look up the port's name.
				int port = GetInterfaceIndex(replyOid, e.Reply.Pdu.VariableBindings);
				// Label kept if the name lookup throws, e.g. "Unknown 10" for index 10.
				string portDescription = "Unknown " + port;
				try
				{
					portDescription = GetInterfaceDescription(e.Switch, port);
				}
				catch (KeyNotFoundException)
				{
					Trace.TraceWarning("Unable to get interface name for port {0} on switch {1}", port, e.Switch);
				}
				IncrementCompletedPortCount(e.Switch);

				// The ErrDisable bit of the port status value is read as the error-disabled flag.
				bool errDisable = ((((AsnInteger)replyVariableBinding.Value).Value & (int)PortStatus.ErrDisable) == (int)PortStatus.ErrDisable);
				OnResultReceived(
					new ErrDisableReportResultReceivedEventArgs(e.Switch, portDescription, errDisable)
				);
			}
			else
			{
				// A non-integer value is only logged and raises no result, but the walk still
				// moves on to the next row below.
				Trace.TraceWarning("Switch {0} ErrDisable result was of type {1}, but expected Integer.",
				e.Switch, value.Type);
			}
			// The next request starts from this reply's own OIDs, so each round trip moves the
			// walk forward by exactly one row.
			Pdu pdu = new Pdu(PduType.GetNext);
			pdu.VariableBindings.Add(new VariableBinding(replyOid));
			pdu.VariableBindings.Add(new VariableBinding(GetPortIfIndexName(replyOid)));
			SendRequest(e.Switch, pdu);
		}

		protected override void CancelInternal()
		{

		}


	}
}

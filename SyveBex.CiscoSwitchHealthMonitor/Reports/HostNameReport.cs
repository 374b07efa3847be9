/*
 * Reads each switch's host name with one SNMP Get per switch and raises a result for each valid
 * reply. Every reply path, whether an error, a mismatch or a success, calls SwitchComplete once
 * for that switch.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Collections.Generic;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using SyveBex.CiscoSwitchHealthMonitor.Snmp;
    using SyveBex.NetflowAnalyser.Snmp;

    public sealed class HostNameReport : Report
    {
        public override String Name
        {
            get { return "hostname"; }
        }

        public HostNameReport(SnmpSender snmpSender)
        : base(snmpSender)
        {
            
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            var pdu = new Pdu(PduType.V2Get);
            // The ".0" suffix names the scalar instance of the host name object, which an SNMP Get
            // of a scalar requires.
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.Hostname + ".0"));

            SendRequest(switches, pdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // Transport errors, SNMP error statuses and empty replies all end the switch without
            // raising a result.
            if (e.Error != null ||
                e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError ||
                e.Reply.Pdu.VariableBindings.Count == 0)
            {
                SwitchComplete(e.Switch);
                return;
            }

            var binding = e.Reply.Pdu.VariableBindings[0];

            var variable = binding.Value;
            var name = binding.Name;

            // A binding for another object, or a value that is not an octet string, ends the
            // switch without a result.
            if (!name.Matches(SnmpOids.Hostname) || !(variable is AsnOctetString))
            {
                SwitchComplete(e.Switch);
                return;
            }

            var hostName = variable.ToString();

            OnResultReceived(new HostNameReportResultReceivedEventArgs(e.Switch, hostName));

            SwitchComplete(e.Switch);
        }

        protected override void CancelInternal()
        {
        }
    }
}

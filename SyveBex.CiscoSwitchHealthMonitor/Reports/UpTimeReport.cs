/*
 * Reads each switch's engine time through one SNMP Get and raises a result for each switch whose
 * reply carries that value. Each reply ends its switch through SwitchComplete, whether or not a
 * result was raised.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Collections.Generic;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using SyveBex.CiscoSwitchHealthMonitor.Snmp;
    using SyveBex.NetflowAnalyser.Snmp;

    public sealed class UpTimeReport : Report
    {
        public override String Name
        {
            get { return "up time report"; }
        }

        public UpTimeReport(SnmpSender snmpSender)
        : base(snmpSender)
        {

        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            var pdu = new Pdu(PduType.V2Get);
            // Appending ".0" names the scalar instance of the object.
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.SnmpEngineTime + ".0"));

            SendRequest(switches, pdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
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

            // A binding for another object, or an SNMP v2 error value, ends the switch with no
            // result. Any other value type still produces a result.
            if (!name.Matches(SnmpOids.SnmpEngineTime) || variable is SnmpV2Error)
            {
                SwitchComplete(e.Switch);
                return;
            }

            var upTime = GetUpTime(binding);

            OnResultReceived(new UpTimeReportResultReceivedEventArgs(e.Switch, upTime));

            SwitchComplete(e.Switch);
        }

        protected override void CancelInternal()
        {
        }

        /// <summary>
        /// Returns the integer value, or null when the value is not an AsnInteger, so a result can
        /// carry a null up time.
        /// </summary>
        private static Int32? GetUpTime(VariableBinding binding)
        {
            var value = binding.Value as AsnInteger;

            if (value == null)
            {
                return null;
            }

            return value.Value;
        }
    }
}

/*
 * Reads each switch's system clock over SNMP. RunInternal sends one GetRequest for instance .0 of
 * the clock object to all given switches. Each reply comes back through SnmpResultReceived, which
 * raises a result only for a value it can decode. Every path there calls SwitchComplete, so the
 * base class can count the switch as done.
 */
using System;
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{

    public sealed class LocalTimeReport : Report
    {

        public override string Name
        {
            get
            {
                return "local time";
            }
        }

        public LocalTimeReport(SnmpSender snmpSender)
            : base(snmpSender)
        { }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            Pdu pdu = new Pdu(PduType.GetRequest);
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.CntpSysClock + ".0"));
            this.SendRequest(switches, pdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // Transport errors, SNMP error statuses and empty replies end the switch with no
            // result instead of throwing.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError || e.Reply.Pdu.VariableBindings.Count == 0)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            VariableBinding binding = e.Reply.Pdu.VariableBindings[0];

            AsnValue value = binding.Value;
            AsnObjectIdentifier objectIdentifier = binding.Name;

            // A binding for a different object, or an SNMP v2 error value, also ends the switch
            // without a result.
            if (!objectIdentifier.Matches(SnmpOids.CntpSysClock) || value is SnmpV2Error)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            DateTime? localTime = GetLocalTime(binding);
            if (localTime.HasValue)
            {
                this.OnResultReceived(new LocalTimeReportResultReceivedEventArgs(e.Switch, localTime.Value));
            }

            this.SwitchComplete(e.Switch);
        }

        private static DateTime? GetLocalTime(VariableBinding binding)
        {
            AsnOctetString octetString = binding.Value as AsnOctetString;
            if (octetString == null) return null;

            // The first four octets form a big-endian count of seconds. For example, 00 00 0E 10
            // is 3600, one hour after the reference point below.
            uint seconds = (uint)(octetString.Value[0] << 24
                                  | octetString.Value[1] << 16
                                  | octetString.Value[2] << 8
                                  | octetString.Value[3]);

            // Reference point for the seconds count; the returned value is marked as UTC.
            DateTime reference = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime localTime = reference.AddSeconds(seconds);

            return localTime;
        }

        protected override void CancelInternal()
        { }

    }

}

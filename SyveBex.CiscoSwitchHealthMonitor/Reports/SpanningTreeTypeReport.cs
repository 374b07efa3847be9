/*
 * Reads each switch's spanning tree type over SNMP, using the same request and reply pattern as
 * the other single-value reports. Any reply that passes the error and object checks yields a
 * result, with unrecognised values reported as Unknown. Every path calls SwitchComplete once.
 */
using System;
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.SNMP;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{

    public sealed class SpanningTreeTypeReport : Report
    {

        public override string Name
        {
            get
            {
                return "spanning tree type";
            }
        }

        public SpanningTreeTypeReport(SnmpSender snmpSender)
            : base(snmpSender)
        { }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            Pdu pdu = new Pdu(PduType.GetRequest);
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.StpxSpanningTreeType + ".0"));
            this.SendRequest(switches, pdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // Transport errors, SNMP error statuses and empty replies finish the switch silently.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError || e.Reply.Pdu.VariableBindings.Count == 0)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            VariableBinding binding = e.Reply.Pdu.VariableBindings[0];

            AsnValue value = binding.Value;
            AsnObjectIdentifier objectIdentifier = binding.Name;

            // A binding for a different object, or an SNMP v2 error value, also ends the switch
            // with no result event.
            if (!objectIdentifier.Matches(SnmpOids.StpxSpanningTreeType) || value is SnmpV2Error)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            SpanningTreeType spanningTreeType = GetSpanningTreeType(binding);
            this.OnResultReceived(new SpanningTreeTypeReportResultReceivedEventArgs(e.Switch, spanningTreeType));
            this.SwitchComplete(e.Switch);
        }

        private static SpanningTreeType GetSpanningTreeType(VariableBinding binding)
        {
            AsnInteger value = binding.Value as AsnInteger;
            // A non-integer value, or a number with no matching SpanningTreeType member, maps to
            // Unknown, so only defined members reach the cast below.
            if (value == null || !Enum.IsDefined(typeof(SpanningTreeType), value.Value))
            {
                return SpanningTreeType.Unknown;
            }

            return (SpanningTreeType)value.Value;
        }

        protected override void CancelInternal()
        { }

    }

}

/*
 * Averages each switch's CPU load samples by walking a CPU load column with SNMP bulk requests
 * until a reply leaves that column. Samples are collected per switch in a shared dictionary, which
 * RunInternal clears at the start of each run. Each reply then either requests the next batch,
 * starting from the last accepted OID, or raises one average result and completes the switch.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using SyveBex.CiscoSwitchHealthMonitor.Snmp;
    using SyveBex.NetflowAnalyser.Snmp;

    public sealed class CpuLoadReport : Report
    {
        private readonly IDictionary<Switch, IList<Int32>> switchCpuLoads;

        public override String Name
        {
            get { return "CPU load"; }
        }

        public CpuLoadReport(SnmpSender snmpSender)
        : base(snmpSender)
        {
            switchCpuLoads = new Dictionary<Switch, IList<Int32>>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            // Cleared first so that samples from an earlier run are not averaged into this one.
            switchCpuLoads.Clear();

            var pdu = new GetBulkRequestPdu(0, 50);
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.CpuTotal5MinRev));

            SendRequest(switches, pdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            if (e.Error != null ||
                e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
            {
                SwitchComplete(e.Switch);
                return;
            }

            var cpuLoadsReceived = true;
            AsnObjectIdentifier lastBinding = null;

            IList<Int32> cpuLoads;

            lock (switchCpuLoads)
            {
                if (!switchCpuLoads.TryGetValue(e.Switch, out cpuLoads))
                {
                    cpuLoads = new List<Int32>();
                    switchCpuLoads.Add(e.Switch, cpuLoads);
                }
            }

            // The flag ends false only when at least one sample was accepted and no binding left
            // the column; that case triggers another request from lastBinding. A binding outside
            // the column, or a reply with no accepted sample, leaves the flag true and ends the
            // switch.
            foreach (var binding in e.Reply.Pdu.VariableBindings)
            {
                if (binding.Name.Matches(SnmpOids.CpuTotal5MinRev))
                {
                    var usageGauge = binding.Value as AsnGauge;

                    if (usageGauge != null)
                    {
                        var usage = usageGauge.Value;

                        // Gauge values above 100 are skipped without ending the walk.
                        if (usage <= 100)
                        {
                            cpuLoads.Add((Int32)usage);
                            cpuLoadsReceived = false;
                            lastBinding = binding.Name;
                        }
                    }
                }
                else
                {
                    cpuLoadsReceived = true;
                    break;
                }
            }

            if (cpuLoadsReceived)
            {
                // Average keeps the fraction and the cast drops it: samples of 10 and 15 average
                // 12.5, reported as 12. A switch with no samples reports 0.
                var averageLoad = cpuLoads.Count > 0 ? (Int32)cpuLoads.Average() : 0;
                OnResultReceived(new CpuLoadReportResultReceivedEventArgs(e.Switch, averageLoad));
                SwitchComplete(e.Switch);
            }
            else
            {
                // More Cisco CPU load data -- get next OID:

                var pdu = new GetBulkRequestPdu(0, 50);
                pdu.VariableBindings.Add(new VariableBinding(lastBinding));

                SendRequest(e.Switch, pdu);
            }
        }

        protected override void CancelInternal()
        {
        }
    }
}

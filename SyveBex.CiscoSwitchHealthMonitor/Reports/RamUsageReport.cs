/*
 * Reports RAM use per switch by walking memory pool counters over SNMP with GetBulk requests. Each
 * response adds up used and free pool gauges in a per-switch RamInfo, then either asks for the
 * next batch from the last OID seen or, once a reply leaves those counters, raises the result and
 * marks the switch complete. The dictionary of totals is shared by all callbacks and is cleared at
 * the start of each run.
 */
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
    public sealed class RamUsageReport : Report {
        private readonly IDictionary<Switch, RamInfo> switchRamUsages;

        public override string Name {
            get { return "RAM usage"; }
        }

        public RamUsageReport(SnmpSender snmpSender) : base(snmpSender) {
            switchRamUsages = new Dictionary<Switch, RamInfo>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches) {
            // Drops totals left from an earlier run so that every switch starts again from zero.
            switchRamUsages.Clear();

            // Asks for up to 50 following variables per request, starting just after the
            // used-memory OID.
            var requestPdu = new GetBulkRequestPdu(0, 50);
            requestPdu.VariableBindings.Add(new VariableBinding(SnmpOids.MemoryPoolUsed));

            SendRequest(switches, requestPdu);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e) {
            // On a transport error or an SNMP error status, the switch is marked complete and no
            // result is raised for it.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError) {
                SwitchComplete(e.Switch);
                return;
            }

            var walkEnded = true;
            AsnObjectIdentifier nextOid = null;

            RamInfo ramInfo;
            // Lookup and insertion happen under one lock, so two callbacks cannot both add an
            // entry for the same switch.
            lock(switchRamUsages) {
                if (!switchRamUsages.TryGetValue(e.Switch, out ramInfo)) {
                    ramInfo = new RamInfo(0, 0);
                    switchRamUsages.Add(e.Switch, ramInfo);
                }
            }

            foreach (var variable in e.Reply.Pdu.VariableBindings) {
                if (variable.Name.Matches(SnmpOids.MemoryPoolUsed) || variable.Name.Matches(SnmpOids.MemoryPoolFree)) {
                    var gauge = variable.Value as AsnGauge;

                    if (gauge != null) {
                        var value = gauge.Value;

                        // Used bytes count toward both sums and free bytes only toward the total;
                        // for example, used 30 and free 70 give UsedRam 30 and TotalRam 100.
                        if (variable.Name.Matches(SnmpOids.MemoryPoolUsed)) {
                            ramInfo.UsedRam += value;
                            ramInfo.TotalRam += value;
                        } else {
                            ramInfo.TotalRam += value;
                        }

                        walkEnded = false;
                        nextOid = variable.Name;
                    }
                } else {
                    walkEnded = true;
                    break;
                }
            }

            // A reply with no variables also leaves walkEnded true and so finishes the switch.
            if (walkEnded) {
                // A switch whose total came out below its used amount raises no result event but
                // is still marked complete.
                if (ramInfo.UsedRam <= ramInfo.TotalRam) {
                    OnResultReceived(new RamUsageReportResultReceivedEventArgs(e.Switch, ramInfo.UsedRam, ramInfo.TotalRam));
                }

                SwitchComplete(e.Switch);
            } else {
                // Every variable matched, so the walk goes on from the last gauge's OID with
                // another batch of 50.
                var requestPdu = new GetBulkRequestPdu(0, 50);
                requestPdu.VariableBindings.Add(new VariableBinding(nextOid));

                SendRequest(e.Switch, requestPdu);
            }
        }

        protected override void CancelInternal() {
            return;
        }

        /// <summary>
        /// Held by reference in the dictionary, so adding to its properties updates the stored
        /// totals with no need to write them back.
        /// </summary>
        private sealed class RamInfo {
            public uint UsedRam { get; set; }
            public uint TotalRam { get; set; }

            public RamInfo(uint usedRam, uint totalRam) {
                UsedRam = usedRam;
                TotalRam = totalRam;
            }
        }
    }
}

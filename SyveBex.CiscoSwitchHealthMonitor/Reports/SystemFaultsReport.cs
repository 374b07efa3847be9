/*
 * Gathers per-switch fault counts by walking three Cisco health monitor columns with SNMP GetBulk
 * requests. RunInternal clears the per-switch tallies and sends the first request to every switch.
 * Each reply comes back through SnmpResultReceived, which adds its gauge values to that switch's
 * SystemFaults, then either asks for more from where the reply ended or stops. A switch is
 * finished when a reply errors, comes back empty, or reaches a binding outside the three columns.
 * Only that last case can raise a result carrying the three totals.
 */
using System.Diagnostics.Contracts;
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;
using System.Linq;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class SystemFaultsReport : Report
    {
        /// <summary>
        /// Running tallies keyed by switch, filled as replies arrive and cleared at the start of
        /// each run.
        /// </summary>
        private readonly IDictionary<Switch, SystemFaults> switchSystemFaults;
        
        public override string Name
        {
            get { return "system faults"; }
        }

        public SystemFaultsReport(SnmpSender snmpSender) : base(snmpSender) 
        {
            this.switchSystemFaults = new Dictionary<Switch, SystemFaults>();
        }

        protected sealed override void RunInternal(IEnumerable<Switch> switches)
        {
            // Clearing here means a rerun starts every switch from zero instead of adding to the
            // previous run's counts.
            this.switchSystemFaults.Clear();
            // The walk starts at the catastrophic faults column, and the same request goes to
            // every switch.
            var pdu = new GetBulkRequestPdu(0, 50);
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.CiscoHealthMonitorCatastrophicFaults));
            this.SendRequest(switches, pdu);
        }

        protected sealed override void CancelInternal()
        {
        }

        /// <summary>
        /// Adds up the catastrophic, critical and high severity fault counts of each reply, and
        /// reports the three totals once the walk leaves the three columns.
        /// </summary>
        protected sealed override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // On a transport error or an SNMP error status the switch is finished without a
            // result, so counts gathered from its earlier replies are not reported.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            SystemFaults faults;
            // The lookup-or-add runs under the dictionary lock, so replies for the same switch
            // share one SystemFaults instead of each creating its own.
            lock (this.switchSystemFaults)
            {
                if (!this.switchSystemFaults.TryGetValue(e.Switch, out faults))
                {
                    faults = new SystemFaults();
                    this.switchSystemFaults.Add(e.Switch, faults);
                }
            }

            foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings)
            {
                // A value that is not an AsnGauge gives null and is skipped. Its binding still
                // counts as inside a column and does not end the walk.
                var count = binding.Value as AsnGauge;
                if (binding.Name.Matches(SnmpOids.CiscoHealthMonitorCatastrophicFaults))
                {
                    if (count != null) faults.AddCatastrophicFaults(count.Value);
                }
                else if (binding.Name.Matches(SnmpOids.CiscoHealthMonitorCriticalFaults))
                {
                    if (count != null) faults.AddCriticalFaults(count.Value);
                }
                else if (binding.Name.Matches(SnmpOids.CiscoHealthMonitorHighSeverityFaults))
                {
                    if (count != null) faults.AddHighSeverityFaults(count.Value);
                }
                else
                {
                    // The walk has gone past the three columns.
                    if (faults.HasCatastrophicData || faults.HasCriticalData || faults.HasHighSeverityData)
                    {
                        // A result is raised when any of the three columns returned at least one
                        // value, even if every value was zero. A switch with no column data is
                        // completed without a result.
                        this.OnResultReceived(new SystemFaultsReportResultReceivedEventArgs(e.Switch, faults.TotalCatastrophicFaults, faults.TotalCriticalFaults, faults.TotalHighSeverityFaults));
                    }
                    this.SwitchComplete(e.Switch);
                    return;
                }
            }

            // Reached only when every binding fell inside the columns. An empty reply has no last
            // name to continue from, and Last() would throw InvalidOperationException on an empty
            // list.
            if (e.Reply.Pdu.VariableBindings.Count == 0)
            {
                this.SwitchComplete(e.Switch);
                return;
            }

            var pdu = new GetBulkRequestPdu(0, 50);
            // Continues the walk from the last name returned, so the next reply picks up after it.
            // This request goes to this switch only.
            pdu.VariableBindings.Add(new VariableBinding(e.Reply.Pdu.VariableBindings.Last().Name));
            this.SendRequest(e.Switch, pdu);
        }

        /// <summary>
        /// Per-switch accumulator: each matching binding adds one value to the list for its
        /// severity, and totals are summed when read.
        /// </summary>
        private sealed class SystemFaults
        {
            private readonly IList<uint> highSeverityFaults;
            private readonly IList<uint> criticalFaults;
            private readonly IList<uint> catastrophicFaults;

            public long TotalHighSeverityFaults
            {
                get
                {
                    // Sums into a long seeded with 0L, so many uint gauges cannot wrap. For
                    // example, 3,000,000,000 plus 2,000,000,000 gives 5,000,000,000, which is
                    // beyond uint's 4,294,967,295.
                    return this.highSeverityFaults.Aggregate(0L, (current, value) => current + value);
                }
            }

            public bool HasHighSeverityData
            {
                get
                {
                    // True once any value has been stored, including a zero count.
                    return this.highSeverityFaults.Count > 0;
                }
            }

            public long TotalCriticalFaults
            {
                get
                {
                    return this.criticalFaults.Aggregate(0L, (current, value) => current + value);
                }
            }

            public bool HasCriticalData
            {
                get
                {
                    return this.criticalFaults.Count > 0;
                }
            }

            public long TotalCatastrophicFaults
            {
                get
                {
                    return this.catastrophicFaults.Aggregate(0L, (current, value) => current + value);
                }
            }

            public bool HasCatastrophicData
            {
                get
                {
                    return this.catastrophicFaults.Count > 0;
                }
            }

            public SystemFaults()
            {
                this.highSeverityFaults = new List<uint>();
                this.criticalFaults = new List<uint>();
                this.catastrophicFaults = new List<uint>();
            }
            public void AddHighSeverityFaults(uint faultCount)
            {
                // Each list is locked on itself, so adds to different severities do not block one
                // another.
                lock(this.highSeverityFaults)
                {
                    this.highSeverityFaults.Add(faultCount);
                }
            }
            public void AddCriticalFaults(uint faultCount)
            {
                lock(this.criticalFaults)
                {
                    this.criticalFaults.Add(faultCount);
                }
            }
            public void AddCatastrophicFaults(uint faultCount)
            {
                lock(this.catastrophicFaults)
                {
                    this.catastrophicFaults.Add(faultCount);
                }
            }
        }
    }
}

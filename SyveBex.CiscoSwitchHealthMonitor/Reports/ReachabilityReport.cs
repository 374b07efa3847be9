/*
 * Checks each switch two ways, with an SNMP get of sysName and an ICMP ping, and combines the
 * answers into one state per switch. Both reply handlers find or create the switch's Result while
 * locked on the results dictionary, then update it while locked on that Result. The handler that
 * marks the second probe complete raises the switch's result and adds to the failure counters.
 * OnCompleted unsubscribes from the pinger and adds the two counters to the completion data.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class ReachabilityReport : Report
    {
        /// <summary>
        /// Per-switch state; the two flags record which probes have reported, so the result is
        /// raised only once both have.
        /// </summary>
        private sealed class Result
        {
            public ReachabilityState State
            {
                get;
                set;
            }

            public bool PingComplete
            {
                get;
                set;
            }

            public bool SnmpComplete
            {
                get;
                set;
            }
        }

        private readonly PingSender pingSender;
        /// <summary>
        /// Filled from both reply paths; locked while an entry is looked up or added, while each
        /// Result is updated under its own lock.
        /// </summary>
        private readonly IDictionary<Switch, Result> results;
        private CancellationToken pingCancellationToken;
        /// <summary>
        /// Updated with Interlocked in SwitchComplete, since replies from both paths can finish
        /// switches on different threads.
        /// </summary>
        private int snmpFailures;
        private int icmpFailures;

        public override string Name
        {
            get { return "reachability"; }
        }

        public ReachabilityReport(SnmpSender snmpSender, PingSender pingSender)
            : base(snmpSender)
        {
            this.pingSender = pingSender;
            results = new Dictionary<Switch, Result>(10000);
        }

        /// <summary>
        /// Unsubscribing here means pings that arrive after this run no longer reach
        /// PingResultReceived.
        /// </summary>
        protected override void OnCompleted(ReportCompletedEventArgs e)
        {
            pingSender.ResultReceived -= PingResultReceived;

            base.OnCompleted(new ReachabilityReportCompletedEventArgs(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, snmpFailures, icmpFailures, e.TimeStarted, e.TimeEnded, e.State));
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            snmpFailures = 0;
            icmpFailures = 0;

            results.Clear();
            // CancelInternal cancels this token to stop the pings for the current run.
            pingCancellationToken = new CancellationToken();

            var switchSet = new HashSet<Switch>(switches);
            var request = new Pdu(PduType.Get);
            // Appending ".0" asks for the scalar instance of sysName.
            request.VariableBindings.Add(new VariableBinding(SnmpOids.Hostname + ".0")); // sysName

            // The SNMP send is queued on the thread pool, so the pings below start without waiting
            // for it.
            ThreadPool.QueueUserWorkItem(obj => SendRequest(switchSet, request));

            // The set pings each address once; a reply is later matched to the first switch with
            // that IP only.
            var ips = new HashSet<IPAddress>(from @switch in this.switches select @switch.IP);

            // The handler is attached before Ping is called, so no early reply is lost.
            pingSender.ResultReceived += PingResultReceived;
            pingSender.Ping(ips, pingCancellationToken);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            Result result;

            lock (results)
            {
                if (!results.TryGetValue(e.Switch, out result))
                {
                    result = new Result { State = ReachabilityState.Unreachable };
                    results.Add(e.Switch, result);
                }
            }

            var success = e.Error == null && e.Reply != null;

            var complete = false;
            lock (result)
            {
                if (success)
                {
                    // Example: if the ping already succeeded, the state becomes Both; otherwise it
                    // becomes SnmpReachable.
                    result.State = result.State == ReachabilityState.PingReachable ? ReachabilityState.Both : ReachabilityState.SnmpReachable;
                }

                // A second SNMP reply for the same switch may still upgrade the state but never
                // completes the switch again.
                if (result.SnmpComplete)
                {
                    return;
                }

                result.SnmpComplete = true;

                // Only the second probe to finish sees both flags. If the ping finished first,
                // this SNMP reply is the one that raises the result.
                if (result.SnmpComplete && result.PingComplete)
                {
                    complete = true;
                }
            }

            if (complete)
            {
                // This is raised outside the lock, so event handlers run without holding the
                // Result.
                OnResultReceived(new ReachabilityReportResultEventArgs(e.Switch, result.State));

                SwitchComplete(e.Switch, result.State);
            }
        }

        private void PingResultReceived(object sender, PingReachabilityEventArgs e)
        {
            // Ping replies that arrive when the report is not running are dropped.
            if (!Running)
            {
                return;
            }

            // A linear search by IP; a reply from an address that matches no switch is ignored.
            var @switch = switches.FirstOrDefault(theSwitch => theSwitch.IP.Equals(e.Host));
            if (@switch == null)
            {
                return;
            }

            Result result;
            lock (results)
            {
                if (!results.TryGetValue(@switch, out result))
                {
                    result = new Result { State = ReachabilityState.Unreachable };
                    results.Add(@switch, result);
                }
            }

            // A ping counts as a success only with no error and an IPStatus of Success.
            var success = e.Error == null && e.Reply.Status == System.Net.NetworkInformation.IPStatus.Success;

            var complete = false;
            lock (result)
            {
                if (success)
                {
                    result.State = result.State == ReachabilityState.SnmpReachable ? ReachabilityState.Both : ReachabilityState.PingReachable;
                }

                if (result.PingComplete)
                {
                    return;
                }

                result.PingComplete = true;

                if (result.PingComplete && result.SnmpComplete)
                {
                    complete = true;
                }
            }

            if (complete)
            {
                OnResultReceived(new ReachabilityReportResultEventArgs(@switch, result.State));

                SwitchComplete(@switch, result.State);
            }
        }

        /// <summary>
        /// Maps the final state to the counters: Unreachable adds to both, PingReachable adds only
        /// an SNMP failure, SnmpReachable adds only an ICMP failure, and Both adds to neither.
        /// </summary>
        private void SwitchComplete(Switch @switch, ReachabilityState reachabilityState)
        {
            if (reachabilityState == ReachabilityState.PingReachable || reachabilityState == ReachabilityState.Unreachable)
            {
                Interlocked.Increment(ref snmpFailures);
            }

            if (reachabilityState == ReachabilityState.SnmpReachable || reachabilityState == ReachabilityState.Unreachable)
            {
                Interlocked.Increment(ref icmpFailures);
            }

            SwitchComplete(@switch);
        }

        protected override void CancelInternal()
        {
            if (pingCancellationToken != null)
            {
                pingCancellationToken.Cancel();
            }
        }
    }
}

/*
 * Shared base for reports that work port by port on each switch. It tracks how many ports each
 * switch has finished and counts failures at switch level and at port level. Derived reports call
 * IncrementCompletedPortCount as ports finish and SwitchComplete with each switch's outcome. When
 * the run completes, these counts are folded into a PortBasedReportCompletedEventArgs. RunInternal
 * resets all three tallies, and updates go through a lock or Interlocked because they can come
 * from several replies.
 */
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using System.Threading;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public abstract class PortBasedReport : Report
    {
        /// <summary>
        /// Ports finished per switch, read and written only under a lock on this dictionary.
        /// </summary>
        private readonly IDictionary<Switch, int> portsProcessed;

        private int switchFailures;
        private int portFailures;

        protected PortBasedReport(SnmpSender snmpSender) : base(snmpSender)
        {
            this.portsProcessed = new Dictionary<Switch, int>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            this.portsProcessed.Clear();
            this.switchFailures = 0;
            this.portFailures = 0;
        }

        /// <summary>
        /// A switchLevel failure counts the whole switch once. Otherwise the failing ports are the
        /// switch's interface count minus the ports that succeeded.
        /// </summary>
        protected void SwitchComplete(Switch @switch,bool successful, bool switchLevel, int successfulPorts)
        {
            if (!successful)
            {
                if (switchLevel)
                {
                    Interlocked.Increment(ref this.switchFailures);
                }
                else
                {
                    var portCount = 0;
                    try
                    {
                        // A switch with no known interface count adds no port failures.
                        portCount = this.GetInterfaceCount(@switch);
                        // For example, 48 interfaces with 45 successful ports adds 3 to
                        // portFailures.
                        var unsuccessfulPorts = portCount - successfulPorts;
                        Interlocked.Add(ref this.portFailures, unsuccessfulPorts);
                    }
                    catch (KeyNotFoundException) { }
                }
            }
            // Runs for success and failure alike, including after a caught KeyNotFoundException,
            // so the base report still learns that the switch is done.
            this.SwitchComplete(@switch);
        }

        protected int GetCompletedPortCount(Switch @switch)
        {
            int portCount;
            lock(this.portsProcessed)
            {
                // TryGetValue leaves portCount at 0 for a switch not yet seen, so an unknown
                // switch reports zero completed ports.
                this.portsProcessed.TryGetValue(@switch, out portCount);
                return portCount;
            }
        }
        protected void IncrementCompletedPortCount(Switch @switch)
        {
            lock(this.portsProcessed)
            {
                int portCount;
                // The read, increment and write stay inside one lock, so two concurrent increments
                // for the same switch are not lost. A missing entry starts from 0, so the first
                // call stores 1.
                this.portsProcessed.TryGetValue(@switch, out portCount);
                portCount++;
                this.portsProcessed[@switch] = portCount;
            }
        }

        protected override void OnCompleted(ReportCompletedEventArgs e)
        {
            // Rebuilds the completion args with the two failure tallies added and passes every
            // other value of e through unchanged.
            base.OnCompleted(new PortBasedReportCompletedEventArgs(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, this.switchFailures, this.portFailures, e.TotalPorts, e.TimeStarted, e.TimeEnded, e.State));
        }
    }
}

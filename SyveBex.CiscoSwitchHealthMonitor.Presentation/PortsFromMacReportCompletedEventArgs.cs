/*
 * Adds the searched MAC address to a report-completion record, built by copying every field from
 * the Reports-layer event of the same name.
 */
using System.Net.NetworkInformation;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a completed Ports From MAC report.</summary>
    public sealed class PortsFromMacReportCompletedEventArgs : ReportCompletedEventArgs
    {
        private readonly PhysicalAddress macAddress;

        public PhysicalAddress MacAddress { get { return macAddress; } }

        /// <summary>
        /// Always passes 0 to the base constructor's fourth argument, which this constructor does
        /// not expose to callers.
        /// </summary>
        internal PortsFromMacReportCompletedEventArgs(bool cancelled, int switchCount, int processedSwitchCount, System.DateTime timeStarted, System.DateTime timeEnded, PhysicalAddress macAddress, object state)
            : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
        {
            this.macAddress = macAddress;
        }

        internal PortsFromMacReportCompletedEventArgs(Reports.PortsFromMacReportCompletedEventArgs e)
            : this(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.TimeStarted, e.TimeEnded, e.MacAddress, e.State)
        {
        }
    }
}

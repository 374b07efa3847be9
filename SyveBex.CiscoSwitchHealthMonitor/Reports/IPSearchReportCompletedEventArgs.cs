/*
 * Completion data for an IP search report; it adds the searched address to the base completion
 * fields.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Net;

    public sealed class IPSearchReportCompletedEventArgs : ReportCompletedEventArgs
    {
        private readonly IPAddress ipAddress;

        public IPAddress IPAddress
        {
            get { return ipAddress; }
        }

        /// <summary>
        /// The fourth base argument, which the port-based completion data fills with a port count,
        /// is fixed at 0 here.
        /// </summary>
        internal IPSearchReportCompletedEventArgs(Boolean cancelled, Int32 switchCount, Int32 processedSwitchCount, DateTime timeStarted, DateTime timeEnded, IPAddress ipAddress, Object state)
        : base(cancelled, switchCount, processedSwitchCount, 0, timeStarted, timeEnded, state)
        {
            this.ipAddress = ipAddress;
        }
    }
}

/*
 * Carries a switch's host name from a report to handlers, adding the name string to the switch
 * held by the base class. Only this assembly can construct it.
 */
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class HostNameReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly string hostname;

        public string HostName
        {
            get
            {
                return this.hostname;
            }
        }

        internal HostNameReportResultReceivedEventArgs(Switch theSwitch, string hostname) : base(theSwitch)
        {
            this.hostname = hostname;
        }
    }
}

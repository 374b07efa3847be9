/*
 * Carries the spanning tree type found for one switch, set once by the internal constructor and
 * exposed read-only.
 */
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.SNMP;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class SpanningTreeTypeReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly SpanningTreeType spanningTreeType;

        public SpanningTreeType SpanningTreeType
        {
            get { return spanningTreeType; }
        }

        internal SpanningTreeTypeReportResultReceivedEventArgs(Switch theSwitch, SpanningTreeType spanningTreeType)
            : base(theSwitch)
        {
            this.spanningTreeType = spanningTreeType;
        }
    }
}

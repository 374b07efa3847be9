using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using SyveBex.CiscoSwitchHealthMonitor.SNMP;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report that determines the type of spanning tree running on a switch.
    /// </summary>
    public sealed class SpanningTreeTypeReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="Switch"/> that the report was run on.
        /// </summary>
        public Switch Switch
        {
            get { return theSwitch; }
        }

        /// <summary>
        /// Gets the type of spanning tree running on the switch.
        /// </summary>
        public SpanningTreeType SpanningTreeType
        {
            get { return spanningTreeType; }
        }

        readonly Switch theSwitch;
        readonly SpanningTreeType spanningTreeType;

        /// <summary>
        /// The switch must be non-null, and the spanning tree type must be a defined member of the
        /// enum.
        /// </summary>
        internal SpanningTreeTypeReportResultEventArgs
            ( Switch theSwitch
            , SpanningTreeType spanningTreeType)
        {
            Contract.Requires<ArgumentNullException>(theSwitch != null);
            // An undefined enum value fails this check with ArgumentNullException rather than
            // ArgumentException.
            Contract.Requires<ArgumentNullException>(Enum.IsDefined(typeof(SpanningTreeType), spanningTreeType));

            this.theSwitch = theSwitch;
            this.spanningTreeType = spanningTreeType;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(theSwitch != null);
            Contract.Invariant(Enum.IsDefined(typeof(SpanningTreeType), spanningTreeType));
        }
        
        /// <summary>
        /// Chains to the main constructor, so the received event's values must meet the same
        /// preconditions.
        /// </summary>
        internal SpanningTreeTypeReportResultEventArgs
            (   SpanningTreeTypeReportResultReceivedEventArgs e)
            :   this
                (   e.Switch
                ,   e.SpanningTreeType)
        {
            Contract.Requires<ArgumentNullException>(e != null);
        }
    }
}

using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report for looking up the local time on a switch.
    /// </summary>
    public sealed class LocalTimeReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="Switch"/> that the report was run on.
        /// </summary>
        public Switch Switch
        {
            get { return theSwitch; }
        }

        /// <summary>
        /// Gets the local time of the switch.
        /// </summary>
        public DateTime? LocalTime
        {
            get { return localTime; }
        }

        readonly Switch theSwitch;
        readonly DateTime? localTime;

        /// <summary>
        /// Private, so instances are only built from a received report event. The local time may be
        /// null.
        /// </summary>
        LocalTimeReportResultEventArgs
            (Switch theSwitch
            , DateTime? localTime)
        {
            Contract.Requires<ArgumentNullException>(theSwitch != null);
            //localTime Nullable

            this.theSwitch = theSwitch;
            this.localTime = localTime;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(theSwitch != null);
            //localTime Nullable
        }

        /// <summary>
        /// Chains to the private constructor, so the switch in the received event must be non-null.
        /// </summary>
        internal LocalTimeReportResultEventArgs
            (LocalTimeReportResultReceivedEventArgs e)
            : this
                ( e.Switch
                , e.LocalTime )
        {
            Contract.Requires<ArgumentNullException>(e != null);
        }
    }
}

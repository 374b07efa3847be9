using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report for sytem uptime run on a switch.
    /// </summary>
    public sealed class UpTimeReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="Switch"/> that the report was run on.
        /// </summary>
        public Switch Switch
        {
            get { return theSwitch; }
        }
        
        /// <summary>
        /// Gets the system uptime of the switch.
        /// </summary>
        public int? UpTime
        {
            get { return upTime; }
        }

        readonly Switch theSwitch;
        readonly int? upTime;

        /// <summary>
        /// Copies a report result into presentation form. The switch must be non-null, but a null
        /// uptime is kept as given, so consumers must handle a result without a value.
        /// </summary>
        internal UpTimeReportResultEventArgs
            (Switch theSwitch, int? upTime)
        {
            Contract.Requires<ArgumentNullException>
                (theSwitch != null);
            //upTime Nullable

            this.theSwitch = theSwitch;
            this.upTime = upTime;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(theSwitch != null);
            //upTime Nullable
        }
        
        /// <summary>
        /// Chains to the main constructor, so the switch from the received event must be non-null
        /// as well.
        /// </summary>
        internal UpTimeReportResultEventArgs
            (UpTimeReportResultReceivedEventArgs e)
            : this
                ( e.Switch
                , e.UpTime )
        {
            Contract.Requires<ArgumentNullException>
                (e != null);
        }
    }
}

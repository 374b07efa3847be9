using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report for looking up system fault messages on a switch.
    /// </summary>
    public sealed class SystemFaultsReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the <see cref="Switch"/> that the report was run on.
        /// </summary>
        public Switch Switch
        {
            get { return theSwitch; }
        }

        /// <summary>
        /// Gets the fault messages that were encountered by the switch.
        /// </summary>
        public FaultMessage FaultMessages
        {
            get { return faultMessages; }
        }

        readonly Switch theSwitch;
        readonly FaultMessage faultMessages;

        /// <summary>
        /// Private, so instances are only built from a received report event.
        /// </summary>
        SystemFaultsReportResultEventArgs
            ( Switch theSwitch
            , FaultMessage faultMessages)
        {
            Contract.Requires<ArgumentNullException>(theSwitch != null);
            // Enum.IsDefined accepts only a single named value. A combination of flags that has no
            // name of its own fails this check.
            Contract.Requires<ArgumentNullException>(Enum.IsDefined(typeof(FaultMessage), faultMessages));

            this.theSwitch = theSwitch;
            this.faultMessages = faultMessages;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(theSwitch != null);
            Contract.Invariant(Enum.IsDefined(typeof(FaultMessage), faultMessages));
        }
        
        /// <summary>
        /// Chains to the private constructor, so the fault value in the received event must be a
        /// defined member of the enum.
        /// </summary>
        internal SystemFaultsReportResultEventArgs
            (   SystemFaultsReportResultReceivedEventArgs e)
            :   this
                (   e.Switch
                ,   e.FaultMessages)
        {
            Contract.Requires<ArgumentNullException>(e != null);
        }
    }
}

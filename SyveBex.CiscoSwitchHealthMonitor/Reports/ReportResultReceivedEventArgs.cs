using System;
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    /// <summary>
    /// Base event data for one switch's result from a report; subclasses add the value found.
    /// </summary>
    public class ReportResultReceivedEventArgs : EventArgs
    {
        private readonly Switch theSwitch;

        public Switch Switch
        {
            get
            {
                return this.theSwitch;
            }
        }

        internal ReportResultReceivedEventArgs(Switch theSwitch)
        {
            this.theSwitch = theSwitch;
        }
    }
}

/*
 * Carries the local time a report read from a switch, adding a readonly DateTime to the switch
 * held by the base class. The constructor is internal.
 */
using System;
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class LocalTimeReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        private readonly DateTime localTime;

        public DateTime LocalTime
        {
            get
            {
                return this.localTime;
            }
        }

        internal LocalTimeReportResultReceivedEventArgs(Switch theSwitch, DateTime localTime) : base(theSwitch)
        {
            this.localTime = localTime; 
        }
    }
}

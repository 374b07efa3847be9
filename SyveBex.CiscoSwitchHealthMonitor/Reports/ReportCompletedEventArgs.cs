/*
 * Summary handed out when a report finishes. It holds whether the report was cancelled, how many
 * switches it targeted and processed, a total port count, start and end times, and the caller's
 * state. All values are fixed by the internal constructor, and ReportDuration is derived from the
 * two times. Unlike the other event argument types here, the class is not sealed.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{

    public class ReportCompletedEventArgs : EventArgs
    {

        private readonly bool cancelled;
        private readonly int switchCount;
        private readonly int processedSwitchCount;
        private readonly int totalPorts;
        private readonly DateTime timeStarted;
        private readonly DateTime timeEnded;
        private readonly object state;

        public bool Cancelled
        {
            get
            {
                return this.cancelled;
            }
        }

        public int SwitchCount
        {
            get
            {
                return this.switchCount;
            }
        }

        public int ProcessedSwitchCount
        {
            get
            {
                return this.processedSwitchCount;
            }
        }

        public int TotalPorts
        {
            get
            {
                return totalPorts;
            }
        }

        public DateTime TimeStarted
        {
            get
            {
                return this.timeStarted;
            }
        }

        public DateTime TimeEnded
        {
            get
            {
                return this.timeEnded;
            }
        }

        public TimeSpan ReportDuration
        {
            get
            {
                // Computed on each read. For example, a start of 10:00:00 and an end of 10:02:30
                // give 2 minutes 30 seconds; an end before the start gives a negative span.
                return this.timeEnded - this.timeStarted;
            }
        }

        public object State
        {
            get
            {
                return this.state;
            }
        }

        internal ReportCompletedEventArgs(bool cancelled, int switchCount, int processedSwitchCount, int totalPorts, DateTime timeStarted, DateTime timeEnded, object state)
        {
            this.cancelled = cancelled;
            this.switchCount = switchCount;
            this.processedSwitchCount = processedSwitchCount;
            this.totalPorts = totalPorts;
            this.timeStarted = timeStarted;
            this.timeEnded = timeEnded;
            this.state = state;
        }
    }

}

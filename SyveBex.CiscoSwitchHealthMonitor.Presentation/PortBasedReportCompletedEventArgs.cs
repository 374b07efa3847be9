/*
 * Moves a Reports-layer port-based completion result into the presentation layer. On top of the
 * base completion fields, it adds how many switches failed as a whole and how many single ports
 * failed. The second constructor copies each field of the Reports event args into the first
 * constructor, where the two failure counts are checked.
 */
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the completion of a port-based report.
    /// </summary>
    public sealed class PortBasedReportCompletedEventArgs : ReportCompletedEventArgs
    {
        #region Properties

        /// <summary>
        /// Gets the number of switches where the report failed.
        /// </summary>
        public int SwitchLevelFailures
        {
            get { return switchLevelFailures; }
        }

        /// <summary>
        /// Gets the number of failed ports.
        /// </summary>
        public int PortLevelFailures
        {
            get { return portLevelFailures; }
        }

        readonly int switchLevelFailures;
        readonly int portLevelFailures;

        #endregion

        #region Constructors

        internal PortBasedReportCompletedEventArgs
            ( bool cancelled
            , int switchCount
            , int processedSwitchCount
            , int switchLevelFailures
            , int portLevelFailures
            , int ports
            , System.DateTime timeStarted
            , System.DateTime timeEnded
            , object state)
            : base
                ( cancelled
                , switchCount
                , processedSwitchCount
                , ports
                , timeStarted
                , timeEnded
                , state)
        {
            // Zero failures is allowed and only a negative count breaks the precondition. Nothing
            // ties either count to switchCount or ports, so a count larger than those is still
            // accepted.
            Contract.Requires(switchLevelFailures >= 0,
                "number of switch level failures is negative");
            Contract.Requires(portLevelFailures >= 0,
                "number of port level failures is negative");

            this.switchLevelFailures = switchLevelFailures;
            this.portLevelFailures = portLevelFailures;
        }

        /// <summary>
        /// The parameter type is fully qualified because both classes share one name. Inside this
        /// namespace the short name would resolve to this class, not to the Reports one.
        /// </summary>
        internal PortBasedReportCompletedEventArgs
            (SyveBex.CiscoSwitchHealthMonitor.Reports.PortBasedReportCompletedEventArgs e)
            : this
                ( e.Cancelled
                , e.SwitchCount
                , e.ProcessedSwitchCount
                , e.SwitchLevelFailures
                , e.PortLevelFailures
                , e.TotalPorts
                , e.TimeStarted
                , e.TimeEnded
                , e.State )
        { }
        #endregion
    }
}

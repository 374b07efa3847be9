/*
 * Carries one port's duplex result: the switch passed to the base class, the interface description
 * and alias, and the duplex state. All three values are set once by the internal constructor and
 * exposed read-only.
 */
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class DuplexReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// When contracts are checked, the stored state must be Full or Half.
        /// </summary>
        [ContractInvariantMethod]
        private void ObjectInvariant() {
            Contract.Invariant(duplexState == DuplexState.Full || duplexState == DuplexState.Half);
        }
        private readonly DuplexState duplexState;
        private readonly string interfaceDescription;
        private readonly string interfaceAlias;

        public DuplexState DuplexState
        {
            get { return duplexState; }
        }

        public string InterfaceDescription
        {
            get { return interfaceDescription; }
        }

        public string InterfaceAlias
        {
            get { return interfaceAlias; }
        }

        internal DuplexReportResultReceivedEventArgs(Switch theSwitch, string interfaceDescription, string interfaceAlias, DuplexState duplexState)
            : base(theSwitch)
        {
            this.interfaceDescription = interfaceDescription;
            this.interfaceAlias = interfaceAlias;
            this.duplexState = duplexState;
        }
    }
}

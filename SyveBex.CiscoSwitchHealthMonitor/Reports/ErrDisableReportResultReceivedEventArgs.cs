/*
 * Event data for one err-disable report result: the switch, passed to the base class, a port name,
 * and that port's err-disable state as a flag. The invariant requires the port string to be
 * non-null. Only this assembly can create instances.
 */
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{

    public sealed class ErrDisableReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {

        private readonly bool errDisableState;
        private readonly string port;

        public bool ErrDisableState
        {
            get
            {
                return this.errDisableState;
            }
        }

        public string Port
        {
            get
            {
                return this.port;
            }
        }

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.port != null);
        }

        internal ErrDisableReportResultReceivedEventArgs(Switch theSwitch, string port, bool errDisableState)
            : base(theSwitch)
        {
            this.port = port;
            this.errDisableState = errDisableState;
        }

    }

}

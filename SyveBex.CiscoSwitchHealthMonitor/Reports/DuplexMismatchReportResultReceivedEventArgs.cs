/*
 * Holds one duplex mismatch result between two linked ports. Values ending in 1 belong to the
 * switch passed to the base class, and values ending in 2 belong to the far side, which is known
 * only by its IP address. Each side carries its own hostname, interface and DuplexState, and all
 * of them are fixed at construction.
 */
using System.Diagnostics.Contracts;
using System.Net;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
    public sealed class DuplexMismatchReportResultReceivedEventArgs : ReportResultReceivedEventArgs {
        private readonly IPAddress switch2;
        private readonly string hostname1;
        private readonly string hostname2;
        private readonly string interface1;
        private readonly string interface2;
        private readonly DuplexState duplexState1;
        private readonly DuplexState duplexState2;

        public IPAddress Switch2 {
            get { return switch2; }
        }
        public string HostName1 {
            get { return hostname1; }
        }
        public string HostName2 {
            get { return hostname2; }
        }
        public string Interface1 {
            get { return interface1; }
        }
        public string Interface2 {
            get { return interface2; }
        }
        public DuplexState DuplexState1 {
            get { return duplexState1; }
        }
        public DuplexState DuplexState2 {
            get { return duplexState2; }
        }

        /// <summary>
        /// The parameter order differs from the CDP result: here hostnames come before interfaces,
        /// so callers must match this signature.
        /// </summary>
        internal DuplexMismatchReportResultReceivedEventArgs(Switch switch1, IPAddress switch2, string hostname1, string hostname2, string interface1, string interface2, DuplexState duplexState1,
                                                  DuplexState duplexState2)
            : base(switch1) {
            this.switch2 = switch2;
            this.hostname1 = hostname1;
            this.hostname2 = hostname2;
            this.interface1 = interface1;
            this.interface2 = interface2;
            this.duplexState1 = duplexState1;
            this.duplexState2 = duplexState2;
        }
    }
}

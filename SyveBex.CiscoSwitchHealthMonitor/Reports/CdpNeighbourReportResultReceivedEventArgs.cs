/*
 * Holds one CDP neighbour result, which links a switch to one of its neighbours. Fields ending in
 * 1 describe the local switch and fields ending in 2 describe the neighbour, which is identified
 * only by IP address. Nothing changes after construction, and the constructor is internal, so only
 * this assembly creates these objects.
 */
using System.Diagnostics.Contracts;
using System.Net;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports {
    public sealed class CdpNeighbourReportResultReceivedEventArgs : ReportResultReceivedEventArgs {
        private readonly IPAddress switch2;
        private readonly string interface1;
        private readonly string interface2;
        private readonly string hostname1;
        private readonly string hostname2;
        private readonly string platform1;
        private readonly string platform2;

        public IPAddress Switch2 {
            get { return switch2; }
        }
        public string Interface1 {
            get { return interface1; }
        }
        public string Interface2 {
            get { return interface2; }
        }
        public string HostName1 {
            get { return hostname1; }
        }
        public string HostName2 {
            get { return hostname2; }
        }
        public string Platform1 {
            get { return platform1; }
        }
        public string Platform2 {
            get { return platform2; }
        }

        /// <summary>
        /// The first switch goes to the base constructor; every other value is stored unchanged in
        /// the field of the same name.
        /// </summary>
        internal CdpNeighbourReportResultReceivedEventArgs(Switch switch1, IPAddress switch2, string interface1, string interface2, string hostname1, string hostname2, string platform1,
                                                string platform2)
            : base(switch1) {
            this.switch2 = switch2;
            this.interface1 = interface1;
            this.interface2 = interface2;
            this.hostname1 = hostname1;
            this.hostname2 = hostname2;
            this.platform1 = platform1;
            this.platform2 = platform2;
        }
    }
}

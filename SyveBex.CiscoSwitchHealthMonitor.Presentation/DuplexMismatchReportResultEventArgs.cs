using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using System.Net;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report that looks for duplex mismatch faults around the network.
    /// </summary>
    public sealed class DuplexMismatchReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the switch at one end of the duplex mismatch.
        /// </summary>
        public Switch Switch1
        {
            get { return switch1; }
        }

        /// <summary>
        /// Gets the IP address of the switch at the other end of the duplex mismatch.
        /// </summary>
        public IPAddress Switch2
        {
            get { return switch2; }
        }

        /// <summary>
        /// Gets the hostname of the switch at one end of the duplex mismatch.
        /// </summary>
        public string HostName1
        {
            get { return hostname1; }
        }

        /// <summary>
        /// Gets the hostname of the switch at the other end of the duplex mismatch.
        /// </summary>
        public string HostName2
        {
            get { return hostname2; }
        }

        /// <summary>
        /// Gets the name of the port of the switch at one end of the duplex mismatch.
        /// </summary>
        public string Interface1
        {
            get { return interface1; }
        }

        /// <summary>
        /// Gets the name of the port of the switch at the other end of the duplex mismatch.
        /// </summary>
        public string Interface2
        {
            get { return interface2; }
        }

        /// <summary>
        /// Gets the port duplex state of the port on the switch at one end of the duplex mismatch.
        /// </summary>
        public DuplexState DuplexState1
        {
            get { return duplexState1; }
        }

        /// <summary>
        /// Gets the port duplex state of the port on the switch at the other end of the duplex mismatch.
        /// </summary>
        public DuplexState DuplexState2
        {
            get { return duplexState2; }
        }

        readonly Switch switch1;
        readonly IPAddress switch2;
        readonly string hostname1;
        readonly string hostname2;
        readonly string interface1;
        readonly string interface2;
        readonly DuplexState duplexState1;
        readonly DuplexState duplexState2;

        /// <summary>
        /// Only the first switch and hostname are checked here. The second switch address and
        /// hostname are not checked, so either may be null or empty.
        /// </summary>
        internal DuplexMismatchReportResultEventArgs
            ( Switch switch1
            , IPAddress switch2
            , string hostname1
            , string hostname2
            , string interface1
            , string interface2
            , DuplexState duplexState1
            , DuplexState duplexState2)
        {
            Contract.Requires<ArgumentNullException>(switch1 != null);
            //switch2 validated in DB before presentation
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(hostname1));
            //hostname2 validated in DB before presentation
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(interface1));
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(interface2));
            // A cast integer outside the DuplexState members fails this check, and it throws
            // ArgumentNullException rather than ArgumentException.
            Contract.Requires<ArgumentNullException>(Enum.IsDefined(typeof(DuplexState), duplexState1));
            Contract.Requires<ArgumentNullException>(Enum.IsDefined(typeof(DuplexState), duplexState2));

            this.switch1 = switch1;
            this.switch2 = switch2;
            this.hostname1 = hostname1;
            this.hostname2 = hostname2;
            this.interface1 = interface1;
            this.interface2 = interface2;
            this.duplexState1 = duplexState1;
            this.duplexState2 = duplexState2;
        }

        /// <summary>
        /// The invariant mirrors the constructor checks exactly. It holds no rule for the second
        /// switch or hostname, so adding a check for them here would need a matching precondition
        /// in the constructor.
        /// </summary>
        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(switch1 != null);
            Contract.Invariant(!string.IsNullOrEmpty(hostname1));
            Contract.Invariant(!string.IsNullOrEmpty(interface1));
            Contract.Invariant(!string.IsNullOrEmpty(interface2));
            Contract.Invariant(Enum.IsDefined(typeof(DuplexState), duplexState1));
            Contract.Invariant(Enum.IsDefined(typeof(DuplexState), duplexState2));
        }

        /// <summary>
        /// Every field of the received event is passed through unchanged, so it must meet the same
        /// preconditions.
        /// </summary>
        internal DuplexMismatchReportResultEventArgs
            (   DuplexMismatchReportResultReceivedEventArgs e)
            :   this
                (   e.Switch
                ,   e.Switch2
                ,   e.HostName1
                ,   e.HostName2
                ,   e.Interface1
                ,   e.Interface2
                ,   e.DuplexState1
                ,   e.DuplexState2 )
        {
            Contract.Requires<ArgumentNullException>(e != null);
        }
    }
}

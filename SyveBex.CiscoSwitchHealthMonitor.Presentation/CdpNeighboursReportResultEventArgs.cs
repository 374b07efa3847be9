using System;
using System.Net;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about a CDP Neighbours report result.</summary>
    public sealed class CdpNeighboursReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// The fields are readonly and set only by the constructor, so every handler sees the
        /// values the report produced. No field is checked, so any of them may be null.
        /// </summary>
        private readonly Switch switch1;
        private readonly IPAddress switch2;
        private readonly string interface1;
        private readonly string interface2;
        private readonly string hostname1;
        private readonly string hostname2;
        private readonly string platform1;
        private readonly string platform2;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch1 { get { return switch1; } }
        /// <summary>
        /// Switch 2 is held only as an IP address, while switch 1 is a Switch node. A handler has
        /// no node object for the far end of the link.
        /// </summary>
        public IPAddress Switch2 { get { return switch2; } }
        /// <summary>
        /// The numbered pairs correspond: each "1" member describes switch 1 and each "2" member
        /// describes switch 2. Keep this pairing if members are added or reordered.
        /// </summary>
        public string Interface1 { get { return interface1; } }
        public string Interface2 { get { return interface2; } }
        public string HostName1 { get { return hostname1; } }
        public string HostName2 { get { return hostname2; } }
        public string Platform1 { get { return platform1; } }
        public string Platform2 { get { return platform2; } }

        /// <summary>Initialises a new instance of the <see cref="CdpNeighboursReportResultEventArgs"/> class.</summary>
        /// <param name="switch1">The switch whose interface the report result corresponds to.</param>
        /// <param name="switch2">The IP address of the attached switch.</param>
        /// <param name="interface1">The name of the interface on switch 1 that is attached to switch 2.</param>
        /// <param name="interface2">The name of the interface on switch 2 that is attached to switch 1.</param>
        /// <param name="hostname1">The host name of switch 1</param>
        /// <param name="hostname2">The host name of switch 2</param>
        /// <param name="platform1">The platform type of switch 1</param>
        /// <param name="platform2">The platform type of switch 2</param>
        internal CdpNeighboursReportResultEventArgs(Switch switch1, IPAddress switch2, string interface1, string interface2, string hostname1, string hostname2, string platform1, string platform2)
        {
            // Values are stored as passed. Interface names, host names and platforms are not
            // checked for null or empty.
            this.switch1 = switch1;
            this.switch2 = switch2;
            this.interface1 = interface1;
            this.interface2 = interface2;
            this.hostname1 = hostname1;
            this.hostname2 = hostname2;
            this.platform1 = platform1;
            this.platform2 = platform2;
        }

        /// <summary>Initialises a new instance of the <see cref="CdpNeighboursReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal CdpNeighboursReportResultEventArgs(CdpNeighbourReportResultReceivedEventArgs e)
            : this(e.Switch, e.Switch2, e.Interface1, e.Interface2, e.HostName1, e.HostName2, e.Platform1, e.Platform2)
        {
        }
    }
}

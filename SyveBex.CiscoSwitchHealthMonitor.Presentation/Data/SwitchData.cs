using System;
using System.Net;
using System.Diagnostics.Contracts;

using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation.Data
{
    /// <summary>
    /// Represents a leaf node in the binary tree.
    /// </summary>
    public sealed class SwitchData : NodeData
    {
        /// <summary>
        /// Gets the ip of the switch.
        /// </summary>
        /// <value>The ip of the switch.</value>
        public IPAddress IP
        {
            get { return ip; }
        }

        /// <summary>
        /// Gets the hostname of the switch.
        /// </summary>
        /// <value>The hostname of the switch.</value>
        public string HostName
        {
            get { return hostname; }
            internal set { hostname = value; }
        }

        /// <summary>
        /// Gets or sets the reachability state of the switch.
        /// </summary>
        /// <value>
        /// The reachability state of the switch.
        /// </value>
        public ReachabilityState Reachability { get; set; }

        readonly IPAddress ip;
        string hostname;

        /// <summary>
        /// Creates the switch with no parent group.
        /// </summary>
        internal SwitchData
            (Switch   switchNode)
            : this(switchNode, null) { }

        internal SwitchData
            (   Switch  switchNode
            ,   GroupData   parentNodeData)
            :   base(parentNodeData)
        {
            Contract.Requires<ArgumentNullException>(switchNode != null);

            // Copies the values from the node at construction. Later changes to the node are not
            // reflected here unless the setters are used.
            this.ip = switchNode.IP;
            this.hostname = switchNode.HostName;
            this.Reachability = (ReachabilityState)switchNode.Reachability;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            // Relies on the node always supplying a non-null IP address. The constructor itself
            // does not check it.
            Contract.Invariant(ip != null);
        }
    }
}

/*
 * Keeps a two-way mapping between Nodes-layer Group and Switch objects and their presentation
 * GroupData and SwitchData. This lets callers translate in either direction. Two dictionaries are
 * kept in step: Add writes both of them, and each Remove deletes the pair from both. The typed
 * indexers and Get overloads cast the stored base type back to the concrete kind. They rely on
 * Add's check that a Group is paired only with GroupData and a Switch only with SwitchData. Every
 * lookup and removal requires the key to be present already.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation.Utilities
{
    class NodeDataMap
    {
        /// <summary>
        /// Forward and reverse halves of the same pairing. Each entry here has exactly one matching
        /// entry in nodeDataToNode, as long as every change goes through Add and Remove.
        /// </summary>
        readonly IDictionary<SyveBex.CiscoSwitchHealthMonitor.Nodes.Node, NodeData> nodeToNodeData;
        readonly IDictionary<NodeData, SyveBex.CiscoSwitchHealthMonitor.Nodes.Node> nodeDataToNode;

        internal NodeDataMap ()
        {
            this.nodeToNodeData = new Dictionary<SyveBex.CiscoSwitchHealthMonitor.Nodes.Node, NodeData>();
            this.nodeDataToNode = new Dictionary<NodeData, SyveBex.CiscoSwitchHealthMonitor.Nodes.Node>();
        }

        [ContractInvariantMethod]
        void ObjectInvariant ()
        {
            Contract.Invariant(nodeToNodeData != null);
            Contract.Invariant(nodeDataToNode != null);
        }

        #region Indexers
        /// <summary>
        /// Each indexer is a read-only shorthand for the matching Get overload, so the key must
        /// already be in the map.
        /// </summary>
        internal GroupData this[Group group]
        {
            get
            {
                Contract.Requires<ArgumentNullException>(group != null);
                return Get(group);
            }
        }

        internal SwitchData this[Switch @switch]
        {
            get
            {
                Contract.Requires<ArgumentNullException>(@switch != null);
                return Get(@switch);
            }
        }

        internal Group this[GroupData groupData]
        {
            get
            {
                Contract.Requires<ArgumentNullException>(groupData != null);

                return Get(groupData);
            }
        }

        internal Switch this[SwitchData switchData]
        {
            get
            {
                Contract.Requires<ArgumentNullException>(switchData != null);
                return Get(switchData);
            }
        }

        #endregion
        #region Add methods

        private void Add
        (   SyveBex.CiscoSwitchHealthMonitor.Nodes.Node   node
        ,   NodeData        nodeData)
        {
            Contract.Requires<ArgumentNullException>(node != null);
            Contract.Requires<ArgumentNullException>(nodeData != null);
            // The two checks reject a node or data that is already mapped on either side, which
            // keeps the map one-to-one. Without the data check, a data object paired a second time
            // would make the second Dictionary.Add throw after the first had already succeeded.
            // The two halves would then be out of step.
            Contract.Requires<ArgumentException>(!Contains(node), "The node is already in the node data map");
            Contract.Requires<ArgumentException>(!Contains(nodeData), "The node data is already in the node data map");
            // Kinds must match, and this is what lets the typed Get overloads cast without
            // checking.
            Contract.Requires<ArgumentException>((node is Group && nodeData is GroupData)
                                                || (node is Switch && nodeData is SwitchData));

            nodeToNodeData.Add(node, nodeData);
            nodeDataToNode.Add(nodeData, node);
        }

        internal void Add
            (   Group   group
            ,   GroupData   groupData)
        {
            // Casting to the base types selects the private overload. Without the casts, this call
            // would resolve to this same method and recurse forever.
            Add((SyveBex.CiscoSwitchHealthMonitor.Nodes.Node)group, (NodeData)groupData);
        }

        internal void Add
            (   Switch  theSwitch
            ,   SwitchData  switchData)
        {
            // Same casts as the Group overload, for the same reason.
            Add((SyveBex.CiscoSwitchHealthMonitor.Nodes.Node)theSwitch, (NodeData)switchData);
        }
        #endregion
        #region Get methods

        private NodeData Get
        (   SyveBex.CiscoSwitchHealthMonitor.Nodes.Node   node)
        {
            Contract.Requires<ArgumentNullException>(node != null);
            Contract.Requires<ArgumentException>(Contains(node));
            Contract.Ensures(Contract.Result<NodeData>() != null);

            return nodeToNodeData[node];
        }

        internal GroupData Get(Group group)
        {
            Contract.Requires(group != null);
            Contract.Requires<ArgumentException>(Contains(group));
            Contract.Ensures(Contract.Result<GroupData>() != null);

            // The cast holds because Add only stores a Group together with GroupData. A missing
            // key makes the dictionary indexer throw KeyNotFoundException.
            return (GroupData)nodeToNodeData[group];
        }

        internal SwitchData Get(Switch theSwitch)
        {
            Contract.Requires<ArgumentNullException>(theSwitch != null);
            Contract.Requires<ArgumentException>(Contains(theSwitch));
            Contract.Ensures(Contract.Result<SwitchData>() != null);

            return (SwitchData)nodeToNodeData[theSwitch];
        }

        private SyveBex.CiscoSwitchHealthMonitor.Nodes.Node Get
        (   NodeData    nodeData)
        {
            Contract.Requires<ArgumentNullException>(nodeData != null);
            Contract.Requires<ArgumentException>(Contains(nodeData));
            Contract.Ensures(Contract.Result<SyveBex.CiscoSwitchHealthMonitor.Nodes.Node>() != null);

            return nodeDataToNode[nodeData];
        }

        internal Group Get(GroupData groupData)
        {
            Contract.Requires<ArgumentNullException>(groupData != null);
            Contract.Requires<ArgumentException>(Contains(groupData));
            Contract.Ensures(Contract.Result<Group>() != null);

            return (Group)nodeDataToNode[groupData];
        }

        internal Switch Get(SwitchData switchData)
        {
            Contract.Requires<ArgumentNullException>(switchData != null);
            Contract.Requires<ArgumentException>(Contains(switchData));
            Contract.Ensures(Contract.Result<Switch>() != null);

            return (Switch)nodeDataToNode[switchData];
        }

        #endregion

        /// <summary>
        /// Removes the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        public void Remove
            (   SyveBex.CiscoSwitchHealthMonitor.Nodes.Node   node)
        {
            Contract.Requires<ArgumentNullException>(node != null);
            Contract.Requires<ArgumentException>(Contains(node));
            Contract.Ensures(!Contains(node));
            // The paired data is read through the forward entry, so the reverse entry is removed
            // first, while the forward entry still exists to find it. If the node is absent, the
            // indexer throws before either dictionary changes.
            if (!this.nodeDataToNode.Remove(nodeToNodeData[node]))
                throw new KeyNotFoundException();
            if (!this.nodeToNodeData.Remove(node))
                throw new KeyNotFoundException();
        }

        /// <summary>
        /// Removes the specified node data.
        /// </summary>
        /// <param name="nodeData">The node data.</param>
        public void Remove
            (   NodeData    nodeData)
        {
            Contract.Requires<ArgumentNullException>(nodeData != null);
            Contract.Requires<ArgumentException>(Contains(nodeData));
            Contract.Ensures(!Contains(nodeData));
            // Mirrors Remove(Node): the node is looked up through the reverse entry, so the
            // forward entry is removed before the reverse one.
            if (!this.nodeToNodeData.Remove(nodeDataToNode[nodeData]))
                throw new KeyNotFoundException();
            if (!this.nodeDataToNode.Remove(nodeData))
                throw new KeyNotFoundException();
        }

        #region Contains methods

        /// <summary>
        /// Determines whether the node data map contains the specified node.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        ///   <c>true</c> if the specified node is contained, <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentException">Thrown if the node is null.</exception>
        public bool Contains
            (   SyveBex.CiscoSwitchHealthMonitor.Nodes.Node   node)
        {
            Contract.Requires<ArgumentNullException>(node != null);
            // Checks only the forward dictionary. This is enough because Add and Remove always
            // change both halves together.
            return this.nodeToNodeData.ContainsKey(node);
        }

        /// <summary>
        /// Determines whether the node data map contains the specified node data.
        /// </summary>
        /// <param name="nodeData">The node data.</param>
        /// <returns>
        ///   <c>true</c> if the specified node data is contained, <c>false</c> otherwise.
        /// </returns>
        /// <exception cref="System.ArgumentException">Thrown if node data is null.</exception>
        public bool Contains
            (   NodeData  nodeData)
        {
            Contract.Requires<ArgumentNullException>(nodeData != null);
            // Checks only the reverse dictionary, trusting it to agree with the forward one.
            return this.nodeDataToNode.ContainsKey(nodeData);
        }
        #endregion
    }
}

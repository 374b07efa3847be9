using System.Collections.Generic;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Maps tree nodes to the presenter's node data and vice versa.
    /// </summary>
    internal sealed class TreeNodeMap
    {
        private readonly IDictionary<TreeNode, NodeData> nodeToData = new Dictionary<TreeNode, NodeData>();
        private readonly IDictionary<NodeData, TreeNode> dataToNode = new Dictionary<NodeData, TreeNode>();

        internal NodeData this[TreeNode node]
        {
            get { return this.Get(node); }
        }

        internal TreeNode this[NodeData nodeData]
        {
            get { return this.dataToNode[nodeData]; }
        }

        /// <summary>
        /// Adds the pair; it must be added before the node joins a sorted tree, since the sorter
        /// reads it.
        /// </summary>
        internal void Add(TreeNode node, NodeData nodeData)
        {
            this.nodeToData.Add(node, nodeData);
            this.dataToNode.Add(nodeData, node);
        }

        internal NodeData Get(TreeNode node)
        {
            return this.nodeToData[node];
        }

        internal bool Contains(NodeData nodeData)
        {
            return this.dataToNode.ContainsKey(nodeData);
        }

        /// <summary>Removes the node and all of its descendants.</summary>
        internal void Remove(TreeNode node)
        {
            foreach (TreeNode child in node.Nodes)
                this.Remove(child);
            NodeData nodeData;
            if (this.nodeToData.TryGetValue(node, out nodeData))
            {
                this.nodeToData.Remove(node);
                this.dataToNode.Remove(nodeData);
            }
        }

        internal void Clear()
        {
            this.nodeToData.Clear();
            this.dataToNode.Clear();
        }

        internal bool IsRoot(TreeNode node)
        {
            return this.Get(node).IsRoot;
        }

        internal bool IsGroup(TreeNode node)
        {
            return this.Get(node) is GroupData;
        }

        internal bool IsSwitch(TreeNode node)
        {
            return this.Get(node) is SwitchData;
        }
    }
}

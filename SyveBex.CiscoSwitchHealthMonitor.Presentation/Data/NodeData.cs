namespace SyveBex.CiscoSwitchHealthMonitor.Presentation.Data
{
    /// <summary>Provides data about a tree node.</summary>
    public abstract class NodeData
    {
        /// <summary>Gets the <see cref="NodeData"/> instance of the parent of this <see cref="NodeData"/> instance.</summary>
        public GroupData Parent
        { get; internal set; }

        /// <summary>Gets whether this <see cref="NodeData"/> is the root node.</summary>
        public bool IsRoot { get { return Parent == null; } }

        /// <summary>Gets whether this <see cref="NodeData"/> is a group or a switch.</summary>
        public NodeType NodeType { get { return this is GroupData ? NodeType.Group : NodeType.Switch; } }

        /// <summary>Initialises a new instance of the <see cref="NodeData"/> class.</summary>
        internal NodeData()
            : this(null)
        {
        }

        /// <summary>Initialises a new instance of the <see cref="NodeData"/> class.</summary>
        /// <param name="parentData">The <see cref="GroupData"/> instance of the parent nodeData.</param>
        internal NodeData(GroupData parentData)
        {
            // A null parent makes this node the root. Parent has an internal setter, so only this
            // assembly can move a node.
            Parent = parentData;
        }

        /// <summary>Determines whether this <see cref="NodeData"/> has the specified ancestor node.</summary>
        /// <returns><see langword="true"/> if this <see cref="NodeData"/> has the specified ancestor node, otherwise <see langword="false"/>.</returns>
        /// <param name="ancestorNode">The <see cref="NodeData"/> node to test as the ancestor.</param>
        public bool HasAncestor(NodeData ancestorNode)
        {
            // The walk starts at Parent, not at this node, so a node is never its own ancestor.
            for (NodeData node = Parent; node != null; node = node.Parent)
            {
                // Uses reference equality, so two separate nodes with equal data do not match.
                if (node == ancestorNode)
                    return true;
            }
            // Reached once the walk passes the root. A parent cycle would keep this loop from
            // ending.
            return false;
        }
    }
}

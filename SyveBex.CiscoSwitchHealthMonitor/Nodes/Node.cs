/*
 * Base for items in a tree whose parents are Group instances. Each node stores only its parent
 * link, and ancestry and root status are found by walking up that link.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    public abstract class Node
    {
        private Group parent;

        public abstract string Name { get; set; }

        public Group Parent
        {
            get { return parent; }
            internal set { this.parent = value; }
        }

        protected Node()
        {
        }

        /// <summary>
        /// Walks parent links upward, comparing by reference. A node is not its own ancestor, and a
        /// root node or a null argument gives false.
        /// </summary>
        public bool HasAncestor(Node ancestorNode)
        {
            Node node = Parent;
            while(node != null)
            {
                if (node == ancestorNode)
                {
                    return true;
                }
                node = node.Parent;
            }
            return false;
        }

        public abstract bool ContainsIP(System.Net.IPAddress ip);

        public bool IsRootNode()
        {
            return (Parent == null);
        }
    }
}

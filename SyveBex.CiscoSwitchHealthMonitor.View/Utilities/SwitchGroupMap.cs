using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Maps IP addresses to ListViewGroups and vice versa.
    /// </summary>
    internal sealed class SwitchGroupMap
    {
        /// <summary>
        /// Map from node to group.
        /// </summary>
        private readonly IDictionary<IPAddress, ListViewGroup> switchToGroup;

        /// <summary>
        /// Map from group to node.
        /// </summary>
        private readonly IDictionary<ListViewGroup, IPAddress> groupToSwitch;

        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchGroupMap"/> class.
        /// </summary>
        internal SwitchGroupMap()
        {
            // Both dictionaries always hold the same pairs in opposite directions. Each address
            // maps to exactly one group and each group to exactly one address.
            this.switchToGroup = new Dictionary<IPAddress, ListViewGroup>();
            this.groupToSwitch = new Dictionary<ListViewGroup, IPAddress>();
        }

        /// <summary>
        /// Gets the <see cref="IPAddress"/> from the specified group.
        /// </summary>
        internal IPAddress this[ListViewGroup group]
        {
            get
            {
                return this.Get(group);
            }
        }

        /// <summary>
        /// Gets the <see cref="ListViewGroup"/> from the specified IP address.
        /// </summary>
        internal ListViewGroup this[IPAddress ip]
        {
            get
            {
                return this.Get(ip);
            }
        }

        /// <summary>
        /// Adds the specified node and group to the map.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="treeNode">The group.</param>
        internal void Add(IPAddress node, ListViewGroup treeNode)
        {
            // A duplicate address throws ArgumentException before either map changes. A new
            // address with an already mapped group throws on the second Add, after the first map
            // has taken the entry.
            this.switchToGroup.Add(node, treeNode);
            this.groupToSwitch.Add(treeNode, node);
        }

        /// <summary>
        /// Gets the <see cref="IPAddress"/> from the specified group.
        /// </summary>
        internal IPAddress Get(ListViewGroup group)
        {
            // Throws KeyNotFoundException for a group that was never added; use Contains first
            // when unsure.
            return this.groupToSwitch[group];
        }

        /// <summary>
        /// Gets the <see cref="ListViewGroup"/> from the specified IP address.
        /// </summary>
        internal ListViewGroup Get(IPAddress ip)
        {
            // Throws KeyNotFoundException for an unknown address; use Contains first when unsure.
            return this.switchToGroup[ip];
        }

        public void Remove(ListViewGroup group)
        {
            // The lookup of the group throws KeyNotFoundException before anything is removed, so
            // an unknown group leaves both maps unchanged.
            if (!this.switchToGroup.Remove(this.groupToSwitch[group]))
            {
                throw new KeyNotFoundException();
            }

            if (!this.groupToSwitch.Remove(group))
            {
                throw new KeyNotFoundException();
            }
        }

        public void Remove(IPAddress ip)
        {
            // The lookup of the address throws KeyNotFoundException before anything is removed, so
            // an unknown address leaves both maps unchanged.
            if (!this.groupToSwitch.Remove(this.switchToGroup[ip]))
            {
                throw new KeyNotFoundException();
            }

            if (!this.switchToGroup.Remove(ip))
            {
                throw new KeyNotFoundException();
            }
        }

        public void Clear()
        {
            // Both maps are cleared together to keep them paired.
            this.groupToSwitch.Clear();
            this.switchToGroup.Clear();
        }

        public bool Contains(IPAddress ip)
        {
            return this.switchToGroup.ContainsKey(ip);
        }

        public bool Contains(ListViewGroup group)
        {
            return this.groupToSwitch.ContainsKey(group);
        }
    }
}

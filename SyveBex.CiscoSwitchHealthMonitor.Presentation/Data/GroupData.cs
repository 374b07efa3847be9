using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation.Data
{
    /// <summary>
    /// Represents a group which is an element of the binary tree.
    /// </summary>
    public sealed class GroupData : NodeData
    {
        /// <summary>
        /// Gets the name of the group.
        /// </summary>
        /// <value>The name of the group.</value>
        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        /// <summary>
        /// Gets the sub-groups of the group.
        /// </summary>
        /// <value>The groups of the group.</value>
        public IEnumerable<GroupData> Groups
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<GroupData>>() != null);

                // Returns a copy of the set, so callers cannot change the group's children through
                // this property.
                return new HashSet<GroupData>(groups);
            }
        }

        /// <summary>
        /// Gets the child switches of the group.
        /// </summary>
        /// <value>The switches of the group.</value>
        public IEnumerable<SwitchData> Switches
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<SwitchData>>() != null);

                return new HashSet<SwitchData>(switches);
            }
        }

        /// <summary>
        /// Recursively gets the child switches of the group and all child sub-groups.
        /// </summary>
        /// <value>The child switches of the group.</value>
        public IEnumerable<SwitchData> ChildSwitches
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<SwitchData>>() != null);

                // Walks the whole subtree again on every call, and each level makes a new copy of
                // its sets. A switch reached through more than one path is counted once.
                HashSet<SwitchData> returnedSwitches = new HashSet<SwitchData>(Switches);
                foreach (GroupData group in Groups)
                    returnedSwitches.UnionWith(group.ChildSwitches);
                return returnedSwitches;
            }
        }

        /// <summary>
        /// Gets the reachability state of the group.
        /// </summary>
        /// <value>The reachability state of the group.</value>
        public ReachabilityState Reachability
        {
            get
            {
                // A group with no switches anywhere below it reports Unknown, not Both.
                if (ChildSwitches.Count() == 0)
                    return ReachabilityState.Unknown;
                // Starts at Both and only moves down. One Unknown child makes the whole group
                // Unknown, Unreachable or SnmpReachable sets Unreachable, and PingReachable
                // applies only while nothing is Unreachable. For example, switches {Both,
                // PingReachable} give PingReachable, and {PingReachable, SnmpReachable} give
                // Unreachable.
                ReachabilityState state = ReachabilityState.Both;
                foreach (SwitchData switchData in Switches)
                {
                    if (switchData.Reachability == ReachabilityState.Unknown)
                        return ReachabilityState.Unknown;
                    if (switchData.Reachability == ReachabilityState.Unreachable
                        || switchData.Reachability == ReachabilityState.SnmpReachable)
                        state = ReachabilityState.Unreachable;
                    if (switchData.Reachability == ReachabilityState.PingReachable
                        && state != ReachabilityState.Unreachable)
                        state = ReachabilityState.PingReachable;
                }
                foreach (GroupData group in Groups)
                {
                    // Empty subgroups report Unknown, so they are skipped here rather than making
                    // the parent Unknown.
                    if (group.ChildSwitches.Count() > 0
                        && group.Reachability == ReachabilityState.Unknown)
                        return ReachabilityState.Unknown;
                    if (group.Reachability == ReachabilityState.Unreachable)
                        state = ReachabilityState.Unreachable;
                    if (group.Reachability == ReachabilityState.PingReachable
                        && state != ReachabilityState.Unreachable)
                        state = ReachabilityState.PingReachable;
                }   
                return state;
            }
        }

        string name;
        readonly HashSet<GroupData> groups;
        readonly HashSet<SwitchData> switches;

        internal GroupData
            (string name)
        {
            Contract.Requires<ArgumentNullException>(!string.IsNullOrWhiteSpace(name));

            this.name = name;
            this.groups = new HashSet<GroupData>();
            this.switches = new HashSet<SwitchData>();
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(!string.IsNullOrWhiteSpace(name));
            Contract.Invariant(groups != null);
            Contract.Invariant(switches != null);
        }

        /// <summary>
        /// Sets the parent link only when the child was not already present. Adding a duplicate
        /// returns false and leaves the tree unchanged.
        /// </summary>
        internal bool Add
            (GroupData subGroup)
        {
            Contract.Requires<ArgumentNullException>(subGroup != null);

            if (this.groups.Add(subGroup))
            {
                subGroup.Parent = this;
                return true;
            }
            return false;
        }

        internal bool Add
            (SwitchData subSwitch)
        {
            Contract.Requires<ArgumentNullException>(subSwitch != null);

            if (this.switches.Add(subSwitch))
            {
                subSwitch.Parent = this;
                return true;
            }
            return false;
        }
    
        /// <summary>
        /// Clears the parent link only when the child was actually removed.
        /// </summary>
        internal bool Remove
            (GroupData subGroup)
        {
            Contract.Requires<ArgumentNullException>(subGroup != null);

            if (this.groups.Remove(subGroup))
            {
                subGroup.Parent = null;
                return true;
            }
            return false;
        }

        internal bool Remove
            (SwitchData subSwitch)
        {
            Contract.Requires<ArgumentNullException>(subSwitch != null);

            if (this.switches.Remove(subSwitch))
            {
                subSwitch.Parent = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether this nodeData contains the inputted group or switch node data as a descendant.
        /// </summary>
        /// <param name="descendantNode">The group or switch node data to check for containment.</param>
        /// <returns>true if the group this contains a descendant group, else false</returns>
        /// <exception cref="System.ArgumentNullException">Thrown when descendantNode is null.</exception>
        public bool HasDescendant
            (NodeData descendantNode)
        {
            Contract.Requires<ArgumentNullException>(descendantNode != null);

            return descendantNode.HasAncestor(this);
        }
    }
}

/*
 * Carries the groups affected by a group add, remove, update or move to handlers of the
 * presenter's group events. The constructor checks that every item is a group, and the property
 * hands back that same collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.Contracts;

using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides data for group changes.
    /// </summary>
    public sealed class GroupEventArgs : PresentationEventArgs
    {
        /// <summary>
        /// Gets the groups involved.
        /// </summary>
        public IEnumerable<GroupData> Groups
        {
            get
            {
                Contract.Ensures(Contract.Result<IEnumerable<GroupData>>()
                                                        .All(group => group.NodeType == NodeType.Group));

                // Returns the collection passed to the constructor, not a copy, so a lazily built
                // sequence is evaluated again on each read.
                return this.groups;
            }
        }

        readonly IEnumerable<GroupData> groups;

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
        }

        internal GroupEventArgs(IEnumerable<GroupData> groupsAffected)
        {
            Contract.Requires<ArgumentNullException>(groupsAffected != null);
            // An empty collection passes, since All is true when there are no elements.
            Contract.Requires<ArgumentException>(groupsAffected.All(group => group.NodeType == NodeType.Group));

            this.groups = groupsAffected;
        }
    }
}

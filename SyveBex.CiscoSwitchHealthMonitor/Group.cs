/*
 * Models a named node in a tree that holds subgroups and switches, and raises an event after each
 * rename, addition or removal. Each successful add sets the child's Parent to this group and each
 * removal clears it, so parent links follow membership. Readers get snapshot copies of the direct
 * sets, while ChildSwitches and ContainsIP walk the whole subtree by recursion. Bulk adds raise
 * one event that lists only the items that were newly added.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor {
    public sealed class Group : Node {
        private string name;
        private readonly HashSet<Group> groups;
        private readonly HashSet<Switch> switches;

        /// <summary>
        /// Setting the same name again raises nothing; otherwise the event carries both the new and
        /// the old name.
        /// </summary>
        public override string Name {
            get {
                return name;
            }
            set {
                if (name == value) {
                    return;
                }

                var previousName = name;
                name = value;
                OnNameChanged(value, previousName);
            }
        }
        /// <summary>
        /// Returns a copy, so callers can enumerate it while the group changes and cannot alter the
        /// internal set through it.
        /// </summary>
        public IEnumerable<Group> Groups {
            get {
                var groupsCopy = new HashSet<Group>(groups);

                return groupsCopy;
            }
        }
        public IEnumerable<Switch> Switches {
            get {
                var switchesCopy = new HashSet<Switch>(switches);

                return switchesCopy;
            }
        }
        /// <summary>
        /// Unions this group's own switches with those of every subgroup, recursively; for example,
        /// own {s1} plus a subgroup holding {s1, s2} gives {s1, s2}.
        /// </summary>
        public IEnumerable<Switch> ChildSwitches {
            get {
                var result = new HashSet<Switch>(Switches);
                foreach (var group in Groups) {
                    result.UnionWith(group.ChildSwitches);
                }

                return result;
            }
        }

        public event EventHandler<NameChangedEventArgs> NameChanged;
        public event EventHandler<GroupEventArgs> GroupsAdded;
        public event EventHandler<GroupEventArgs> GroupsRemoved;
        public event EventHandler<SwitchEventArgs> SwitchesAdded;
        public event EventHandler<SwitchEventArgs> SwitchesRemoved;

        public Group(string name) {
            this.name = name;
            groups = new HashSet<Group>();
            switches = new HashSet<Switch>();
        }

        /// <summary>
        /// Parent is set and the event raised only when the set did not already hold the subgroup;
        /// the return value reports which case happened.
        /// </summary>
        public bool Add(Group subGroup) {
            bool addedSuccessfully = groups.Add(subGroup);
            if (addedSuccessfully) {
                subGroup.Parent = this;
                OnGroupsAdded(subGroup.AsEnumerable());
            }

            return addedSuccessfully;
        }
        /// <summary>
        /// GroupsAdded fires once after the loop, even when no group was new, in which case it
        /// carries an empty list.
        /// </summary>
        public void Add(IEnumerable<Group> subGroups) {
            var addedGroupList = new List<Group>();
            foreach (var group in subGroups) {
                var addedSuccessfully = groups.Add(group);
                if (addedSuccessfully) {
                    group.Parent = this;
                    addedGroupList.Add(group);
                }
            }

            OnGroupsAdded(addedGroupList);
        }

        public bool Add(Switch subSwitch) {
            bool addedSuccessfully = switches.Add(subSwitch);
            if (addedSuccessfully) {
                subSwitch.Parent = this;
                OnSwitchesAdded(subSwitch.AsEnumerable());
            }

            return addedSuccessfully;
        }
        /// <summary>
        /// Returns how many switches were actually new; switches already present are skipped, get
        /// no Parent change and are not in the event.
        /// </summary>
        public int Add(IEnumerable<Switch> subSwitches) {
            var addedCount = 0;
            var addedSwitchesList = new List<Switch>();
            foreach (var switchNode in subSwitches) {
                var addedSuccessfully = switches.Add(switchNode);
                if (addedSuccessfully) {
                    switchNode.Parent = this;
                    addedSwitchesList.Add(switchNode);
                    addedCount++;
                }
            }

            OnSwitchesAdded(addedSwitchesList);

            return addedCount;
        }

        /// <summary>
        /// The event is raised before Parent is cleared, so handlers still see the subgroup
        /// attached to this group.
        /// </summary>
        public bool Remove(Group subGroup) {
            var removedSuccessfully = groups.Remove(subGroup);
            if (removedSuccessfully) {
                OnGroupsRemoved(subGroup.AsEnumerable());
                subGroup.Parent = null;
            }

            return removedSuccessfully;
        }
        /// <summary>
        /// Handlers receive the sequence exactly as passed, before any removal, and the sequence is
        /// then enumerated a second time to do the removals.
        /// </summary>
        public void Remove(IEnumerable<Group> subGroups) {
            OnGroupsRemoved(subGroups);
            foreach (var subGroup in subGroups) {
                var removedSuccessfully = groups.Remove(subGroup);
                if (removedSuccessfully) {
                    subGroup.Parent = null;
                }
            }
        }

        public bool Remove(Switch subSwitch) {
            var removedSuccessfully = switches.Remove(subSwitch);
            if (removedSuccessfully) {
                OnSwitchesRemoved(new[] { subSwitch });
                subSwitch.Parent = null;
            }

            return removedSuccessfully;
        }
        /// <summary>
        /// As with groups, SwitchesRemoved fires with the input sequence first, then each switch
        /// found in the set is removed and detached.
        /// </summary>
        public void Remove(IEnumerable<Switch> subSwitches) {
            OnSwitchesRemoved(subSwitches);
            foreach (var subSwitch in subSwitches) {
                var removedSuccessfully = switches.Remove(subSwitch);
                if (removedSuccessfully) {
                    subSwitch.Parent = null;
                }
            }
        }

        /// <summary>
        /// Asks the candidate node whether this group is one of its ancestors, so the answer
        /// depends on the Parent chain.
        /// </summary>
        public bool HasDescendant(Node descendantNode) {
            return descendantNode.HasAncestor(this);
        }

        /// <summary>
        /// Checks direct switches first and then recurses into subgroups, stopping at the first
        /// match.
        /// </summary>
        public override bool ContainsIP(System.Net.IPAddress ip) {
            if (switches.Any(subSwitch => subSwitch.ContainsIP(ip))) {
                return true;
            }
            if (groups.Any(group => group.ContainsIP(ip))) {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj) {
            if (obj == null) {
                return false;
            }
            if (ReferenceEquals(this, obj)) {
                return true;
            }
            // The exact type check makes any object that is not a Group compare unequal, even when
            // its name and parent match.
            if (obj.GetType() != typeof(Group)) {
                return false;
            }

            var otherGroup = obj as Group;

            // Two distinct Group objects are equal when they share a name and their Parent values
            // compare equal with ==.
            return Name == otherGroup.Name && Parent == otherGroup.Parent;
        }

        public override string ToString() {
            // Builds a path by prepending the parent's string form, so a child "Floor1" under a
            // root "Core" gives "Core / Floor1".
            return IsRootNode() ? name : Parent + " / " + name;
        }
        private void OnNameChanged(string newName, string previousName) {
            // The delegate is copied to a local so that an unsubscribe between the null check and
            // the call cannot make the call fail.
            var handler = NameChanged;
            if (handler != null) {
                var e = new NameChangedEventArgs(this, newName, previousName);
                handler(this, e);
            }
        }
        private void OnGroupsAdded(IEnumerable<Group> groupAffected) {
            var handler = GroupsAdded;
            if (handler != null) {
                var e = new GroupEventArgs(groupAffected);
                handler(this, e);
            }
        }
        private void OnGroupsRemoved(IEnumerable<Group> groupAffected) {
            var handler = GroupsRemoved;
            if (handler != null) {
                var e = new GroupEventArgs(groupAffected);
                handler(this, e);
            }
        }
        private void OnSwitchesAdded(IEnumerable<Switch> switchAffected) {
            var handler = SwitchesAdded;
            if (handler != null) {
                var e = new SwitchEventArgs(switchAffected);
                handler(this, e);
            }
        }
        private void OnSwitchesRemoved(IEnumerable<Switch> switchAffected) {
            var handler = SwitchesRemoved;
            if (handler != null) {
                var e = new SwitchEventArgs(switchAffected);
                handler(this, e);
            }
        }
    }
}

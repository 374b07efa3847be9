/*
 * Carries the rename of a Group to event handlers: the group together with its new and previous
 * names, fixed in readonly fields by an internal constructor, so only this assembly can create the
 * args and handlers cannot alter them.
 */
using System;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    public class NameChangedEventArgs : EventArgs
    {
        private readonly Group group;
        private readonly string newName;
        private readonly string previousName;

        public Group Group
        {
            get { return group; }
        }

        public string NewName
        {
            get { return newName; }
        }

        public string PreviousName
        {
            get { return previousName; }
        }
        
        internal NameChangedEventArgs(Group groupChanged, string newName, string previousName)
        {
            group = groupChanged;
            this.newName = newName;
            this.previousName = previousName;
        }
    }
}

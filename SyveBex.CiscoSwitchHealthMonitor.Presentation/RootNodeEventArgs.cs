/*
 * Wraps the root GroupData of the node tree; BuildTree delivers it with this argument type.
 */
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    public sealed class RootNodeEventArgs : PresentationEventArgs
    {
        private readonly GroupData rootNode;

        public GroupData Root { get { return rootNode; } }

        internal RootNodeEventArgs(GroupData rootNode)
        {
            this.rootNode = rootNode;
        }
    }
}

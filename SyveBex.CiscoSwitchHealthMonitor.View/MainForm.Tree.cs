/*
 * Keeps the form's switch tree in step with the presenter's data. BuildTree replaces the whole
 * tree from the root data. The group and switch handlers add, remove, rename or move single nodes.
 * Every one of these goes through nodeMap, which pairs each TreeNode with its NodeData in both
 * directions. Switch updates from other threads are queued in pendingData under a lock, and
 * updaterTimer_Tick applies them on the UI thread. Most handlers end by refreshing the stats.
 */
using System.Linq;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// The switch tree: built from the presenter's data and kept in step with its events.
    /// </summary>
    internal sealed partial class MainForm
    {
        /// <summary>
        /// Shows the whole network.
        /// </summary>
        private void BuildTree(RootNodeEventArgs e) {
            // Redrawing is suspended while every node is replaced, so the control repaints once at
            // EndUpdate.
            this.switchDisplay.BeginUpdate();
            this.switchDisplay.Nodes.Clear();
            // The map must be emptied along with the nodes, because TreeNodeMap.Add uses
            // Dictionary.Add and would throw on a NodeData that is still mapped.
            this.nodeMap.Clear();
            TreeNode rootNode = this.CreateNode(e.Root);
            this.switchDisplay.Nodes.Add(rootNode);
            rootNode.Expand();
            this.switchDisplay.EndUpdate();
            this.switchDisplay.SelectedNode = rootNode;
            this.UpdateReachabilityIcons(rootNode);
            this.UpdateStats();
        }

        private void AddGroup(GroupEventArgs e) {
            foreach (GroupData group in e.Groups)
                this.AddNode(group);
            this.UpdateStats();
        }

        private void RemoveGroup(GroupEventArgs e) {
            foreach (GroupData group in e.Groups)
                this.RemoveNode(group);
            this.UpdateStats();
        }

        private void UpdateGroup(GroupEventArgs e) {
            // Groups that are not shown in the tree are skipped without error.
            foreach (GroupData group in e.Groups.Where(this.nodeMap.Contains)) {
                TreeNode node = this.nodeMap[group];
                node.Text = group.Name;
                // Put back in its parent, so that the sorted tree places it under its new name.
                TreeNode parentNode = node.Parent;
                // The root has no parent, so it is only renamed and not re-placed.
                if (parentNode != null) {
                    node.Remove();
                    parentNode.Nodes.Add(node);
                }
            }
        }

        private void MoveGroup(GroupEventArgs e) {
            foreach (GroupData group in e.Groups)
                this.MoveNode(group);
            this.UpdateStats();
        }

        private void AddSwitch(SwitchEventArgs e) {
            foreach (SwitchData switchData in e.Switches)
                this.AddNode(switchData);
            this.UpdateStats();
        }

        private void RemoveSwitch(SwitchEventArgs e) {
            foreach (SwitchData switchData in e.Switches)
                this.RemoveNode(switchData);
            this.UpdateStats();
        }

        private void MoveSwitch(SwitchEventArgs e) {
            foreach (SwitchData switchData in e.Switches)
                this.MoveNode(switchData);
            this.UpdateStats();
        }

        /// <summary>
        /// Queues switch updates; they come on report threads and are shown on the next timer
        /// tick.
        /// </summary>
        private void QueuePresentationEvent(PresentationEventArgs e) {
            // The same lock is taken in updaterTimer_Tick, so enqueueing and draining never
            // overlap.
            lock (this.pendingData)
                this.pendingData.Enqueue(e);
        }

        /// <summary>
        /// Shows the queued switch updates: new texts and icons, and the stats.
        /// </summary>
        private void updaterTimer_Tick(object sender, System.EventArgs e) {
            PresentationEventArgs[] updates;
            // The queue is copied and emptied under a single lock, so no update can slip in
            // between ToArray and Clear. Producers wait only for this copy, not for the tree work.
            lock (this.pendingData) {
                updates = this.pendingData.ToArray();
                this.pendingData.Clear();
            }
            if (updates.Length == 0)
                return;

            // Only SwitchEventArgs are used here, and each switch is drawn once however often it
            // was queued. For example, queued events naming A, A and B update A and B once each,
            // with equality as SwitchData defines it.
            foreach (SwitchData switchData in updates.OfType<SwitchEventArgs>().SelectMany(update => update.Switches).Distinct()) {
                // A switch that was removed after its update was queued is no longer mapped and is
                // skipped.
                if (!this.nodeMap.Contains(switchData))
                    continue;
                TreeNode node = this.nodeMap[switchData];
                node.Text = NodeText(switchData);
                this.UpdateReachabilityIcon(node);
            }
            this.UpdateStats();
        }

        /// <summary>
        /// Shows a node's reachability: grey while unknown, green when ping and SNMP answer,
        /// yellow when only one does, red when neither does.
        /// </summary>
        private void UpdateTreeNodeImage(TreeNode node) {
            // The node must be mapped, or the lookup throws; any data that is not SwitchData is
            // cast to GroupData.
            NodeData nodeData = this.nodeMap[node];
            SwitchData switchData = nodeData as SwitchData;
            ReachabilityState state = (switchData != null) ? switchData.Reachability : ((GroupData)nodeData).Reachability;
            string key;
            switch (state) {
                case ReachabilityState.Both:
                    key = (switchData != null) ? "switch_green.png" : "circ_green.png";
                    break;
                case ReachabilityState.PingReachable:
                case ReachabilityState.SnmpReachable:
                    key = (switchData != null) ? "switch_yellow.png" : "circ_yellow.png";
                    break;
                case ReachabilityState.Unreachable:
                    key = (switchData != null) ? "switch_red.png" : "circ_red.png";
                    break;
                default:
                    // States not listed above fall here: switches show the unknown icon, the root
                    // shows its own icon, and other groups show a folder.
                    key = (switchData != null) ? "unknown.png" : nodeData.IsRoot ? "chart_organisation.png" : "folder.png";
                    break;
            }
            // Both keys are set, so the icon does not change when the node is selected.
            node.ImageKey = key;
            node.SelectedImageKey = key;
        }

        private void UpdateStats() {
            this.UpdateSwitchStats();
            this.UpdateTotalSwitchStats();
            this.UpdateReachabilityStats();
        }

        private static string NodeText(NodeData nodeData) {
            SwitchData switchData = nodeData as SwitchData;
            if (switchData == null)
                return ((GroupData)nodeData).Name;
            return string.IsNullOrEmpty(switchData.HostName)
                ? switchData.IP.ToString()
                : string.Format("{0} ({1})", switchData.IP, switchData.HostName);
        }

        /// <summary>
        /// Creates the node and the nodes below it, each mapped before it joins the sorted tree.
        /// </summary>
        private TreeNode CreateNode(NodeData nodeData) {
            var node = new TreeNode(NodeText(nodeData));
            // The node is mapped before its children are built and before the caller adds it to
            // the tree, so every node in the subtree is already mapped when it joins.
            this.nodeMap.Add(node, nodeData);
            GroupData group = nodeData as GroupData;
            if (group != null) {
                foreach (GroupData childGroup in group.Groups)
                    node.Nodes.Add(this.CreateNode(childGroup));
                foreach (SwitchData childSwitch in group.Switches)
                    node.Nodes.Add(this.CreateNode(childSwitch));
            }
            return node;
        }

        private void AddNode(NodeData nodeData) {
            // Data that is already shown is ignored, and so is data whose parent is not shown.
            if (this.nodeMap.Contains(nodeData) || !this.nodeMap.Contains(nodeData.Parent))
                return;
            TreeNode node = this.CreateNode(nodeData);
            this.nodeMap[nodeData.Parent].Nodes.Add(node);
            this.UpdateReachabilityIcon(node);
        }

        private void RemoveNode(NodeData nodeData) {
            if (!this.nodeMap.Contains(nodeData))
                return;
            TreeNode node = this.nodeMap[nodeData];
            TreeNode parentNode = node.Parent;
            // The parent is read first, because Remove detaches the node and clears its Parent.
            node.Remove();
            // TreeNodeMap.Remove also unmaps every descendant, so no stale pairs remain for the
            // removed subtree.
            this.nodeMap.Remove(node);
            // A node without a parent has no group icon to refresh.
            if (parentNode != null)
                this.UpdateReachabilityIcon(parentNode);
        }

        /// <summary>
        /// Unlike AddNode and RemoveNode, this method makes no Contains check. Both the data and
        /// its new parent must already be mapped, or the dictionary lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private void MoveNode(NodeData nodeData) {
            TreeNode node = this.nodeMap[nodeData];
            TreeNode oldParentNode = node.Parent;
            TreeNode newParentNode = this.nodeMap[nodeData.Parent];
            node.Remove();
            newParentNode.Nodes.Add(node);
            // The new parent is expanded so that the moved node stays visible.
            newParentNode.Expand();
            // As in RemoveNode, the old parent's icon is refreshed because it has lost this child.
            this.UpdateReachabilityIcon(oldParentNode);
            this.UpdateReachabilityIcon(node);
        }
    }
}

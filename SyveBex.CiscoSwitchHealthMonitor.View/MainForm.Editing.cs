using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// Editing the network in the tree, import and export, and the links.
    /// </summary>
    internal sealed partial class MainForm
    {
        /// <summary>The group node that a drag hovers over, opened by tmrTreeNodeExpander.</summary>
        private TreeNode dragHoverNode;

        #region Tree input

        private void switchDisplay_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e) {
            // A right click on a node outside the selection selects it, so the menu is its own.
            if (e.Button == MouseButtons.Right && !this.SelectedNodes.Contains(e.Node))
                this.switchDisplay.SelectedNode = e.Node;
        }

        private void switchDisplay_MouseUp(object sender, MouseEventArgs e) {
            // The menu opens only when the click lands on a node and something is selected. A
            // right click on empty space shows nothing.
            if (e.Button == MouseButtons.Right && this.switchDisplay.GetNodeAt(e.Location) != null && this.SelectedNodes.Count > 0)
                this.DisplayTreeNodeMenu(this.switchDisplay.PointToScreen(e.Location));
        }

        /// <summary>
        /// Delete deletes the selected nodes, F2 renames the selected group.
        /// </summary>
        private void switchDisplay_KeyDown(object sender, KeyEventArgs e) {
            if (this.SelectedNodes.Count == 0)
                return;
            TreeNode node = this.SelectedNodes[0];
            if (e.KeyCode == Keys.Delete) {
                // With more than one node selected, the bulk delete is always used, whatever the
                // node kinds. A lone root is never deleted.
                if (this.SelectedNodes.Count > 1)
                    this.RequestDeleteNodes();
                else if (this.nodeMap.IsSwitch(node))
                    this.RequestDeleteSwitch();
                else if (!this.nodeMap.IsRoot(node))
                    this.RequestDeleteGroup();
                // Handled is set even when only the root is selected and nothing is deleted, so
                // the key goes no further.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F2 && this.SelectedNodes.Count == 1 && this.nodeMap.IsGroup(node) && !this.nodeMap.IsRoot(node)) {
                // Rename applies only to exactly one selected group that is not the root.
                this.RequestRenameGroup();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Names are not edited in place: a group is renamed through its dialog, so that the
        /// presenter checks the name.
        /// </summary>
        private void switchDisplay_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e) {
            // The edit is cancelled before the checks, so no node is ever edited in place,
            // switches and the root included.
            e.CancelEdit = true;
            if (this.nodeMap.IsGroup(e.Node) && !this.nodeMap.IsRoot(e.Node)) {
                this.switchDisplay.SelectedNode = e.Node;
                this.RequestRenameGroup();
            }
        }

        private void switchDisplay_ItemDrag(object sender, ItemDragEventArgs e) {
            TreeNode node = e.Item as TreeNode;
            // Only the root cannot be dragged. Any other group or switch can be moved.
            if (node != null && !this.nodeMap.IsRoot(node))
                this.switchDisplay.DoDragDrop(node, DragDropEffects.Move);
        }

        private void switchDisplay_DragOver(object sender, DragEventArgs e) {
            TreeNode target = this.switchDisplay.GetNodeAt(this.switchDisplay.PointToClient(new Point(e.X, e.Y)));
            e.Effect = this.CanDrop(e, target) ? DragDropEffects.Move : DragDropEffects.None;
            // The timer restarts only when the hovered node changes. A group therefore opens after
            // the pointer rests on it for one interval, and moving within the same node does not
            // reset the delay.
            if (target != this.dragHoverNode) {
                this.dragHoverNode = target;
                this.tmrTreeNodeExpander.Stop();
                if (target != null)
                    this.tmrTreeNodeExpander.Start();
            }
        }

        /// <summary>
        /// Moves the dragged group or switch into the group it is dropped on.
        /// </summary>
        private void switchDisplay_DragDrop(object sender, DragEventArgs e) {
            // Hover state is cleared before the checks, so a refused drop also stops a pending
            // expand.
            this.tmrTreeNodeExpander.Stop();
            this.dragHoverNode = null;
            TreeNode target = this.switchDisplay.GetNodeAt(this.switchDisplay.PointToClient(new Point(e.X, e.Y)));
            // The drop is checked again because the pointer may have moved since the last
            // DragOver.
            if (!this.CanDrop(e, target))
                return;
            // Only the presenter is asked to move the item; the tree node is not moved here.
            NodeData dragged = this.nodeMap[(TreeNode)e.Data.GetData(typeof(TreeNode))];
            // This cast relies on CanDrop having confirmed that target is a group.
            var newParent = (GroupData)this.nodeMap[target];
            // Anything that is not a GroupData is treated as a switch.
            if (dragged is GroupData)
                this.presenter.MoveGroupRequest((GroupData)dragged, newParent);
            else
                this.presenter.MoveSwitchRequest((SwitchData)dragged, newParent);
        }

        /// <summary>
        /// A node may be dropped on another group than its own, but not into itself.
        /// </summary>
        private bool CanDrop(DragEventArgs e, TreeNode target) {
            TreeNode dragged = e.Data.GetData(typeof(TreeNode)) as TreeNode;
            // Dropping on the current parent is refused because nothing would change. HasAncestor
            // refuses a drop into the dragged group's own subtree, which would nest a group inside
            // itself.
            return dragged != null && target != null && this.nodeMap.IsGroup(target) && target != dragged
                && target != dragged.Parent && !target.HasAncestor(dragged);
        }

        private void tmrTreeNodeExpander_Tick(object sender, System.EventArgs e) {
            // Stopped on the first tick, so each hover expands its node at most once.
            this.tmrTreeNodeExpander.Stop();
            // This is null after a drop or once the pointer is over no node.
            if (this.dragHoverNode != null)
                this.dragHoverNode.Expand();
        }

        #endregion

        #region Import and export

        private void ShowImportProgress() {
            this.importProgressView.Show();
        }

        private void UpdateImportProgress(ProgressEventArgs e) {
            this.importProgressView.Update(e.ProgressPercent);
        }

        private void ImportComplete(ImportCompletedEventArgs e) {
            this.importProgressView.Hide();
            // An error takes precedence over cancellation. A cancelled import without an error
            // shows no message.
            if (e.Error != null)
                MessageBox.Show(this, "The switches could not be imported: " + e.Error.Message, Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            else if (!e.Cancelled)
                MessageBox.Show(this, string.Format("{0} switches were imported; {1} were skipped.", e.ImportedCount, e.SkippedCount),
                    Resources.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ShowExportProgress() {
            this.exportProgressView.Show();
        }

        private void UpdateExportProgress(ProgressEventArgs e) {
            this.exportProgressView.Update(e.ProgressPercent);
        }

        private void ExportComplete() {
            this.exportProgressView.Hide();
        }

        #endregion

        #region Links

        /// <summary>
        /// Every product link opens the same website.
        /// </summary>
        private void flashDriveLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void netflowTrafficLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void netflowAnalyzerLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void ipScannerLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void tftpServerLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void jitterTesterLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        private void aesEncryptionLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            OpenWebsite();
        }

        #endregion
    }
}

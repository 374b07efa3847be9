/*
 * Orders tree nodes by looking up each node's NodeData in the TreeNodeMap. Root nodes go after
 * non-root ones, and groups come before switches. Groups are then ordered by alphanumeric text and
 * switches by numeric IP address.
 */
using System;
using System.Collections;
using System.Net;
using System.Windows.Forms;

using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
  internal sealed class TreeNodeSorter : IComparer {
    private readonly CaseInsensitiveComparer objectCompare;
    private readonly AlphanumComparatorFast alphanumericCompare;
    private readonly TreeNodeMap treeNodeMap;

    internal TreeNodeSorter(TreeNodeMap treeNodeMap) {
      objectCompare = new CaseInsensitiveComparer();
      alphanumericCompare = new AlphanumComparatorFast();
      this.treeNodeMap = treeNodeMap;
    }

    public int Compare(object x, object y) {
      TreeNode treeNode1 = x as TreeNode;
      TreeNode treeNode2 = y as TreeNode;

      // Anything that is not a TreeNode compares equal to everything.
      if (treeNode1 == null || treeNode2 == null) {
        return 0;
      } else {
        NodeData nodeData1 = this.treeNodeMap.Get(treeNode1);
        NodeData nodeData2 = this.treeNodeMap.Get(treeNode2);
        Type nodeType1 = nodeData1.GetType();
        Type nodeType2 = nodeData2.GetType();

        // Two roots, or two non-roots, fall through to the type checks.
        if (nodeData1.IsRoot && !nodeData2.IsRoot) {
          return 1;
        } else if (!nodeData1.IsRoot && nodeData2.IsRoot) {
          return -1;
        } else if (nodeType1 == typeof(GroupData) && nodeType2 == typeof(SwitchData)) {
          return -1;
        } else if (nodeType1 == typeof(SwitchData) && nodeType2 == typeof(GroupData)) {
          return 1;
        }
        // The checks use exact runtime types. A node type other than GroupData or SwitchData
        // throws NotImplementedException.
        if (nodeType1 == typeof(GroupData)) {
          return this.alphanumericCompare.Compare(treeNode1.Text, treeNode2.Text);
        } else if (nodeType1 == typeof(SwitchData)) {
          IPAddress address1 = ((SwitchData)nodeData1).IP;
          IPAddress address2 = ((SwitchData)nodeData2).IP;
          uint value1 = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(address1.GetAddressBytes(), 0));
          uint value2 = (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(address2.GetAddressBytes(), 0));

          return this.objectCompare.Compare(value1, value2);
        } else {
          throw new NotImplementedException();
        }
      }
    }
  }
}

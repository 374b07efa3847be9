/*
 * Holds shared helpers for WinForms threading, tree nodes and address formatting. Every Invoke
 * overload wraps its delegate into a four-argument one and pads the unused slots with null. Each
 * call therefore ends in one of two methods, one returning nothing and one returning a value. The
 * tree helpers walk Parent links, and the address helpers turn raw bytes into a number or a
 * dash-separated hex text.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities {
  internal static class Extensions {
    internal static void Invoke(this Control control, MethodInvoker action) {
      Invoke<object>(control, arg1 => action(), null);
    }

    internal static void Invoke<T>(this Control control, Action<T> action, T arg1) {
      Invoke(control, delegate(T a1, object a2) { action(a1); }, arg1, null);
    }

    internal static void Invoke<T1, T2>(this Control control, Action<T1, T2> action, T1 arg1, T2 arg2) {
      Invoke(control, delegate(T1 a1, T2 a2, object a3) { action(a1, a2); }, arg1, arg2, null);
    }

    internal static void Invoke<T1, T2, T3>(this Control control, Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3) {
      Invoke(control, delegate(T1 a1, T2 a2, T3 a3, object a4) { action(a1, a2, a3); }, arg1, arg2, arg3, null);
    }

    internal static void Invoke<T1, T2, T3, T4>(this Control control, Action<T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4) {
      // Off the UI thread, Control.Invoke runs the delegate on the control's thread and blocks
      // until it finishes. On the UI thread the delegate is called directly, which avoids
      // marshalling to itself.
      if (control.InvokeRequired) {
        control.Invoke(action, new object[] { arg1, arg2, arg3, arg4 });
      } else {
        action(arg1, arg2, arg3, arg4);
      }
    }

    internal static TResult Invoke<TResult>(this Control control, Func<TResult> function) {
      return Invoke<object, TResult>(control, arg1 => function(), null);
    }

    internal static TResult Invoke<T, TResult>(this Control control, Func<T, TResult> function, T arg1) {
      return Invoke(control, delegate(T a1, object a2) { return function(a1); }, arg1, null);
    }

    internal static TResult Invoke<T, T2, TResult>(this Control control, Func<T, T2, TResult> function,
      T arg1, T2 arg2) {
      return Invoke(control, delegate(T a1, T2 a2, object a3) { return function(a1, a2); }, arg1, arg2, null);
    }

    internal static TResult Invoke<T, T2, T3, TResult>(this Control control, Func<T, T2, T3, TResult> function,
      T arg1, T2 arg2, T3 arg3) {
      return Invoke(control, delegate(T a1, T2 a2, T3 a3, object a4) { return function(a1, a2, a3); }, arg1, arg2, arg3, null);
    }

    internal static TResult Invoke<T, T2, T3, T4, TResult>(this Control control, Func<T, T2, T3, T4, TResult> function,
      T arg1, T2 arg2, T3 arg3, T4 arg4) {

      // Control.Invoke returns object, so the result is cast back to TResult.
      return control.InvokeRequired ? (TResult)control.Invoke(function, new object[] { arg1, arg2, arg3, arg4 })
                                    : function(arg1, arg2, arg3, arg4);
    }

    internal static bool HasAncestor(this TreeNode descendantNode, TreeNode ancestorNode) {
      TreeNode currentNode = descendantNode;

      // The walk starts at the parent, so a node is never its own ancestor. It ends at a root,
      // whose Parent is null.
      while ((currentNode = currentNode.Parent) != null) {
        if (currentNode == ancestorNode) {
          return true;
        }
      }
      return false;
    }

    internal static bool HasDescendant(this TreeNode ancestorNode, TreeNode descendantNode) {
      return HasAncestor(descendantNode, ancestorNode);
    }

    public static bool IsEmpty(this TreeNode node) {
      // Counts only direct children, so a node with just grandchildren is never checked.
      return node.GetNodeCount(false) == 0;
    }

    internal static uint ToUInt32(this IPAddress address) {
      byte[] addressBytes = address.GetAddressBytes();

      uint result = (uint)addressBytes[0] << 24;
      result += (uint)addressBytes[1] << 16;
      result += (uint)addressBytes[2] << 8;
      result += addressBytes[3];
      return result;
    }

    internal static string ToFormattedString(this PhysicalAddress address) {
      string result = string.Empty;
      byte[] addressBytes = address.GetAddressBytes();

      // Each byte becomes two uppercase hex digits with a dash between bytes, so 00 1A 2B gives
      // "00-1A-2B". No bytes give an empty string.
      for (int i = 0; i < addressBytes.Length; i++) {
        result += addressBytes[i].ToString("X2");

        if (i != addressBytes.Length - 1) {
          result += '-';
        }
      }
      return result;
    }
  }
}

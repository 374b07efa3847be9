using System.Collections.Generic;

namespace SyveBex.CiscoSwitchHealthMonitor.Snmp
{
	/// <summary>
	/// A node of the tree of known OID prefixes that SnmpOids uses to name OIDs. A node with no
	/// name of its own is named after its parent and its number.
	/// </summary>
	internal sealed class OidNode
	{
		private readonly IDictionary<int, OidNode> children = new Dictionary<int, OidNode>();

		public OidNode(string name)
		{
			this.Name = name;
		}

		public string Name { get; private set; }

		public OidNode this[int arc]
		{
			get
			{
				OidNode child;
				return this.children.TryGetValue(arc, out child) ? child : null;
			}
		}

		/// <summary>
		/// Adds the nodes of oid from index on below this node, and names the last one.
		/// </summary>
		public void AddChild(int[] oid, int index, string name)
		{
			if (index >= oid.Length)
			{
				this.Name = name;
				return;
			}
			OidNode child = this[oid[index]];
			if (child == null)
			{
				child = new OidNode(this.Name + "." + unchecked((uint)oid[index]));
				this.children.Add(oid[index], child);
			}
			child.AddChild(oid, index + 1, name);
		}
	}
}

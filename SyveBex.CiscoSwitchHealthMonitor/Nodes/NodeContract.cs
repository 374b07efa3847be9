/*
 * A Node subclass whose Name getter returns null and ignores assignments, and whose ContainsIP
 * returns false.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    using System;
    using System.Net;

    internal abstract class NodeContract : Node
    {
        public override String Name
        {
            get { return default(String); }
            set { }
        }

        public override Boolean ContainsIP(IPAddress ip)
        {
            return default(Boolean);
        }
    }
}

/*
 * Event data exposing the switches a change affected. The constructor is internal, so only this
 * assembly creates it.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    using System;
    using System.Collections.Generic;

    public class SwitchEventArgs : EventArgs
    {
        private readonly IEnumerable<Switch> switches;

        public IEnumerable<Switch> Switches
        {
            get { return switches; }
        }

        internal SwitchEventArgs(IEnumerable<Switch> switchesAffected)
        {
            switches = switchesAffected;
        }
    }
}

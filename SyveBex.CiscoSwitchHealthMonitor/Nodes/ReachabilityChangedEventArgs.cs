/*
 * Carries a switch's change of reachability to event handlers: the affected Switch with its new
 * and previous ReachabilityState values. The fields are readonly and the constructor is internal,
 * so the values are fixed when this assembly raises the event.
 */
using System;
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    public class ReachabilityChangedEventArgs : EventArgs
    {
        private readonly Switch switchAffected;
        private readonly ReachabilityState newReachability;
        private readonly ReachabilityState previousReachability;

        public Switch Switch
        {
            get { return switchAffected; }
        }

        public ReachabilityState NewReachability
        {
            get { return newReachability; }
        }

        public ReachabilityState PreviousReachability
        {
            get { return previousReachability; }
        }

        /// <summary>
        /// New state comes before previous state. Both are the same type, so swapping them at a
        /// call site would compile but report the change backwards.
        /// </summary>
        internal ReachabilityChangedEventArgs(Switch switchChanged, ReachabilityState newReachability,
                                            ReachabilityState previousReachability)
        {
            switchAffected = switchChanged;
            this.newReachability = newReachability;
            this.previousReachability = previousReachability;
        }
    }
}

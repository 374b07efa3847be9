/*
 * Represents a network switch as a tree node, identified only by its IP address. The address is
 * fixed at construction and serves as Name, equality and hash code. HostName and Reachability can
 * change. Each raises its change event, carrying the new and previous values, only when an
 * assignment really changes it.
 */
using System;
using System.Diagnostics.Contracts;
using System.Net;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    public sealed class Switch : Node
    {

        /// <summary>
        /// Readonly, so the hash code stays stable while a switch is held in a hash set or
        /// dictionary.
        /// </summary>
        private readonly IPAddress ip;
        private string hostname;
        private ReachabilityState reachability;

        public override string Name
        {
            get
            {
                return this.ip.ToString();
            }

            set
            {
                // Name is derived from the address, so a switch cannot be renamed; any assignment
                // throws.
                throw new InvalidOperationException();
            }
        }

        public IPAddress IP
        {
            get
            {
                return this.ip;
            }
        }

        public string HostName
        {
            get
            {
                return this.hostname;
            }

            set
            {
                // Assigning the same value does nothing and raises no event. The field is updated
                // before the event fires, so handlers read the new value.
                if (this.hostname == value) return;

                string oldHostname = this.hostname;
                this.hostname = value;
                this.OnHostNameChanged(value, oldHostname);
            }
        }

        public ReachabilityState Reachability
        {
            get
            {
                return this.reachability;
            }

            set
            {
                // The field starts at the enum's default value, so assigning that value as the
                // first change raises nothing.
                if (this.reachability == value) return;

                ReachabilityState oldReachability = this.reachability;
                this.reachability = value;
                this.OnReachabilityChanged(value, oldReachability);
            }
        }

        public event EventHandler<HostNameChangedEventArgs> HostNameChanged;
        public event EventHandler<ReachabilityChangedEventArgs> ReachabilityChanged;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.ip != null);
        }

        public Switch(IPAddress ip)
            : this(ip, string.Empty)
        {
        }

        public Switch(IPAddress ip, string hostname)
        {
            this.ip = ip;
            this.hostname = hostname;
        }

        /// <summary>
        /// For a single switch, containment means its own address equals the one given.
        /// </summary>
        public override bool ContainsIP(IPAddress ip)
        {
            return this.ip.Equals(ip);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof(Switch)) return false;

            Switch other = (Switch)obj;
            return this.IP.Equals(other.IP);
        }

        public override int GetHashCode()
        {
            return this.IP.GetHashCode();
        }

        public override string ToString()
        {
            string parent = this.Parent == null ? string.Empty : this.Parent.ToString();
            return parent + " / " + this.ip + " (" + this.hostname + ")";
        }

        private void OnHostNameChanged(string newHostName, string previousHostName)
        {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot cause a null reference.
            EventHandler<HostNameChangedEventArgs> handler = this.HostNameChanged;
            if (handler != null)
            {
                handler(this, new HostNameChangedEventArgs(this, newHostName, previousHostName));
            }
        }

        private void OnReachabilityChanged(ReachabilityState newReachability, ReachabilityState previousReachability)
        {
            EventHandler<ReachabilityChangedEventArgs> handler = this.ReachabilityChanged;
            if (handler != null)
            {
                handler(this, new ReachabilityChangedEventArgs(this, newReachability, previousReachability));
            }
        }

    }

}

/*
 * Carries the outcome of an import: whether it was cancelled, any error, a caller-supplied state
 * object, and the IP addresses collected. Instances are built only inside this assembly and expose
 * read-only properties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Net;

namespace SyveBex.CiscoSwitchHealthMonitor.Model {
    public sealed class ImportCompletedEventArgs : EventArgs {
        private readonly bool cancelled;
        private readonly Exception exception;
        private readonly object state;
        private readonly IList<IPAddress> addresses;

        public bool Cancelled {
            get { return cancelled; }
        }
        public Exception Error {
            get { return exception; }
        }
        public object State {
            get { return state; }
        }
        public IList<IPAddress> Addresses {
            get { return addresses; }
        }

        internal ImportCompletedEventArgs(bool cancelled, Exception error, object state, IList<IPAddress> addresses) {
            this.cancelled = cancelled;
            exception = error;
            this.state = state;
            // The list reference is stored as given, so later changes to that list show through
            // Addresses.
            this.addresses = addresses;
        }
    }
}

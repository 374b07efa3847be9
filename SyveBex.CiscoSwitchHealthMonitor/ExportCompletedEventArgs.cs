/*
 * Immutable result of an export operation: whether it was cancelled, the exception that ended it
 * if any, and the caller's state object passed back as given. The constructor is internal, so only
 * this assembly can create it.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor
{

    public sealed class ExportCompletedEventArgs : EventArgs
    {

        private readonly bool cancelled;
        private readonly Exception exception;
        private readonly object state;

        public bool Cancelled
        {
            get
            {
                return this.cancelled;
            }
        }

        public Exception Error
        {
            get
            {
                return this.exception;
            }
        }

        public object State
        {
            get
            {
                return this.state;
            }
        }

        internal ExportCompletedEventArgs(bool cancelled, Exception error, object state)
        {
            this.cancelled = cancelled;
            this.exception = error;
            this.state = state;
        }

    }

}

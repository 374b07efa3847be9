/*
 * Holds a one-way cancel flag: Cancel sets it, and nothing in the class ever clears it.
 */
namespace SyveBex.CiscoSwitchHealthMonitor
{
    using System;

    internal sealed class CancellationToken
    {
        private Boolean cancellationRequested;

        public Boolean IsCancellationRequested
        {
            get { return cancellationRequested; }
        }

        public void Cancel()
        {
            cancellationRequested = true;
        }
    }
}

/*
 * Carries one progress value as a percentage, set once by code inside this assembly and read
 * through a property.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor {
    public sealed class ProgressChangedEventArgs : EventArgs {
        private readonly int progressPercent;

        public int ProgressPercent {
            get { return progressPercent; }
        }

        internal ProgressChangedEventArgs(int progressPercent) {
            this.progressPercent = progressPercent;
        }
    }
}

/*
 * Carries a single progress percentage for the presenter's import, export and report progress
 * events. The value is stored as given, and nothing here limits it to the range 0 to 100.
 */
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides progress percentage information.
    /// </summary>
    public sealed class ProgressEventArgs : PresentationEventArgs
    {
        /// <summary>
        /// Gets the percentage progress.
        /// </summary>
        public int ProgressPercent
        {
            get { return progressPercent; }
        }

        readonly int progressPercent;

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
        }

        internal ProgressEventArgs
            (   int progressPercent)
        {
            this.progressPercent = progressPercent;
        }
    }
}

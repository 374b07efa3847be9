/*
 * Describes how an import ended: either cancelled, possibly with an error, or completed with
 * counts of imported and skipped entries.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    public sealed class ImportCompletedEventArgs : PresentationEventArgs
    {
        private readonly bool cancelled;
        private readonly Exception exception;
        private readonly int importedCount;
        private readonly int skippedCount;
        
        public bool Cancelled
        {
            get { return cancelled; }
        }

        /// <summary>
        /// Null unless a constructor was given an error; a cancelled import can carry one too.
        /// </summary>
        public Exception Error
        {
            get { return exception; }
        }

        public int ImportedCount
        {
            get { return importedCount; }
        }

        public int SkippedCount
        {
            get { return skippedCount; }
        }

        /// <summary>
        /// Cancellation path: the counts keep their default of 0.
        /// </summary>
        internal ImportCompletedEventArgs(bool cancelled, Exception error = null)
        {
            this.cancelled = cancelled;
            this.exception = error;
        }

        /// <summary>
        /// Completion path: it chains with cancelled set to false and then stores the counts, so
        /// (5, 2) gives ImportedCount 5, SkippedCount 2 and Cancelled false.
        /// </summary>
        internal ImportCompletedEventArgs(int importedCount, int skippedCount, Exception error = null)
            : this(false, error)
        {
            this.importedCount = importedCount;
            this.skippedCount = skippedCount;
        }
    }
}

/*
 * Writes a set of switches to a CSV file as one header line plus one "IP,HostName" row per switch.
 * Export does this on the calling thread, and ExportAsync runs it on a thread-pool thread. Export
 * raises ProgressChanged only when the whole-number percentage changes. ExportAsync raises
 * Completed after Export returns or throws, passing the cancelled flag, any exception and the
 * caller's state. Cancel sets a shared flag that Export checks before each row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor
{
    public sealed class CsvExporter
    {
        private const String CsvHeader = "IP address,Hostname";
        private static readonly Encoding DefaultEncoding = Encoding.UTF8;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<ExportCompletedEventArgs> Completed;
        private readonly String file;
        private readonly Encoding encoding;
        /// <summary>
        /// Last percentage reported, reset to 0 by each Export, so the first event fires only once
        /// at least 1% is done.
        /// </summary>
        private Int32 lastPercentage;
        private Boolean cancelled;

        public CsvExporter(String file)
            : this(file, DefaultEncoding)
        { }

        public CsvExporter(String file, Encoding encoding)
        {
            this.file = file;
            this.encoding = encoding;
        }

        public void ExportAsync(HashSet<Switch> switches, Object state = null)
        {
            // Reset here rather than in Export, so a cancel that comes before the work item starts
            // is kept.
            this.cancelled = false;
            ThreadPool.QueueUserWorkItem(delegate (Object waitCallback)
            {
                Exception exception = null;
                // Catching here means Completed is still raised when opening or writing the file
                // fails, with the exception carried in its arguments.
                try { Export(switches); }
                catch (Exception ex) { exception = ex; }

                OnCompleted(new ExportCompletedEventArgs(this.cancelled, exception, state));
            });
        }

        public void Export(HashSet<Switch> switches)
        {
            this.lastPercentage = 0;
            var total = switches.Count;
            var written = 0;
            // The false argument truncates any existing file instead of appending to it.
            using (var streamWriter = new StreamWriter(this.file, false, this.encoding))
            {
                streamWriter.WriteLine(CsvHeader);
                foreach (var switchItem in switches)
                {
                    // A cancel stops the export before the next row; the rows written stay.
                    if (this.cancelled) { return; }
                    streamWriter.WriteLine("{0},{1}", switchItem.IP, switchItem.HostName);
                    written++;
                    UpdateProgress(written, total);
                }
            }
            // A cancel that comes after the last row has nothing left to stop.
            this.cancelled = false;
        }

        public void Cancel() { this.cancelled = true; }

        private void UpdateProgress(Int32 written, Int32 total)
        {
            // With 200 switches the first row gives 0.5, truncated to 0, so no event is raised;
            // the second row gives 1. With an empty set the loop never runs, so this division
            // never happens.
            var percentage = (Int32)((100.0f / total) * written);
            if (percentage != this.lastPercentage)
            {
                OnProgressChanged(new ProgressChangedEventArgs(percentage));
                this.lastPercentage = percentage;
            }
        }

        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            var progressChanged = this.ProgressChanged;
            if (progressChanged != null) { progressChanged(this, e); }
        }

        private void OnCompleted(ExportCompletedEventArgs e)
        {
            var completed = this.Completed;
            if (completed != null) { completed(this, e); }
        }
    }
}

/*
 * Scans a text file line by line for dotted IPv4 addresses, keeps those that
 * IPAddressHelper.TryParse accepts, and returns them with duplicates removed. Import does the work
 * on the calling thread and raises ProgressChanged whenever the whole-percent position changes.
 * ImportAsync runs Import on a thread pool thread and then raises Completed on that thread,
 * passing the cancel flag, any exception, the caller's state and the list. Cancel sets a flag that
 * Import checks before each line, so a cancelled import still returns the addresses found up to
 * that point.
 */
namespace SyveBex.CiscoSwitchHealthMonitor
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Net;
    using System.Text.RegularExpressions;
    using System.Threading;

    using SyveBex.CiscoSwitchHealthMonitor.Model;

    public sealed class FileImporter
    {
        private readonly String file;

        private Int32 lastPercentage;
        private Boolean cancelled;

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<ImportCompletedEventArgs> Completed;

        public FileImporter(String file)
        {
            this.file = file;
        }

        public void ImportAsync(Object state = null)
        {
            // Reset here rather than in Import, so a Cancel made before the work item starts is
            // kept.
            cancelled = false;
            ThreadPool.QueueUserWorkItem(waitCallback =>
                {
                    Exception exception = null;
                    IList<IPAddress> ipAddresses = null;

                    try
                    {
                        ipAddresses = Import();
                    }
                    catch (Exception ex)
                    {
                        exception = ex;
                    }

                    // Import leaves the list null only by throwing, so Completed always receives a
                    // list, which is empty after a failure.
                    if (ipAddresses == null)
                    {
                        ipAddresses = new List<IPAddress>();
                    }

                    OnCompleted(new ImportCompletedEventArgs(cancelled, exception, state, ipAddresses));
                });
        }

        public IList<IPAddress> Import()
        {
            IList<IPAddress> ipAddresses = new List<IPAddress>();

            // Reset on each call.
            lastPercentage = 0;

            String line;

            // The second argument makes the reader detect the file's encoding from a byte order
            // mark.
            using (var stream = new StreamReader(file, true))
            {
                var streamLength = stream.BaseStream.Length;

                while ((line = stream.ReadLine()) != null)
                {
                    if (cancelled)
                    {
                        break;
                    }

                    var matches = Regex.Matches(line, IPAddressHelper.IPv4AddressRegex, RegexOptions.Compiled);

                    foreach (Match match in matches)
                    {
                        var index = match.Index + match.Length;

                        if (line.Length > index)
                        {
                            var charAfter = line[index];

                            if (charAfter == '.' || Char.IsNumber(charAfter))
                            {
                                continue;
                            }
                        }

                        IPAddress address;

                        if (IPAddressHelper.TryParse(match.Value, out address))
                        {
                            ipAddresses.Add(address);
                        }
                    }

                    // This is the underlying stream's position, which runs ahead of the current
                    // line by the reader's buffer. Progress therefore moves in buffer-sized steps
                    // rather than line by line.
                    var streamPosition = stream.BaseStream.Position;

                    UpdateProgress(streamPosition, streamLength);
                }
            }

            Trace.TraceInformation("Found a total of {0} IP addresses in file.", ipAddresses.Count);

            ipAddresses = ipAddresses.RemoveDuplicates();

            Trace.TraceInformation("Found a total of {0} distinct IP addresses in file.", ipAddresses.Count);

            return ipAddresses;
        }

        public void Cancel()
        {
            cancelled = true;
        }

        private void UpdateProgress(Int64 streamPosition, Int64 streamLength)
        {
            // Example: a length of 2000 and a position of 1024 give 51.2, which is truncated to
            // 51. An empty file yields no lines and never reaches this call, so the length is
            // never zero here.
            var percentage = (Int32)(100f / streamLength * streamPosition);

            // Only a change raises the event. Because lastPercentage starts at 0, 0% itself is
            // never reported.
            if (percentage != lastPercentage)
            {
                OnProgressChanged(new ProgressChangedEventArgs(percentage));

                lastPercentage = percentage;
            }
        }

        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            var handler = ProgressChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCompleted(ImportCompletedEventArgs e)
        {
            var handler = Completed;

            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}

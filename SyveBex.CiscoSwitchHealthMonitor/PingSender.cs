using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace SyveBex.CiscoSwitchHealthMonitor
{

    /// <summary>
    /// Sends ICMP pings to many hosts while capping how many are outstanding at once, and raises
    /// one ResultReceived per host on a dedicated background thread.
    /// </summary>
    public sealed class PingSender
    {

        public event EventHandler<PingReachabilityEventArgs> ResultReceived;

        public int Timeout { get; set; }
        /// <summary>
        /// Written with Interlocked.Exchange so a new limit takes effect for a waiting Ping loop
        /// without needing the sync lock.
        /// </summary>
        public int MaxConcurrentPings
        {
            get
            {
                return this.maxConcurrentPings;
            }
            set
            {
                Interlocked.Exchange(ref this.maxConcurrentPings, value);
            }
        }
        public int PingsPerHost { get; set; }
        public double TimeBetweenHostPings { get; set; }
        public int ActivePings
        {
            get
            {
                return activePingsCount;
            }
        }

        private readonly byte[] buffer = Encoding.ASCII.GetBytes("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");

        // Ping response object are queued into a queue that's being processed in its own thread.
        // This is to prevent user event handling logic in the ResultReceived event from preventing ping responses from being dequeued during high loads.
        private readonly Queue<PingReachabilityEventArgs> queuedResponseEventArgs;
        private Thread responseEventThread = null;
        private readonly AutoResetEvent queuedResponseResetEvent;

        private readonly AutoResetEvent resetEvent = new AutoResetEvent(true);
        private readonly HashSet<PingRequest> pingRequests = new HashSet<PingRequest>();
        private int maxConcurrentPings;
        private int activePingsCount;
        private readonly object syncLock;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
            Contract.Invariant(this.maxConcurrentPings >= 0);
        }

        public PingSender(int timeout, int maxConcurrentPings, int pingsPerHost, double timeBetweenHostPings)
        {
            this.Timeout = timeout;
            this.maxConcurrentPings = maxConcurrentPings;
            this.PingsPerHost = pingsPerHost;
            this.TimeBetweenHostPings = timeBetweenHostPings;
            this.syncLock = new object();
            // Initial capacity is a sizing hint only; the queue grows past it when responses
            // arrive faster than handlers consume them.
            this.queuedResponseEventArgs = new Queue<PingReachabilityEventArgs>(2 * maxConcurrentPings);
            this.queuedResponseResetEvent = new AutoResetEvent(false);

            //Create and start response queue processing thread with below normal priority
            this.responseEventThread = new Thread(new ThreadStart(this.ProcessQueuedResponseEventArgs));
            // Background so the never-ending dispatch loop does not keep the process alive at
            // shutdown.
            this.responseEventThread.IsBackground = true;
            this.responseEventThread.Priority = ThreadPriority.BelowNormal;
            this.responseEventThread.Name = "PingResponseEventThread";
            this.responseEventThread.Start();  
        }

        /// <summary>
        /// Blocks the caller until each host can be admitted under MaxConcurrentPings; returns
        /// early, leaving remaining addresses unpinged, once cancellation is requested.
        /// </summary>
        internal void Ping(IEnumerable<IPAddress> addresses, CancellationToken cancellationToken)
        {
            foreach (IPAddress address in addresses)
            {
                // monitor lock entered.
                // increase the active pings counter by the amount that will be pinged
                // also check the counter in the wait condition.
                lock (this.syncLock)
                {
                    // Each host reserves PingsPerHost slots up front. With a limit of 10 and 3
                    // pings per host, a fourth host waits while 9 slots are in use. If
                    // PingsPerHost exceeds the limit this loop only ends through cancellation.
                    while (Interlocked.CompareExchange(ref this.activePingsCount, 0, 0) + this.PingsPerHost > this.MaxConcurrentPings)
                    {
                        if (cancellationToken.IsCancellationRequested) return;

                        // The 500 ms timeout rechecks the count and the token even if a completion
                        // signal is missed.
                        resetEvent.WaitOne(500, false);
                    }

                    // when waiting ends, reentering the monitor will be handled in turn.
                    if (cancellationToken.IsCancellationRequested) return;

                    // The reservation is released in CompletePing exactly once per host, when the
                    // request completes.
                    Interlocked.Add(ref this.activePingsCount, this.PingsPerHost);

                    // monitor lock exited.
                }

                // sending the ping outside the lock allows for immediately releasing the lock if the ping operation throws (with no network access for example).
                this.PingAddress(address);
            }
        }

        /// <summary>
        /// Sends the first ping immediately; the remaining PingsPerHost - 1 are sent by a repeating
        /// timer spaced TimeBetweenHostPings milliseconds apart.
        /// </summary>
        private void PingAddress(IPAddress address)
        {
            // register the ping and send it.
            var pingRequest = this.RegisterPing(address);
            pingRequest.IncrementPingsSent();
            this.SendPing(pingRequest);

            // no repeat if only 1 ping per host is set.
            if (this.PingsPerHost <= 1) return;

            // initialize a timer that will repeat the ping n times (n-1).
            Timer timer = new Timer();

            // The lambda captures the timer so the callback can stop and dispose the very timer
            // that raised it.
            ElapsedEventHandler handler = (sender, e) => this.TimerCallback(timer, pingRequest);

            timer.Elapsed += handler;
            timer.Interval = this.TimeBetweenHostPings;
            timer.AutoReset = true;
            timer.Enabled = true;
        }

        /// <summary>
        /// Stops repeating once the sent count passes PingsPerHost or a reply has already completed
        /// the request.
        /// </summary>
        private void TimerCallback(Timer timer, PingRequest pingRequest)
        {
            // increment sent count and when it's larger than n-1.
            if (pingRequest.IncrementPingsSent() > this.PingsPerHost || pingRequest.HasCompleted)
            {
                //stop the timer, no more pings are to be sent.
                lock (timer)
                {
                    try
                    {
                        // timer may throw ObjectDisposedException. Have to protect against that.
                        // don't unsubscribe from the event, as this will throw InvalidOperationException when called from Timer thread while event is being processed.
                        timer.Stop();
                        timer.Dispose();
                    }
                    catch (ObjectDisposedException) { }
                }

                return;
            }

            // send the ping.
            this.SendPing(pingRequest);
        }

        /// <summary>
        /// Each call creates a new PingRequest, so the same address pinged twice gets two separate
        /// entries.
        /// </summary>
        private PingRequest RegisterPing(IPAddress address)
        {
            // register ping request.
            var request = new PingRequest(address);

            // add it if it's not in the lookup.
            lock (this.pingRequests)
            {
                this.pingRequests.Add(request);
            }

            return request;
        }

        /// <summary>
        /// A failure to send is routed through CompletePing so the slot reservation is still
        /// released.
        /// </summary>
        private void SendPing(PingRequest pingRequest)
        {
            // initialize a new Ping instance for each ping operation, it's not thread safe otherwise.
            var ping = new Ping();
            var activePing = new ActivePing(pingRequest, ping);

            // setup callback.
            ping.PingCompleted += (sender, e) => this.HandlePingCompleted(e);

            bool sent = false;
            Exception exception = null;
            try
            {
                ping.SendAsync(pingRequest.Host, this.Timeout, buffer, activePing);
                sent = true;
                 
                // GC might collect the ping object before the callback is completed. Keep it alive here until it completes.
                // https://connect.microsoft.com/VisualStudio/feedback/ViewFeedback.aspx?FeedbackID=97663
                GC.KeepAlive(ping);
            }
            catch (PingException pingException)
            {
                // Ping.SendAsync doesn't post the error to its completed handler, so we'll have to process the exception manually, similarly to a PingReply result..
                exception = pingException;
            }
            catch (SocketException socketException)
            {
                // Under load conditions this exception may be caught here
                exception = socketException;
            }

            // if the ping was not sent, complete the operation manually as the PingCompled event is not raised.
            if (!sent) this.CompletePing(ping, new PingReachabilityEventArgs(pingRequest.Host, exception), pingRequest);
        }

        /// <summary>
        /// Called once per ping, successful or not, so the received count reaches PingsPerHost even
        /// when every ping fails.
        /// </summary>
        private void CompletePing(Ping pingObject, PingReachabilityEventArgs result, PingRequest pingRequest)
        {
            pingObject.Dispose();

            // each ping is treated as it had completed as cleanup has to be done.
            // for the first ping that successfully returns, the remaining pings are discarded and any response triggers no extra cleanup.
            int pingsReceived = pingRequest.IncrementPingsReceived();
            // A request completes on its first successful reply or when all PingsPerHost pings
            // have come back, whichever is first.
            if (pingsReceived == this.PingsPerHost || (result.Error == null && result.Reply.Status == IPStatus.Success))
            {
                // ping complete on first successful reply or after [PingsPerHost] number of pings.
                bool isComplete = pingRequest.Complete();
                if (isComplete)
                {
                    // The request leaves the lookup once complete; pings still out hold it themselves.
                    lock (this.pingRequests)
                    {
                        this.pingRequests.Remove(pingRequest);
                    }

                    int currentActivePingsCount = Interlocked.Add(ref this.activePingsCount, -this.PingsPerHost);

                    if (currentActivePingsCount < 0)
                    {
                        Trace.TraceError("PingSender CompletePing method resulted in this.activePingsCount < 0. Actual value: {0}.", currentActivePingsCount);
                        Trace.Fail("PingSender CompletePing failed.");
                    }

                    // queue the ping response to process it in its thread and lift that burden of this shared thread
                    lock (this.queuedResponseEventArgs)
                    {
                        this.queuedResponseEventArgs.Enqueue(result);
                    }

                    // tell the thread queue process there are elements to process      
                    queuedResponseResetEvent.Set();
                }
            }

            // send a signal about the request completion so ping waiting can proceed.
            this.resetEvent.Set();
        }

        /// <summary>
        /// Runs for the life of the process; the one-second wait timeout also drains anything
        /// queued without a signal.
        /// </summary>
        private void ProcessQueuedResponseEventArgs()
        {
            while (true)
            {
                //wait for signal to process the queued responses                
                queuedResponseResetEvent.WaitOne(1000, false);

                //local variable to store queued responses to be processed
                PingReachabilityEventArgs[] localQueuedResponseEventArgs;

                // get all responses in the queue in a thread-safe way             
                lock (this.queuedResponseEventArgs)
                {
                    // Snapshot and clear under the lock, then raise events outside it so slow
                    // handlers never block ping completions.
                    localQueuedResponseEventArgs = new PingReachabilityEventArgs[this.queuedResponseEventArgs.Count];
                    this.queuedResponseEventArgs.CopyTo(localQueuedResponseEventArgs, 0);
                    this.queuedResponseEventArgs.Clear();
                }

                //process each response and pass it on to the thread processing the output
                foreach (PingReachabilityEventArgs queuedResponseEventArg in localQueuedResponseEventArgs)
                {

                    this.OnResultReceived(queuedResponseEventArg);
                }

            }

        }


        private void HandlePingCompleted(PingCompletedEventArgs e)
        {
            // gather all parameters from the event subject.
            var activePing = (ActivePing)e.UserState;
            var ping = activePing.PingObject;

            // construct the resulting event argument object from either error or the reply.
            var args = e.Error != null
                           ? new PingReachabilityEventArgs(activePing.PingRequest.Host, e.Error)
                           : new PingReachabilityEventArgs(activePing.PingRequest.Host, e.Reply);

            // complete the ping request.
            this.CompletePing(ping, args, activePing.PingRequest);
        }

        private void OnResultReceived(PingReachabilityEventArgs e)
        {
            EventHandler<PingReachabilityEventArgs> handler = this.ResultReceived;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Per-host state shared between the timer and the completion callbacks, which can run on
        /// different threads.
        /// </summary>
        private sealed class PingRequest
        {
            private readonly IPAddress host;
            private int pingsSent;
            private int pingsReceived;
            private bool complete;
            private readonly object syncLock;

            public IPAddress Host
            {
                get
                {
                    return host;
                }
            }

            public int PingsSent
            {
                get
                {
                    return pingsSent;
                }
            }

            public int PingsReceived
            {
                get
                {
                    return pingsReceived;
                }
            }

            public bool HasCompleted
            {
                get
                {
                    return complete;
                }
            }

            public PingRequest(IPAddress host)
            {
                this.host = host;
                this.syncLock = new object();
            }

            public int IncrementPingsSent()
            {
                return Interlocked.Increment(ref this.pingsSent);
            }

            public int IncrementPingsReceived()
            {
                return Interlocked.Increment(ref this.pingsReceived);
            }

            public bool Complete()
            {
                lock (this.syncLock)
                {
                    if (this.complete) return false;

                    this.complete = true;
                }

                return true;
            }
        }

        private sealed class ActivePing
        {
            private readonly PingRequest pingRequest;
            private readonly Ping pingObject;

            public PingRequest PingRequest
            {
                get
                {
                    return pingRequest;
                }
            }

            public Ping PingObject
            {
                get
                {
                    return pingObject;
                }
            }

            public ActivePing(PingRequest pingRequest, Ping pingObject)
            {
                this.pingRequest = pingRequest;
                this.pingObject = pingObject;
            }
        }
    }

}

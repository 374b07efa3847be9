/*
 * Sends SNMP v2c requests to switches over one UDP socket, caps how many are outstanding, retries
 * on timeout or send failure, and passes each final outcome to ResponseReceived subscribers.
 * SendRequest blocks while the cap is reached, then registers the request under its switch address
 * and request id before sending. Replies come through a chain of BeginReceive callbacks, while a
 * timer resends stale requests. Both paths end in CompleteRequest, which frees a slot once and
 * queues the result. A background thread drains that queue and raises the event, so handlers never
 * run on socket or timer threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor
{
	public sealed class SnmpSender
	{
		public string CommunityString { get; set; }
		public TimeSpan Timeout { get; set; }

		public int MaxConcurrentRequests
		{
			get { return maxConcurrentRequests; }
			// Changes only the cap that SendRequest checks; the dictionary and queue capacities
			// were sized from the constructor value.
			set { Interlocked.Exchange(ref maxConcurrentRequests, value);}
		}
		public int ActiveRequests
		{
			get { return activeRequests; }
		}

		/// <summary>
		/// Starts signalled. CompleteRequest sets it whenever a slot frees, which wakes a
		/// SendRequest waiting on the cap.
		/// </summary>
		private readonly AutoResetEvent resetEvent;
		private readonly UdpClient udpClient;
		private readonly IDictionary<RequestKey, ActiveSnmpRequest> awaitingResponseMessages;
		private readonly object syncLock = new object();
		private readonly Timer timeoutTimer;
		/// <summary>
		/// Guarded by locking timeoutTimer; stops a TimeoutCheck callback from running while the
		/// previous one is still going.
		/// </summary>
		private bool timerExecuting;

		private int maxConcurrentRequests;
		/// <summary>
		/// Number of requests sent and not yet completed; raised under syncLock in SendRequest and
		/// lowered in CompleteRequest.
		/// </summary>
		private int activeRequests;

		public int MaxRetryAttempts
		{
			get;
			set;
		}
		
		public SnmpSender(string communityString, int timeout, int maxConcurrentRequests, int maxRetryAttempts)
		{
			CommunityString = communityString;
			resetEvent = new AutoResetEvent(true);
			Timeout = TimeSpan.FromMilliseconds(timeout);
			this.maxConcurrentRequests = maxConcurrentRequests;
			awaitingResponseMessages = new Dictionary<RequestKey, ActiveSnmpRequest>(maxConcurrentRequests);

			MaxRetryAttempts = maxRetryAttempts;
			udpClient = new UdpClient(AddressFamily.InterNetwork);
			// Checks every 500 ms, so a request is retried between Timeout and about Timeout plus
			// 500 ms after its last send.
			timeoutTimer = new Timer(TimeoutCheck, null, 500, 500);

			queuedResponseEventArgs = new Queue<SnmpResponseEventArgs>(2 * maxConcurrentRequests);
			queuedResponseResetEvent = new AutoResetEvent(false);
			responseEventThread = new Thread(ProcessQueuedResponseEventArgs);
			responseEventThread.IsBackground = true;
			responseEventThread.Priority = ThreadPriority.BelowNormal;
			responseEventThread.Name = "SnmpResponseEventThread";
			responseEventThread.Start();
			
			// Port 0 lets the OS choose a local port that all replies return to; BeginReceive
			// starts the receive loop that ProcessResponse keeps going.
			udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0));
			udpClient.BeginReceive(HandleResponse, null);
		}
		[ContractInvariantMethod]
		private void ObjectInvariant()
		{
			Contract.Invariant(resetEvent != null);
			Contract.Invariant(udpClient != null);
			Contract.Invariant(awaitingResponseMessages != null);
			Contract.Invariant(syncLock != null);
			Contract.Invariant(MaxRetryAttempts >= 0);
			Contract.Invariant(timeoutTimer != null);
		}

		internal void SendRequest(Switch theSwitch, Pdu requestData, CancellationToken cancellationToken)
		{
			SendRequest(theSwitch.AsEnumerable(), requestData, cancellationToken);
		}

		internal void SendRequest(Switch theSwitch, Pdu requestData, int vlan, CancellationToken cancellationToken)
		{
			SendRequest(theSwitch.AsEnumerable(), requestData, vlan, cancellationToken);
		}

		/// <summary>
		/// Waiting while holding syncLock makes callers queue behind one another, so only one of
		/// them can take a freed slot. Example: with a cap of 4 and 4 active, the loop waits up to
		/// 500 ms at a time until CompleteRequest drops the count to 3. A cancelled token returns
		/// without sending to the remaining switches.
		/// </summary>
		internal void SendRequest(IEnumerable<Switch> switches, Pdu requestData, CancellationToken cancellationToken)
		{
			foreach (Switch theSwitch in switches)
			{
				lock (syncLock)
				{
					while (Interlocked.CompareExchange(ref activeRequests, 0, 0) >= maxConcurrentRequests)
					{
						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}
						resetEvent.WaitOne(500, false);
					}
					Interlocked.Increment(ref activeRequests);
				}
				SendRequestInternal(theSwitch, requestData);
			}
		}

		/// <summary>
		/// Same throttling as the overload above; only the community string that is sent differs.
		/// </summary>
		internal void SendRequest(IEnumerable<Switch> switches, Pdu requestData, int vlan, CancellationToken cancellationToken)
		{
			foreach (Switch theSwitch in switches)
			{
				lock (syncLock)
				{
					while (Interlocked.CompareExchange(ref activeRequests, 0, 0) >= maxConcurrentRequests)
					{
						if (cancellationToken.IsCancellationRequested)
						{
							return;
						}
						resetEvent.WaitOne(500, false);
					}
					Interlocked.Increment(ref activeRequests);
				}
				SendRequestInternal(theSwitch, requestData, vlan);
			}
		}

		private void SendRequestInternal(Switch theSwitch, Pdu requestData)
		{
			AgentSettings settings = new AgentSettings(SnmpVersion.Ver2, CommunityString);
			SnmpMessage snmpRequest = settings.CreateSnmpRequest(requestData);
			RequestKey requestKey = new RequestKey(theSwitch.IP, requestData.RequestId);
			SwitchRequest switchRequest = new SwitchRequest(theSwitch, snmpRequest, requestKey);
			ActiveSnmpRequest request = new ActiveSnmpRequest(switchRequest);

			// Registered before sending, so a reply that arrives at once still finds its entry.
			lock (awaitingResponseMessages)
			{
				awaitingResponseMessages.Add(requestKey, request);
			}
			SendSnmpMessage(request);
		}
		private void SendRequestInternal(Switch theSwitch, Pdu requestData, int vlan)
		{
			// Appends "@" and the VLAN number to the community, e.g. community "x" with VLAN 10
			// becomes "x@10".
			AgentSettings settings = new AgentSettings(SnmpVersion.Ver2, CommunityString + "@" + vlan);
			SnmpMessage snmpRequest = settings.CreateSnmpRequest(requestData);
			RequestKey requestKey = new RequestKey(theSwitch.IP, requestData.RequestId);
			SwitchRequest switchRequest = new SwitchRequest(theSwitch, snmpRequest, requestKey);
			ActiveSnmpRequest request = new ActiveSnmpRequest(switchRequest);

			lock (awaitingResponseMessages)
			{
				awaitingResponseMessages.Add(requestKey, request);
			}
			SendSnmpMessage(request);
		}
		private void SendSnmpMessage(ActiveSnmpRequest request)
		{
			byte[] message = request.SwitchRequest.Message.GetBytes();
			try
			{
				// Stamped before each send, so TimeoutCheck measures from the latest attempt
				// rather than the first.
				request.LastSentTime = DateTime.UtcNow;
				// 161 is the standard SNMP agent port.
				udpClient.Send(message, message.Length, new IPEndPoint(request.SwitchRequest.Host.IP, 161));
			}
			catch (SocketException socketException)
			{
				// A send failure counts as an attempt just like a timeout, and can lead straight
				// back into SendSnmpMessage until the attempts run out.
				RetryRequest(request, socketException);
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
		}

		private void RetryRequest(ActiveSnmpRequest request, Exception error)
		{
			// The first send is not counted, so a request goes out up to MaxRetryAttempts + 1
			// times. Example: with MaxRetryAttempts 2, counts 1 and 2 resend, and count 3
			// completes the request with the error.
			if (request.SwitchRequest.IncrementRetriedAttempts() > MaxRetryAttempts)
			{
				Trace.TraceInformation("Request {0} to switch {1} failed due to {2}, and is out of retry attempts. Completing.", request.SwitchRequest.Message.Pdu.RequestId, request.SwitchRequest.Host, error);
				CompleteRequest(request.SwitchRequest,
					new SnmpResponseEventArgs(
						request.SwitchRequest.Host,
						request.SwitchRequest.Message.Pdu.RequestId,
						error
					)
				);
			}
			else
			{
				SendSnmpMessage(request);
			}
		}

		private void CompleteRequest(SwitchRequest switchRequest, SnmpResponseEventArgs result)
		{
			lock (awaitingResponseMessages)
			{
				awaitingResponseMessages.Remove(switchRequest.RequestKey);
			}
			// A reply and a timeout can both reach this point for the same request. Complete
			// returns true only once, so the slot is freed and a result queued only once.
			bool completed = switchRequest.Complete();
			if (!completed)
			{
				return;
			}
			int newActiveRequests = Interlocked.Decrement(ref activeRequests);
			if (newActiveRequests < 0)
			{
				Trace.TraceError(
				"Request {0} to switch {1} has completed, causing this.activeRequests < 0. Current active requests = {2}",
				result.RequestID, result.Switch, newActiveRequests);
			}


			lock (queuedResponseEventArgs)
			{
				queuedResponseEventArgs.Enqueue(result);
			}
			// Wakes the event thread for the new result and any SendRequest that is waiting for a
			// free slot.
			queuedResponseResetEvent.Set();
			resetEvent.Set();
		}

		// Retries timed out requests; once out of retry attempts they complete with a TimeoutException as the result
		private void TimeoutCheck(object state)
		{
			lock (timeoutTimer)
			{
				if (timerExecuting)
				{
					return;
				}
				timerExecuting = true;
			}
			ActiveSnmpRequest[] requests;
			// The snapshot is taken under the lock, so the retries below run without holding it,
			// even though they may complete requests and remove them from the dictionary.
			lock (awaitingResponseMessages)
			{
				requests = new ActiveSnmpRequest[awaitingResponseMessages.Count];
				awaitingResponseMessages.Values.CopyTo(requests, 0);
			}
			foreach (ActiveSnmpRequest request in requests)
			{
				TimeSpan timeSpan = (DateTime.UtcNow - request.LastSentTime);
				if (timeSpan >= Timeout)
				{

					RetryRequest(request, new TimeoutException(string.Format("The SNMP request has timed out after {0}ms.", timeSpan.TotalMilliseconds)));
				}
			}
			lock (timeoutTimer)
			{
				timerExecuting = false;
			}
		}

		private readonly Queue<SnmpResponseEventArgs> queuedResponseEventArgs;
		private readonly Thread responseEventThread;
		private readonly AutoResetEvent queuedResponseResetEvent;

		/// <summary>
		/// Loops for the life of the process on the background thread and raises results in the
		/// order they were queued.
		/// </summary>
		private void ProcessQueuedResponseEventArgs()
		{
			while (true)
			{
				// Wait until areset event is fired, or one second passes.
				// This will prevent a deadlock situation if the reset event is fired just as
				// we finish processing, but before we reach the WaitOne call.
				queuedResponseResetEvent.WaitOne(1000, false);
				SnmpResponseEventArgs[] queue;
				lock (queuedResponseEventArgs)
				{
					// The queue is emptied under its lock and the events are raised after the lock
					// is released, so a slow handler does not hold up CompleteRequest.
					queue = new SnmpResponseEventArgs[queuedResponseEventArgs.Count];
					queuedResponseEventArgs.CopyTo(queue, 0);
					queuedResponseEventArgs.Clear();
				}
				foreach (SnmpResponseEventArgs e in queue)
				{
					OnResponseReceived(e);
				}
			}
		}

		private void HandleResponse(IAsyncResult ar)
		{
			ProcessResponse(ar);
		}

		private void ProcessResponse(IAsyncResult ar)
		{
			// EndReceive fills this in with the sender's address, which must equal the switch IP
			// used in the request key for the reply to match.
			IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 0);

			try
			{
				byte[] buf;
				try
				{
					buf = udpClient.EndReceive(ar, ref endpoint);

				}
				catch (SocketException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}

				SnmpMessage response;
				try
				{
					response = SnmpMessage.Parse(buf);
				}
				catch (InvalidOperationException)
				{
					return;
				}

				RequestKey key = new RequestKey(endpoint.Address, response.Pdu.RequestId);
				ActiveSnmpRequest activeRequest;
				lock (awaitingResponseMessages)
				{
					// Replies without a pending entry, such as one arriving after its request
					// completed, are dropped.
					if (!awaitingResponseMessages.TryGetValue(key, out activeRequest))
					{
						return;
					}
				}

				// Drops a reply whose request was completed, by timeout or another reply, after
				// the lookup above.
				if (activeRequest.SwitchRequest.HasCompleted)
				{
					return;
				}

				SnmpResponseEventArgs result =
					new SnmpResponseEventArgs(
						activeRequest.SwitchRequest.Host,
						response.Pdu.RequestId,
						response
					);
				CompleteRequest(activeRequest.SwitchRequest, result);
			}
			catch (SocketException)
			{
			}
			catch (ObjectDisposedException)
			{
			}
			catch (InvalidOperationException)
			{
			}
			catch (ArgumentException)
			{
			}
			finally
			{
				// Runs on every path, including the early returns, so a new receive is posted
				// after each datagram.
				ReListen();
			}
		}
		private void ReListen()
		{
			bool keepTrying;
			do
			{
				keepTrying = false;

				try
				{
					udpClient.BeginReceive(HandleResponse, null);
				}
				catch (SocketException socketException)
				{
					// On a UDP socket, ConnectionReset can report an earlier send to an
					// unreachable host; posting the receive is tried again at once.
					if (socketException.SocketErrorCode == SocketError.ConnectionReset)
					{
						// Spin and try again..
						keepTrying = true;
					}
				}
			} while(keepTrying);
		}

		internal event EventHandler<SnmpResponseEventArgs> ResponseReceived;
		private void OnResponseReceived(SnmpResponseEventArgs e)
		{
			var handler = ResponseReceived;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Pairs a SwitchRequest with the time it was last sent; this is the value stored in the
		/// pending dictionary.
		/// </summary>
		private sealed class ActiveSnmpRequest
		{
			private readonly SwitchRequest switchRequest;
			public SwitchRequest SwitchRequest
			{
				get { return switchRequest; }
			}
			public DateTime LastSentTime { get; set; }
			[ContractInvariantMethod]
			private void ObjectInvariant()
			{
				Contract.Invariant(switchRequest != null);
			}


			public ActiveSnmpRequest(SwitchRequest switchRequest)
			{
				this.switchRequest = switchRequest;
				LastSentTime = DateTime.UtcNow;
			}
		}

		/// <summary>
		/// Per-request state shared by the reply path and the timer path; Complete makes completion
		/// a one-time event.
		/// </summary>
		private sealed class SwitchRequest
		{
			private bool complete;
			private int retriedAttempts;
			private readonly object syncLock;
			private readonly Switch host;
			private readonly SnmpMessage snmpMessage;
			private readonly RequestKey requestKey;

			public Switch Host { get { return host; } }
			public SnmpMessage Message { get { return snmpMessage; } }
			public RequestKey RequestKey { get { return requestKey; } }
			public int RetriedAttempts { get { return retriedAttempts; } set { retriedAttempts = value; } }
			
			internal int IncrementRetriedAttempts()
			{
				return Interlocked.Increment(ref retriedAttempts);
			}

			public bool HasCompleted { get { return complete; } }

			public SwitchRequest(Switch @switch, SnmpMessage message, RequestKey requestKey)
			{
				host = @switch;
				snmpMessage = message;
				this.requestKey = requestKey;
				syncLock = new object();
			}

			/// <summary>
			/// Returns true only to the first caller; every later call returns false.
			/// </summary>
			public bool Complete()
			{
				lock (syncLock)
				{
					if (complete)
					{
						return false;
					}
					complete = true;
				}
				return true;
			}
		}

		// Used as a key in the pending requests dictionary
		// Uniquely identifies a response sent by a switch.
		private sealed class RequestKey
		{
			private readonly IPAddress host;
			private readonly uint requestId;

			public IPAddress Host { get { return host; } }
			public uint RequestID { get { return requestId; } }

			public RequestKey(IPAddress host, uint requestId)
			{
				this.host = host;
				this.requestId = requestId;
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}
				if(ReferenceEquals(this, obj))
				{
					return true;
				}
				RequestKey key = obj as RequestKey;
				if(key == null)
				{
					return false;
				}
				// Keys are equal only when both the address and the request id match, so the same
				// request id from two different switches stays distinct.
				return key.host.Equals(host) && key.requestId == requestId;
			}
			public override int GetHashCode()
			{
				// Combines both fields with the 17 and 23 multiply-add, so equal keys always hash
				// equally.
				int result = 17;
				result = result * 23 + host.GetHashCode();
				result = result * 23 + requestId.GetHashCode();
				return result;
			}

			[ContractInvariantMethod]
			private void ObjectInvariant()
			{
				Contract.Invariant(host != null);
			}
		}
	}
}

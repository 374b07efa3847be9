using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
	/// <summary>
	/// Represents a report that collects information from a number of switches.
	/// </summary>
	public abstract class Report
	{
		#region Fields

		/// <summary>
		/// Occurs when some results have been received so that it can be written to the report.
		/// </summary>
		public event EventHandler<ReportResultReceivedEventArgs> ResultReceived;

		/// <summary>
		/// Occurs when the progress of the report changes.
		/// </summary>
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

		/// <summary>
		/// Occurs when the report is completed (or cancelled).
		/// </summary>
		public event EventHandler<ReportCompletedEventArgs> Completed;

		private readonly SnmpSender snmpSender;

		/// <summary>
		/// The Switches to report on.
		/// </summary>
		protected readonly HashSet<Switch> switches = new HashSet<Switch>();

		private readonly IDictionary<Switch, SwitchState> switchStates = new Dictionary<Switch, SwitchState>();
		private readonly HashSet<Switch> completedSwitches = new HashSet<Switch>();
		private readonly IDictionary<Switch, IDictionary<int, string>> switchInterfaceNames = new Dictionary<Switch, IDictionary<int, string>>();
		private readonly IDictionary<Switch, IDictionary<int, IfOperStatus>> switchInterfaceOperStates = new Dictionary<Switch, IDictionary<int, IfOperStatus>>();
		private readonly IDictionary<Switch, IDictionary<int, string>> switchInterfaceAliases = new Dictionary<Switch, IDictionary<int, string>>();
		private readonly IDictionary<Switch, IList<VlanInfo>> switchVlans = new Dictionary<Switch, IList<VlanInfo>>();

		private int totalPorts;
		private int lastPercentage;
		private bool cancelled;
		private DateTime timeStarted;
		private DateTime timeEnded;
		private bool running;
		private object state;
		private CancellationToken snmpCancellationToken;

		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <value>The name.</value>
		public abstract string Name { get; }

		/// <summary>
		/// Indicates whether this instance is running.
		/// </summary>
		/// <value>
		///   <c>true</c> if running; otherwise, <c>false</c>.
		/// </value>
		public bool Running { get { return running; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Report"/> class.
		/// </summary>
		/// <param name="snmpSender">The SNMP sender.</param>
		protected Report(SnmpSender snmpSender)
		{
			this.snmpSender = snmpSender;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Runs the specified switches.
		/// </summary>
		/// <param name="switches">The switches.</param>
		public void Run(IEnumerable<Switch> switches)
		{
			Run(switches, null);
		}

		/// <summary>
		/// Runs the report.
		/// </summary>
		/// <param name="switches">The switches.</param>
		/// <param name="state">The state.</param>
		public void Run(IEnumerable<Switch> switches, object state)
		{
			Trace.TraceInformation("Starting a {0} report.", Name);

			// A new token for each run, so cancelling one run does not affect requests from a
			// later run.
			snmpCancellationToken = new CancellationToken();

			running = true;
			cancelled = false;
			lastPercentage = 0;
			totalPorts = 0;

			timeStarted = DateTime.UtcNow;
			this.state = state;

			// The set removes duplicate switches, so Complete fires when each distinct switch has
			// called SwitchComplete once.
			this.switches.Clear();
			this.switches.UnionWith(switches);

			switchStates.Clear();
			completedSwitches.Clear();
			switchInterfaceNames.Clear();
			switchInterfaceOperStates.Clear();
			switchInterfaceAliases.Clear();
			switchVlans.Clear();

			// Subscribed before RunInternal, so replies to the first requests are not missed.
			snmpSender.ResponseReceived += HandleSnmpResponse;

			RunInternal(switches);
		}

		/// <summary>
		/// Cancels this instance.
		/// </summary>
		public void Cancel()
		{
			// Subclass cleanup runs before the token is cancelled and the report is completed. A
			// report that is not running has nothing to cancel and is not completed again.
			if (!running)
				return;

			CancelInternal();

			if (snmpCancellationToken != null)
				snmpCancellationToken.Cancel();

			cancelled = true;

			Complete();
		}

		#endregion

		#region Abstract methods

		/// <summary>
		/// Internal running method that should send queries to the given Switches.
		/// </summary>
		/// <param name="switches">The switches.</param>
		protected abstract void RunInternal(IEnumerable<Switch> switches);

		/// <summary>
		/// Internal cancel method.
		/// </summary>
		protected abstract void CancelInternal();

		/// <summary>
		/// Methods that should process the given SNMP response.
		/// </summary>
		/// <param name="e">The <see cref="SnmpResponseEventArgs"/> instance containing the event data.</param>
		protected abstract void SnmpResultReceived(SnmpResponseEventArgs e);

		#endregion

		#region Send requests

		/// <summary>
		/// Sends the request to a Switch.
		/// </summary>
		/// <param name="theSwitch">The Switch.</param>
		/// <param name="requestData">The data.</param>
		protected void SendRequest(Switch theSwitch, Pdu requestData)
		{
			// Requests are ignored once the report has completed or been cancelled.
			if (!running || cancelled)
				return;

			lock (switchStates)
			{
				SwitchState state;
				if (!switchStates.TryGetValue(theSwitch, out state))
				{
					state = new SwitchState();
					switchStates.Add(theSwitch, state);
				}

				state.ActiveRequests.Add(requestData.RequestId, new ActiveRequest { RequestID = requestData.RequestId });
			}

			snmpSender.SendRequest(theSwitch, requestData, snmpCancellationToken);
		}

		/// <summary>
		/// Sends the request to a Switch, in a specified VLAN.
		/// </summary>
		/// <param name="theSwitch">The Switch.</param>
		/// <param name="requestData">The data.</param>
		/// <param name="vlan">The vlan ID.</param>
		protected void SendRequest(Switch theSwitch, Pdu requestData, int vlan)
		{
			if (!running || cancelled)
				return;

			lock (switchStates)
			{
				SwitchState state;
				if (!switchStates.TryGetValue(theSwitch, out state))
				{
					state = new SwitchState();
					switchStates.Add(theSwitch, state);
				}

				state.ActiveRequests.Add(requestData.RequestId, new ActiveRequest { RequestID = requestData.RequestId });
			}

			snmpSender.SendRequest(theSwitch, requestData, vlan, snmpCancellationToken);
		}

		/// <summary>
		/// Sends the request to a Switch asynchronously.
		/// </summary>
		/// <param name="switches">The Switches to send to.</param>
		/// <param name="requestData">The data.</param>
		protected void SendRequest(IEnumerable<Switch> switches, Pdu requestData)
		{
			if (!running || cancelled)
				return;

			SendRequest(switches, requestData, RequestType.General);
		}

		#endregion

		#region Switch complete

		/// <summary>
		/// Completes the Switch.
		/// </summary>
		/// <param name="switch">The completed Switch.</param>
		protected void SwitchComplete(Switch @switch)
		{
			// The events are raised after the completedSwitches lock is released: a handler may
			// wait for the thread that cancels the report, and Cleanup takes the same lock.
			bool lastSwitch;
			lock (completedSwitches)
			{
				completedSwitches.Add(@switch);

				// Equality, not greater-or-equal, so completing a switch after Complete has
				// cleared the sets does not trigger Complete again.
				lastSwitch = completedSwitches.Count == switches.Count;
			}
			OnProgressChanged();

			if (lastSwitch)
				Complete();
		}

		#endregion

		#region Request VLANs

		/// <summary>
		/// Requests the VLANs.
		/// </summary>
		/// <param name="switches">The Switches.</param>
		protected void RequestVlans(IEnumerable<Switch> switches)
		{
			if (!running || cancelled)
				return;

			// GetBulk with zero non-repeaters and up to 50 repetitions returns one page of the
			// VLAN column; HandleVlanPdu asks for the next page while replies stay inside the
			// column.
			var r = new GetBulkRequestPdu(0, 50);
			r.VariableBindings.Add(new VariableBinding(SnmpOids.VtpVlanState));

			SendRequest(switches, r, RequestType.Vlan);
		}

		/// <summary>
		/// Called when VLAN info has been received from a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="success">if set to <c>true</c> the requires was successful.</param>
		protected virtual void VlansReceived(Switch @switch, bool success)
		{ }

		/// <summary>
		/// Gets the VLANs on a specified Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <returns>The VLAN infos.</returns>
		protected IList<VlanInfo> GetVlans(Switch @switch)
		{
			// Returns a copy, so callers cannot change the stored list. Throws if no VLAN reply
			// was received for the switch.
			return new List<VlanInfo>(switchVlans[@switch]);
		}

		/// <summary>
		/// Requests the next page of VLANs, starting after startOid, which is the last OID seen in
		/// the previous page.
		/// </summary>
		private void RequestVlans(Switch @switch, AsnObjectIdentifier startOid)
		{
			if (!running || cancelled)
				return;

			var r = new GetBulkRequestPdu(0, 50);
			r.VariableBindings.Add(new VariableBinding(startOid));

			// Tagged as a Vlan request so that HandleSnmpResponse sends the reply back to
			// HandleVlanPdu and the walk continues.
			SendRequest(Extensions.AsEnumerable(@switch), r, RequestType.Vlan);
		}

		/// <summary>
		/// Walks one page of the VLAN column. If any binding falls outside the column, the walk has
		/// passed the end of the table and the switch is reported as done. If every binding is
		/// inside the column, the next page is requested from the last OID.
		/// </summary>
		private void HandleVlanPdu(SnmpResponseEventArgs e)
		{
			// A transport error or an SNMP error status ends the walk for this switch with success
			// false. VLANs already collected stay in switchVlans.
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
			{
				VlansReceived(e.Switch, false);
				return;
			}

			// Starts as true, so a reply with no bindings counts as the end of the table and does
			// not request another page.
			var allVlans = true;
			AsnObjectIdentifier lastOid = null;

			IList<VlanInfo> vlans;
			// Only creating the per-switch list is locked. Adding to the list below happens
			// outside the lock, so pages for one switch are expected to arrive one at a time.
			lock (switchVlans)
			{
				if (!switchVlans.TryGetValue(e.Switch, out vlans))
				{
					vlans = new List<VlanInfo>();
					switchVlans.Add(e.Switch, vlans);
				}
			}

			foreach (var binding in e.Reply.Pdu.VariableBindings)
			{
				if (binding.Name.Matches(SnmpOids.VtpVlanState))
				{
					// The VLAN id is the last sub-identifier of the row OID.
					var vlanId = binding.Name.Value.Last();
					var vlanState = GetVlanState(binding);
					// Rows whose value is not an integer, or is not a defined VtpVlanState, are
					// skipped. They still move lastOid forward so the walk does not stall.
					if (vlanState != null)
						vlans.Add(new VlanInfo(vlanId, vlanState.Value));

					allVlans = false;
					lastOid = binding.Name;
				}
				else
				{
					// The first binding outside the column means the table is finished. Later
					// bindings in the page belong to other columns and are ignored.
					allVlans = true;
					break;
				}
			}

			if (allVlans)
			{
				Trace.TraceInformation("Received all VLANs from {0}.", e.Switch);
				VlansReceived(e.Switch, true);
			}
			else
			{
				Trace.TraceInformation("Requesting more VLANs from {0}, starting with OID {1}", e.Switch, lastOid);
				RequestVlans(e.Switch, lastOid);
			}
		}

		/// <summary>
		/// Returns null rather than throwing when the value is missing, is not an AsnInteger, or is
		/// outside VtpVlanState.
		/// </summary>
		private static VtpVlanState? GetVlanState(VariableBinding binding)
		{
			var vlanStateInt = binding.Value as AsnInteger;
			if (vlanStateInt != null)
			{
				var status = vlanStateInt.Value;
				if (Enum.IsDefined(typeof(VtpVlanState), status))
					return (VtpVlanState)status;
			}

			return null;
		}

		/// <summary>
		/// Describes VLAN information.
		/// </summary>
		public class VlanInfo
		{
			/// <summary>
			/// Gets or sets the VLAN id.
			/// </summary>
			/// <value>The VLAN id.</value>
			public int VlanId { get; set; }
			
			/// <summary>
			/// Gets or sets the state.
			/// </summary>
			/// <value>The state.</value>
			public VtpVlanState State { get; set; }

			/// <summary>
			/// Initializes a new instance of the <see cref="VlanInfo"/> class.
			/// </summary>
			/// <param name="vlanId">The VLAN id.</param>
			/// <param name="state">The state.</param>
			public VlanInfo(int vlanId, VtpVlanState state)
			{
				VlanId = vlanId;
				State = state;
			}
		}

		#endregion

		#region Interface name

		/// <summary>
		/// Requests the interface names.
		/// </summary>
		/// <param name="switches">The Switches.</param>
		protected void RequestInterfaceNames(IEnumerable<Switch> switches)
		{
			if (!running || cancelled)
				return;

			// Interface names are paged 100 rows at a time. Each complete page triggers a
			// follow-up request from the last OID.
			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceDescription));
			SendRequest(switches, r, RequestType.InterfaceName);
		}

		/// <summary>
		/// Called when interface names have been received from a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="success">if set to <c>true</c> the requires was successful.</param>
		protected virtual void InterfaceNamesReceived(Switch @switch, bool success)
		{ }

		/// <summary>
		/// Unlike the public overload, this does not check running or cancelled. SendRequest with a
		/// RequestType sends no matter what, and only the response handler filters out replies
		/// after cancellation.
		/// </summary>
		private void RequestInterfaceNames(Switch @switch, AsnObjectIdentifier startOid)
		{
			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(startOid));
			SendRequest(Extensions.AsEnumerable(@switch), r, RequestType.InterfaceName);
		}

		/// <summary>
		/// Same paging rule as HandleVlanPdu: a binding outside the name column ends the walk, and
		/// a page that is all inside the column requests another page.
		/// </summary>
		private void HandleInterfaceNamePdu(SnmpResponseEventArgs e)
		{
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
			{
				InterfaceNamesReceived(e.Switch, false);
				return;
			}

			var allNames = true;
			AsnObjectIdentifier lastOid = null;

			lock (switchInterfaceNames)
			{
				foreach (var binding in e.Reply.Pdu.VariableBindings)
				{
					if (binding.Name.Matches(SnmpOids.InterfaceDescription))
					{
						// The interface index is the last sub-identifier, and it keys the
						// per-switch dictionaries used by the Get* accessors.
						var index = binding.Name.Value[binding.Name.Value.Length - 1];
						var name = binding.Value.ToString();

						IDictionary<int, string> names;
						if (!switchInterfaceNames.TryGetValue(e.Switch, out names))
						{
							names = new Dictionary<int, string>();
							switchInterfaceNames.Add(e.Switch, names);
						}

						// Dictionary.Add throws if the same index arrives twice, for example when
						// a page is repeated.
						names.Add(index, name);
						// totalPorts counts every name row across all switches and is reported in
						// ReportCompletedEventArgs.
						totalPorts++;

						allNames = false;
						lastOid = binding.Name;
					}
					else
					{
						allNames = true;
						break;
					}
				}
			}

			if (allNames)
			{
				Trace.TraceInformation("Received all interface names from {0}.", e.Switch);
				InterfaceNamesReceived(e.Switch, true);
			}
			else
			{
				Trace.TraceInformation("Requesting more interface names from {0}, starting with OID {1}", e.Switch, lastOid);
				RequestInterfaceNames(e.Switch, lastOid);
			}
		}

		#endregion

		#region Interface oper state

		/// <summary>
		/// Requests the interface operational states.
		/// </summary>
		/// <param name="switches">The Switches.</param>
		protected void RequestInterfaceOperStates(IEnumerable<Switch> switches)
		{
			if (!running || cancelled)
				return;

			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceOperationalState));
			SendRequest(switches, r, RequestType.InterfaceOperState);
		}

		/// <summary>
		/// Called when interface operational states have been received from a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="success">if set to <c>true</c> the requires was successful.</param>
		protected virtual void InterfaceOperStatesReceived(Switch @switch, bool success)
		{ }

		private void RequestInterfaceOperStates(Switch @switch, AsnObjectIdentifier startOid)
		{
			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(startOid));
			SendRequest(Extensions.AsEnumerable(@switch), r, RequestType.InterfaceOperState);
		}

		private void HandleInterfaceOperStatesPdu(SnmpResponseEventArgs e)
		{
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
			{
				InterfaceOperStatesReceived(e.Switch, false);
				return;
			}

			var allStatus = true;
			AsnObjectIdentifier lastOid = null;

			lock (switchInterfaceOperStates)
			{
				foreach (var binding in e.Reply.Pdu.VariableBindings)
				{
					if (binding.Name.Matches(SnmpOids.InterfaceOperationalState))
					{
						var index = binding.Name.Value[binding.Name.Value.Length - 1];
						// The cast assumes the value is an AsnInteger. Any other type throws
						// InvalidCastException inside the response handler.
						var state = (IfOperStatus)((AsnInteger)binding.Value).Value;

						IDictionary<int, IfOperStatus> states;
						if (!switchInterfaceOperStates.TryGetValue(e.Switch, out states))
						{
							states = new Dictionary<int, IfOperStatus>();
							switchInterfaceOperStates.Add(e.Switch, states);
						}

						// Dictionary.Add throws if the same index arrives twice.
						states.Add(index, state);

						allStatus = false;
						lastOid = binding.Name;
					}
					else
					{
						allStatus = true;
						break;
					}
				}
			}

			if (allStatus)
			{
				Trace.TraceInformation("Received all interface operational states from {0}.", e.Switch);
				InterfaceOperStatesReceived(e.Switch, true);
			}
			else
			{
				Trace.TraceInformation("Requesting more interface operational states from {0}, starting with OID {1}", e.Switch, lastOid);
				RequestInterfaceOperStates(e.Switch, lastOid);
			}
		}

		#endregion

		#region Interface alias

		/// <summary>
		/// Requests the interface aliases.
		/// </summary>
		/// <param name="switches">The Switches.</param>
		protected void RequestInterfaceAliases(IEnumerable<Switch> switches)
		{
			if (!running || cancelled)
				return;

			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceAlias));
			SendRequest(switches, r, RequestType.InterfaceAlias);
		}

		/// <summary>
		/// Called when interface aliases have been received from a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="success">if set to <c>true</c> the requires was successful.</param>
		protected virtual void InterfaceAliasesReceived(Switch @switch, bool success)
		{ }

		private void RequestInterfaceAliases(Switch @switch, AsnObjectIdentifier startOid)
		{
			var r = new GetBulkRequestPdu(0, 100);
			r.VariableBindings.Add(new VariableBinding(startOid));
			SendRequest(Extensions.AsEnumerable(@switch), r, RequestType.InterfaceAlias);
		}

		private void HandleInterfaceAliasPdu(SnmpResponseEventArgs e)
		{
			if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
			{
				InterfaceAliasesReceived(e.Switch, false);
				return;
			}

			var allAliases = true;
			AsnObjectIdentifier lastOid = null;

			lock (switchInterfaceAliases)
			{
				foreach (var binding in e.Reply.Pdu.VariableBindings)
				{
					if (binding.Name.Matches(SnmpOids.InterfaceAlias))
					{
						var index = binding.Name.Value[binding.Name.Value.Length - 1];
						var alias = binding.Value.ToString();

						IDictionary<int, string> aliases;
						if (!switchInterfaceAliases.TryGetValue(e.Switch, out aliases))
						{
							aliases = new Dictionary<int, string>();
							switchInterfaceAliases.Add(e.Switch, aliases);
						}

						// Dictionary.Add throws if the same index arrives twice.
						aliases.Add(index, alias);

						allAliases = false;
						lastOid = binding.Name;
					}
					else
					{
						allAliases = true;
						break;
					}
				}
			}

			if (allAliases)
			{
				Trace.TraceInformation("Received all interface aliases from {0}.", e.Switch);
				InterfaceAliasesReceived(e.Switch, true);
			}
			else
			{
				Trace.TraceInformation("Requesting more interface aliases from {0}, starting with OID {1}", e.Switch, lastOid);
				RequestInterfaceAliases(e.Switch, lastOid);
			}
		}

		#endregion

		#region Interface information

		/// <summary>
		/// Gets the interface description for a Switch and port.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="port">The port.</param>
		/// <returns>The interface description.</returns>
		protected string GetInterfaceDescription(Switch @switch, int port)
		{
			// Throws KeyNotFoundException if the switch or port was never received. Call this only
			// after InterfaceNamesReceived reports success for the switch.
			return switchInterfaceNames[@switch][port];
		}

		/// <summary>
		/// Gets the interface operational state for a Switch and port.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="port">The port.</param>
		/// <returns>The interface operational state.</returns>
		protected IfOperStatus GetInterfaceOperState(Switch @switch, int port)
		{
			// Throws if the switch or port has no recorded operational state.
			return switchInterfaceOperStates[@switch][port];
		}

		/// <summary>
		/// Gets the interface alias for a Switch and port.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <param name="port">The port.</param>
		/// <returns>The interface alias.</returns>
		protected string GetInterfaceAlias(Switch @switch, int port)
		{
			// Throws if the switch or port has no recorded alias.
			return switchInterfaceAliases[@switch][port];
		}

		/// <summary>
		/// Gets the number of interfaces for a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <returns>The number of interfaces.</returns>
		protected int GetInterfaceCount(Switch @switch)
		{
			// Counts name rows, not operational-state rows, so the two counts can differ if one
			// walk failed.
			return switchInterfaceNames[@switch].Count;
		}

		/// <summary>
		/// Gets the number of up interfaces for a Switch.
		/// </summary>
		/// <param name="switch">The Switch.</param>
		/// <returns>The number of up interfaces.</returns>
		protected int GetUpInterfacesCount(Switch @switch)
		{
			return switchInterfaceOperStates[@switch].Count(kp => kp.Value == IfOperStatus.Up);
		}

		/// <summary>
		/// Gets the interface index of the row that a name lies in. The Cisco port tables are
		/// indexed by module and port, so a row of theirs takes the value of its portIfIndex or
		/// c2900PortIfIndex cell among the bindings; other tables end in the interface index.
		/// </summary>
		/// <param name="name">The name of a cell of the row.</param>
		/// <param name="bindings">The bindings that the row came in.</param>
		/// <returns>The interface index.</returns>
		protected static int GetInterfaceIndex(AsnObjectIdentifier name, IEnumerable<VariableBinding> bindings)
		{
			var ifIndexName = GetPortIfIndexName(name);
			var ifIndex = bindings.FirstOrDefault(binding => binding.Name.ToString() == ifIndexName);
			return ifIndex != null && ifIndex.Value is AsnInteger ? ((AsnInteger)ifIndex.Value).Value : name.Value[name.Value.Length - 1];
		}

		/// <summary>
		/// Gets the name of the portIfIndex or c2900PortIfIndex cell in the row of a Cisco port
		/// table that a name lies in (the column itself for a column), or null for a name in
		/// another table.
		/// </summary>
		/// <param name="name">The name of a cell of the row.</param>
		/// <returns>The name of the row's interface index cell.</returns>
		protected static string GetPortIfIndexName(AsnObjectIdentifier name)
		{
			var column = name.Matches("1.3.6.1.4.1.9.5.1.4.1.1") ? SnmpOids.PortIfIndex
				: name.Matches("1.3.6.1.4.1.9.9.87.1.4.1.1") ? SnmpOids.C2900PortIfIndex : null;
			// The row index follows the column sub-id, at the same place in both names.
			return column == null ? null : column + string.Concat(name.Value.Skip(column.Split('.').Length).Select(arc => "." + arc));
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Routes a reply to its handler by the request id recorded when it was sent. Replies for
		/// unknown switches or ids are dropped. This includes replies after Cleanup, and replies
		/// whose id was already matched once.
		/// </summary>
		private void HandleSnmpResponse(object sender, SnmpResponseEventArgs e)
		{
			if (!running || cancelled)
				return;

			ActiveRequest activeRequest = null;
			lock (switchStates)
			{
				SwitchState state;
				if (switchStates.TryGetValue(e.Switch, out state))
				{
					// The entry is removed so that each request id is handled only once.
					if (state.ActiveRequests.TryGetValue(e.RequestID, out activeRequest))
						state.ActiveRequests.Remove(e.RequestID);
				}
			}

			if (activeRequest == null)
				return;

			switch (activeRequest.RequestType)
			{
				case RequestType.InterfaceName:
					HandleInterfaceNamePdu(e);
					break;
				case RequestType.InterfaceOperState:
					HandleInterfaceOperStatesPdu(e);
					break;
				case RequestType.InterfaceAlias:
					HandleInterfaceAliasPdu(e);
					break;
				case RequestType.Vlan:
					HandleVlanPdu(e);
					break;
				// Requests sent through the protected SendRequest overloads never set RequestType,
				// so they stay General and their replies go to SnmpResultReceived.
				default:
					SnmpResultReceived(e);
					break;
			}
		}

		/// <summary>
		/// Completes the report.
		/// </summary>
		protected void Complete()
		{
			// Unsubscribing first stops further replies from reaching this run. Run subscribes
			// again on the next start.
			snmpSender.ResponseReceived -= HandleSnmpResponse;

			timeEnded = DateTime.UtcNow;

			running = false;
			// Must be built before Cleanup, which empties switches and completedSwitches. If those
			// were already empty, the counts would be 0.
			var completedEventArgs = new ReportCompletedEventArgs(cancelled, switches.Count, completedSwitches.Count, totalPorts, timeStarted, timeEnded, state);
			OnCompleted(completedEventArgs);

			// Cleanup clears every collection, so Get* accessors throw after OnCompleted returns.
			// Handlers must read report data inside the Completed event.
			Cleanup();

			Trace.TraceInformation("Completed {0} report in {1:0.00}s.", Name, completedEventArgs.ReportDuration.TotalSeconds);
		}

		/// <summary>
		/// Cleans up allocations after a run.
		/// </summary>
		private void Cleanup()
		{
			switches.Clear();

			lock (switchStates)
			{
				switchStates.Clear();
			}

			lock (completedSwitches)
			{
				completedSwitches.Clear();
			}

			switchInterfaceNames.Clear();
			switchInterfaceOperStates.Clear();
			switchInterfaceAliases.Clear();
			switchVlans.Clear();
		}

		/// <summary>
		/// Records one ActiveRequest per switch under the same request id, then sends once to all
		/// of them. Adding an id that is already active for a switch throws ArgumentException.
		/// </summary>
		private void SendRequest(IEnumerable<Switch> switches, Pdu requestData, RequestType requestType)
		{
			lock (switchStates)
			{
				foreach (var @switch in switches)
				{
					SwitchState state;
					if (!switchStates.TryGetValue(@switch, out state))
					{
						state = new SwitchState();
						switchStates.Add(@switch, state);
					}

					state.ActiveRequests.Add(requestData.RequestId, new ActiveRequest { RequestID = requestData.RequestId, RequestType = requestType });
				}
			}

			// Sent outside the lock so that a fast reply can take the switchStates lock in
			// HandleSnmpResponse.
			snmpSender.SendRequest(switches, requestData, snmpCancellationToken);
		}

		#endregion

		#region Helper classes

		private class SwitchState
		{
			public IDictionary<uint, ActiveRequest> ActiveRequests { get; set; }

			public SwitchState()
			{
				ActiveRequests = new Dictionary<uint, ActiveRequest>();
			}
		}

		private class ActiveRequest
		{
			public uint RequestID { get; set; }
			public RequestType RequestType { get; set; }
		}

		private enum RequestType
		{
			General = 0,
			InterfaceName,
			InterfaceOperState,
			InterfaceAlias,
			Vlan,
		}

		#endregion

		#region Event calling methods

		/// <summary>
		/// Called when a result has been received.
		/// </summary>
		/// <param name="e">The <see cref="ReportResultReceivedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnResultReceived(ReportResultReceivedEventArgs e)
		{
			var handler = ResultReceived;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Called when progress changes.
		/// </summary>
		protected virtual void OnProgressChanged()
		{
			// Float division, truncated. For example, 1 of 3 switches gives 100/3*1 = 33.33,
			// reported as 33. An event fires only when the whole percentage changes.
			var percentage = (int)(100.0f / switches.Count * completedSwitches.Count);
			if (percentage != lastPercentage)
			{
				lastPercentage = percentage;
				OnProgressChanged(new ProgressChangedEventArgs(percentage));
			}
		}

		/// <summary>
		/// Called when progress changes.
		/// </summary>
		/// <param name="e">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
		{
			var handler = ProgressChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// Called when completed.
		/// </summary>
		/// <param name="e">The <see cref="ReportCompletedEventArgs"/> instance containing the event data.</param>
		protected virtual void OnCompleted(ReportCompletedEventArgs e)
		{
			var handler = Completed;
			if (handler != null)
				handler(this, e);
		}

		#endregion
	}
}

/*
 * Walks the duplex-status columns of each switch over SNMP, one row per request, and raises a
 * result for every port whose interface is up. RunInternal asks for the interface name, oper-state
 * and alias tables. Each table that arrives sets a bit for its switch in readySwitches. Once all
 * three bits are set, a GetNext for the duplex and Cisco ifIndex columns starts the walk. Each
 * reply goes through SnmpResultReceived to HandleDuplexResponse, which reads the row, looks up the
 * port in the interface tables, and requests the next row, so the walk keeps going until no
 * binding matches a duplex column.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class DuplexReport : PortBasedReport
    {
        /// <summary>
        /// Bits record which interface tables have arrived for a switch, and Failed marks a switch
        /// whose table failed; NoResponse (0) is also what TryGetValue gives for a switch not yet
        /// seen.
        /// </summary>
        [Flags]
        private enum SwitchState
        {
            NoResponse = 0,
            InterfaceNames = 1 << 0,
            InterfaceOperStates = 1 << 1,
            InterfaceAliases = 1 << 2,
            Failed = 1 << 3
        }

        /// <summary>
        /// Per-switch bits built up by the three interface callbacks, which can arrive in any
        /// order, so every access locks on this dictionary.
        /// </summary>
        private readonly IDictionary<Switch, SwitchState> readySwitches;

        [ContractInvariantMethod]
        private void ObjectInvariant()
        {
        }

        public override string Name
        {
            get { return "half-duplex"; }
        }

        public DuplexReport(SnmpSender snmpSender)
            : base(snmpSender)
        {
            readySwitches = new Dictionary<Switch, SwitchState>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            base.RunInternal(switches);

            // Clearing after the base run step keeps bits left from a previous run from making a
            // switch look ready before its new tables arrive.
            readySwitches.Clear();

            // The three requests are independent; their callbacks end in
            // InterfaceResponseReceived, and the duplex walk waits for all three.
            RequestInterfaceNames(switches);
            RequestInterfaceOperStates(switches);
            RequestInterfaceAliases(switches);
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // A transport error or an SNMP error status ends the switch with the ports counted so
            // far, and no further GetNext is sent, so the walk stops here.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
            {
                SwitchComplete(e.Switch, false, false, GetCompletedPortCount(e.Switch));
                return;
            }

            HandleDuplexResponse(e);
        }

        /// <summary>
        /// Merges one table's outcome into the switch's bits and starts the duplex walk when the
        /// last of the three tables succeeds, or ends the switch on the first failure.
        /// </summary>
        private void InterfaceResponseReceived(Switch @switch, SwitchState receivedTable, bool success)
        {
            if (success)
            {
                bool received;
                SwitchState state;
                lock (readySwitches)
                {
                    if (!readySwitches.TryGetValue(@switch, out state))
                    {
                        state = receivedTable;
                        readySwitches.Add(@switch, state);
                    }
                    else
                    {
                        state |= receivedTable;
                        readySwitches[@switch] = state;
                    }

                    // Example: names (1) then aliases (4) give 5, and oper states (2) make it 7,
                    // which matches. Once Failed (8) is set the value can never equal 7, so a
                    // failed switch never starts a walk.
                    received = state == (SwitchState.InterfaceNames | SwitchState.InterfaceOperStates | SwitchState.InterfaceAliases);
                }

                if (received)
                {
                    // GetNext on the bare column names returns the first row of each column, so
                    // one request tries all three duplex sources at once.
                    var request = new Pdu(PduType.GetNext);

                    // portDuplex
                    request.VariableBindings.Add(new VariableBinding(SnmpOids.PortDuplex));

                    // c2900PortDuplexStatus
                    request.VariableBindings.Add(new VariableBinding(SnmpOids.C2900PortDuplexStatus));

                    // dot3StatsDuplexStatus
                    request.VariableBindings.Add(new VariableBinding(SnmpOids.EtherLikePortDuplex));

                    // portIfIndex and c2900PortIfIndex: the interface index of the first row of
                    // the two Cisco tables, which are indexed by module and port.
                    request.VariableBindings.Add(new VariableBinding(SnmpOids.PortIfIndex));
                    request.VariableBindings.Add(new VariableBinding(SnmpOids.C2900PortIfIndex));

                    SendRequest(@switch, request);
                }
            }
            else
            {
                // The first failed interface table ends the switch with zero completed ports; the
                // Failed bit keeps a later one from ending it again.
                SwitchState state;
                lock (readySwitches)
                {
                    // If the switch has no entry yet, state stays NoResponse, so the first failure
                    // sees no Failed bit.
                    readySwitches.TryGetValue(@switch, out state);
                    readySwitches[@switch] = state | SwitchState.Failed;
                }

                if ((state & SwitchState.Failed) == 0)
                    SwitchComplete(@switch, false, true, 0);
            }
        }


        /// <summary>
        /// Each of the three overrides only maps its table to its bit.
        /// </summary>
        protected override void InterfaceNamesReceived(Switch @switch, bool success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceNames, success);
        }

        protected override void InterfaceOperStatesReceived(Switch @switch, bool success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceOperStates, success);
        }

        protected override void InterfaceAliasesReceived(Switch @switch, bool success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceAliases, success);
        }


        protected override void CancelInternal()
        {
        }

        private void HandleDuplexResponse(SnmpResponseEventArgs e)
        {
            AsnValue duplex = null;
            AsnObjectIdentifier type = null;
            // Auto is kept when the chosen column reports a value other than Half or Full.
            var duplexState = DuplexState.Auto;

            // A C2900 or EtherLike match ends the loop at once, but a portDuplex match does not,
            // so a C2900 or EtherLike binding later in the reply replaces the portDuplex value.
            foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings)
            {
                // c2900PortDuplexStatus
                if (binding.Name.Matches(SnmpOids.C2900PortDuplexStatus))
                {
                    duplex = binding.Value;
                    type = binding.Name;

                    var state = (C2900DuplexState)((AsnInteger)binding.Value).Value;
                    if (state == C2900DuplexState.Half)
                    {
                        duplexState = DuplexState.Half;
                    }

                    if (state == C2900DuplexState.Full)
                    {
                        duplexState = DuplexState.Full;
                    }

                    break;
                }
                
                // dot3StatsDuplexStatus
                if (binding.Name.Matches(SnmpOids.EtherLikePortDuplex))
                {
                    duplex = binding.Value;
                    type = binding.Name;

                    var state = (EtherLikeDuplexState)((AsnInteger)binding.Value).Value;
                    if (state == EtherLikeDuplexState.Unknown)
                    {
                        duplexState = DuplexState.Auto;
                    }

                    if (state == EtherLikeDuplexState.Half)
                    {
                        duplexState = DuplexState.Half;
                    }

                    if (state == EtherLikeDuplexState.Full)
                    {
                        duplexState = DuplexState.Full;
                    }

                    break;
                }

                // portDuplex
                if (binding.Name.Matches(SnmpOids.PortDuplex))
                {
                    duplex = binding.Value;
                    type = binding.Name;

                    // The portDuplex integer is cast directly to DuplexState, without mapping.
                    duplexState = (DuplexState)((AsnInteger)binding.Value).Value;
                }
            }

            // No binding matched any duplex column, which means the walk has moved past the end of
            // them; the switch is complete with its current port count.
            if (type == null)
            {
                SwitchComplete(e.Switch, true, false, GetCompletedPortCount(e.Switch));
                return;
            }

            // Only an integer row produces a port result, but the walk below still continues from
            // this row either way.
            if (duplex.Type == AsnType.Integer)
            {
                // The row's interface index is used as the port number for the interface lookups.
                var port = GetInterfaceIndex(type, e.Reply.Pdu.VariableBindings);

                // These placeholders are kept when the interface tables have no entry for the
                // port.
                var description = "Unknown " + port;
                try
                {
                    description = GetInterfaceDescription(e.Switch, port);
                }
                catch (KeyNotFoundException)
                {
                    Trace.TraceWarning("Unable to get interface name for port {0} on switch {1}", port, e.Switch);
                }

                var alias = "Unknown " + port;
                try
                {
                    alias = GetInterfaceAlias(e.Switch, port);
                }
                catch (KeyNotFoundException)
                {
                    Trace.TraceWarning("Unable to get interface alias for port {0} on switch {1}.", port, e.Switch);
                }

                // Stays false when the port has no oper state, so such a port is counted but not
                // reported.
                var operstate = false;
                try
                {
                    var state = GetInterfaceOperState(e.Switch, port);
                    operstate = state == IfOperStatus.Up;

                }
                catch (KeyNotFoundException)
                {
                }

                // Every integer row is counted whether or not it is up; this count is what the
                // SwitchComplete calls pass on.
                IncrementCompletedPortCount(e.Switch);

                // Only report "up" ports
                if (operstate)
                {
                    OnResultReceived(new DuplexReportResultReceivedEventArgs(e.Switch, description, alias, duplexState));
                }
            }

            // Continuing from the returned name walks the same column to its next row, with the
            // next row's interface index cell in a Cisco port table.
            var request = new Pdu(PduType.GetNext);
            request.VariableBindings.Add(new VariableBinding(type));
            var ifIndexName = GetPortIfIndexName(type);
            // When no ifIndex column is returned for this column, only the duplex column itself is
            // requested.
            if (ifIndexName != null)
                request.VariableBindings.Add(new VariableBinding(ifIndexName));

            SendRequest(e.Switch, request);
        }
    }
}

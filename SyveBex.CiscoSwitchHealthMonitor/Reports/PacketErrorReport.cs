/*
 * Reports, for each switch, every up interface whose inbound plus outbound error counters add up
 * to more than zero. It first fetches interface names, operational states and aliases for the
 * switch, and flag bits in switchStates record which of these have arrived. Only when all three
 * succeed does it start a GetNext walk over the two error counter columns. Each step of the walk
 * looks up the port's description, alias and state, counts the port, may raise a result, and asks
 * for the next row until the walk leaves the columns.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;

    using SyveBex.CiscoSwitchHealthMonitor.Nodes;
    using SyveBex.CiscoSwitchHealthMonitor.Snmp;
    using SyveBex.NetflowAnalyser.Snmp;

    public sealed class PacketErrorReport : PortBasedReport
    {
        private readonly IDictionary<Switch, SwitchState> switchStates;

        private void ObjectInvariant()
        {
            Contract.Invariant(switchStates != null);
        }

        public override String Name
        {
            get { return "packet error"; }
        }

        public PacketErrorReport(SnmpSender snmpSender)
        : base(snmpSender)
        {
            switchStates = new Dictionary<Switch, SwitchState>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            base.RunInternal(switches);

            // A switch left holding all three bits from an earlier run would reach the full set on
            // its first response. It would then start the walk before its other fetches had
            // arrived.
            switchStates.Clear();

            RequestInterfaceNames(switches);
            RequestInterfaceOperStates(switches);
            RequestInterfaceAliases(switches);
        }

        protected override void InterfaceNamesReceived(Switch @switch, Boolean success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceNames, success);
        }

        protected override void InterfaceOperStatesReceived(Switch @switch, Boolean success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceOperStates, success);
        }

        protected override void InterfaceAliasesReceived(Switch @switch, Boolean success)
        {
            InterfaceResponseReceived(@switch, SwitchState.InterfaceAliases, success);
        }

        protected override void CancelInternal()
        {
        }

        /// <summary>
        /// Handles one step of the walk of the two error counter columns: reports an up port with
        /// errors (inbound plus outbound), then asks for the next row.
        /// </summary>
        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // A transport error, an SNMP error, or a reply without exactly the two requested
            // bindings ends the switch. It passes false as the first flag, where the normal end of
            // the walk passes true.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError || e.Reply.Pdu.VariableBindings.Count != 2)
            {
                SwitchComplete(e.Switch, false, false, GetCompletedPortCount(e.Switch));
                return;
            }

            VariableBinding inErrors = e.Reply.Pdu.VariableBindings[0];
            VariableBinding outErrors = e.Reply.Pdu.VariableBindings[1];

            // The walk has left the counter columns, so the switch is done.
            if (!inErrors.Name.Matches(SnmpOids.InterfaceInboundErrors) || !outErrors.Name.Matches(SnmpOids.InterfaceOutboundErrors))
            {
                SwitchComplete(e.Switch, true, false, GetCompletedPortCount(e.Switch));
                return;
            }

            var inCount = inErrors.Value as AsnCounter;
            var outCount = outErrors.Value as AsnCounter;
            if (inCount != null && outCount != null)
            {
                // The last OID sub-identifier is the port index, used to look up the interface
                // data fetched earlier.
                var port = inErrors.Name.Value[inErrors.Name.Value.Length - 1];
                var errorCount = inCount.Value + outCount.Value;

                var description = "Unknown " + port;
                var alias = "Unknown " + port;
                var up = false;
                // If a lookup misses the port, KeyNotFoundException leaves the later values at
                // their fallbacks and up stays false. The port is then counted but never reported.
                try
                {
                    description = GetInterfaceDescription(e.Switch, port);
                    alias = GetInterfaceAlias(e.Switch, port);
                    up = GetInterfaceOperState(e.Switch, port) == IfOperStatus.Up;
                }
                catch (KeyNotFoundException)
                {
                }

                IncrementCompletedPortCount(e.Switch);

                // Example: 3 inbound and 4 outbound errors on an up port produce a result of 7,
                // while 7 errors on a down port produce none.
                if (up && errorCount > 0)
                {
                    OnResultReceived(new PacketErrorReportResultReceivedEventArgs(e.Switch, description, alias, errorCount));
                }
            }

            // A GetNext from both current names returns the next row of each column, keeping the
            // two columns in step.
            var pdu = new Pdu(PduType.V2GetNext);
            pdu.VariableBindings.Add(new VariableBinding(inErrors.Name));
            pdu.VariableBindings.Add(new VariableBinding(outErrors.Name));

            SendRequest(e.Switch, pdu);
        }

        /// <summary>
        /// Sets this fetch's bit under the lock and starts the walk only when the state equals
        /// exactly names, states and aliases. Example: names gives 0x1, states makes it 0x3, and
        /// aliases makes it 0x7, which starts the walk. Once Failed (0x8) is set the state can
        /// never equal 0x7, so a switch with a failed fetch never walks.
        /// </summary>
        private void InterfaceResponseReceived(Switch @switch, SwitchState defaultState, Boolean success)
        {
            if (success)
            {
                Boolean switchResponsesRecieved;

                SwitchState state;

                lock (switchStates)
                {
                    if (!switchStates.TryGetValue(@switch, out state))
                    {
                        state = defaultState;
                        switchStates.Add(@switch, state);
                    }
                    else
                    {
                        state = state | defaultState;
                        switchStates[@switch] = state;
                    }

                    switchResponsesRecieved = (state == (SwitchState.InterfaceNames | SwitchState.InterfaceOperStates | SwitchState.InterfaceAliases));
                }

                if (switchResponsesRecieved)
                {
                    var pdu = new Pdu(PduType.V2GetNext);
                    pdu.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceInboundErrors));
                    pdu.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceOutboundErrors));

                    SendRequest(@switch, pdu);
                }
            }
            else
            {
                // The first failure among the three fetches ends the switch at once as a
                // switch-level failure; the Failed bit keeps a later one from ending it again.
                SwitchState state;
                lock (switchStates)
                {
                    switchStates.TryGetValue(@switch, out state);
                    switchStates[@switch] = state | SwitchState.Failed;
                }

                // This test uses the state read before the Failed bit was added.
                if ((state & SwitchState.Failed) == 0)
                    SwitchComplete(@switch, false, true, 0);
            }
        }

        /// <summary>
        /// Each fetch adds its own bit, and Failed marks a switch that has already been ended.
        /// </summary>
        [Flags]
        private enum SwitchState
        {
            NoResponse = 0,
            InterfaceNames = 0x1,
            InterfaceOperStates = 0x2,
            InterfaceAliases = 0x4,
            Failed = 0x8
        }
    }
}

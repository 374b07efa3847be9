/*
 * Finds the switch ports on which a given MAC address was learned, by running a chain of SNMP GET
 * requests for each operational VLAN of each switch. The chain goes from the forwarding-table
 * entry for the MAC to its bridge port, then to the interface index, then to the interface name
 * and alias, which are raised as a result. requestVlans ties each outstanding request ID to its
 * VLAN. switchActiveRequests counts, per switch, the VLAN chains still running, and when that
 * count reaches zero the switch is reported complete.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using Switch = SyveBex.CiscoSwitchHealthMonitor.Nodes.Switch;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    public sealed class PortsFromMacReport : Report
    {
        public PhysicalAddress MacAddress { get; set; }
        public override string Name { get { return "ports from MAC"; } }

        /// <summary>
        /// Each chain step removes its request ID and adds the ID of the request it sends next, so
        /// a VLAN has at most one entry here at a time.
        /// </summary>
        private readonly IDictionary<UInt32, Int32> requestVlans;
        private readonly IDictionary<Switch, Int32> switchActiveRequests;

        public PortsFromMacReport(SnmpSender snmpSender)
            : base(snmpSender)
        {
            this.requestVlans = new Dictionary<UInt32, Int32>();
            this.switchActiveRequests = new Dictionary<Switch, Int32>();
        }

        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            // Both maps are cleared so that entries from an earlier run cannot match new replies.
            this.requestVlans.Clear();
            this.switchActiveRequests.Clear();
            RequestVlans(switches);
        }

        protected override void VlansReceived(Switch @switch, bool success)
        {
            if (success)
            {
                var vlans = new List<VlanInfo>(GetVlans(@switch).Where(vlan => vlan.State == VtpVlanState.Operational));
                // With no operational VLANs the switch is completed at once; the count below is
                // then set to 0 and no request is sent.
                if (vlans.Count == 0) { SwitchComplete(@switch); }

                var mac = MacAddress.GetAddressBytes();
                // Each MAC byte becomes a decimal OID component, e.g. 00:1A:2B:3C:4D:5E gives
                // 0.26.43.60.77.94, the index of the MAC's row in the forwarding table.
                var macFragments = new String[] { mac[0].ToString("d"), mac[1].ToString("d"), mac[2].ToString("d"), mac[3].ToString("d"), mac[4].ToString("d"), mac[5].ToString("d") };
                var macOid = String.Join(".", macFragments);

                lock (this.switchActiveRequests)
                {
                    // The count is stored before any request is sent, because a reply that arrived
                    // first would find no entry and be ignored by CompleteRequest.
                    this.switchActiveRequests[@switch] = vlans.Count;
                }

                foreach (var vlan in vlans)
                {
                    var pdu = new Pdu(PduType.GetRequest);
                    pdu.VariableBindings.Add(new VariableBinding(SnmpOids.Dot1dTpFdbPort + "." + macOid));

                    lock (this.requestVlans)
                    {
                        this.requestVlans.Add(pdu.RequestId, vlan.VlanId);
                    }
                    SendRequest(@switch, pdu, vlan.VlanId);
                }
            }
            else { SwitchComplete(@switch); }
        }

        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            // An error, a non-zero SNMP error status or an empty binding list marks the whole
            // switch complete directly, without going through the per-VLAN count; Reply is read
            // only when Error is null.
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError || e.Reply.Pdu.VariableBindings.Count == 0)
            {
                SwitchComplete(e.Switch);
            }
            else if (e.Reply.Pdu.VariableBindings.Count == 1)
            {
                var currentVariableBinding = e.Reply.Pdu.VariableBindings[0];
                // The returned name is checked against the expected prefix before it is
                // processed.
                if (currentVariableBinding.Name.Matches(SnmpOids.Dot1dTpFdbPort))
                {
                    var result = ProcessBridgePort(e.Switch, e.RequestID, currentVariableBinding);
                    // True means this VLAN's chain ended, with or without a result; false means a
                    // follow-up request was sent or the request ID was unknown, and the count
                    // stays as it is.
                    if (result) { CompleteRequest(e.Switch); }
                }
                else if (currentVariableBinding.Name.Matches(SnmpOids.Dot1dBasePortIfIndex))
                {
                    var result = ProcessIfIndex(e.Switch, e.RequestID, currentVariableBinding);
                    if (result) { CompleteRequest(e.Switch); }
                }
                // A name outside the expected tables ends this VLAN's chain with nothing found.
                else { CompleteRequest(e.Switch); }
            }
            else if (e.Reply.Pdu.VariableBindings.Count == 2)
            {
                // Two bindings are expected only as the reply to the name-and-alias request, in
                // that order.
                var nameBinding = e.Reply.Pdu.VariableBindings[0];
                var aliasBinding = e.Reply.Pdu.VariableBindings[1];
                if (nameBinding.Name.Matches(SnmpOids.InterfaceName) && aliasBinding.Name.Matches(SnmpOids.InterfaceAlias))
                {
                    var result = ProcessIfData(e.Switch, e.RequestID, nameBinding, aliasBinding);
                    if (result) { CompleteRequest(e.Switch); }
                }
                else { CompleteRequest(e.Switch); }
            }
        }

        protected override void CancelInternal()
        {
            // do nothing
        }

        protected override void OnCompleted(ReportCompletedEventArgs e)
        {
            // Wraps the base arguments in this report's own type, so handlers also get the MAC
            // address that was searched for.
            var extendedArgs = new PortsFromMacReportCompletedEventArgs(e.Cancelled, e.SwitchCount, e.ProcessedSwitchCount, e.TimeStarted, e.TimeEnded, MacAddress, e.State);
            base.OnCompleted(extendedArgs);
        }

        /// <summary>
        /// Turns the forwarding-table reply into a bridge port and asks for that port's interface
        /// index under the same VLAN; a missing or zero port ends the chain.
        /// </summary>
        private Boolean ProcessBridgePort(Switch @switch, UInt32 requestId, VariableBinding binding)
        {
            Int32 vlanId;
            lock (this.requestVlans)
            {
                // An unknown request ID returns false, so a stray or repeated reply does not
                // decrement the count.
                if (!this.requestVlans.TryGetValue(requestId, out vlanId)) { return false; }

                this.requestVlans.Remove(requestId);
            }

            var bridgePort = GetBridgePort(binding);
            if (!bridgePort.HasValue || bridgePort.Value == 0) { return true; }

            var pdu = new Pdu(PduType.GetRequest);
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.Dot1dBasePortIfIndex + "." + bridgePort.Value));

            lock (this.requestVlans)
            {
                this.requestVlans.Add(pdu.RequestId, vlanId);
            }
            SendRequest(@switch, pdu, vlanId);
            return false;
        }

        private Boolean ProcessIfIndex(Switch @switch, UInt32 requestId, VariableBinding binding)
        {
            Int32 vlanId;
            lock (this.requestVlans)
            {
                if (!this.requestVlans.TryGetValue(requestId, out vlanId)) { return false; }

                this.requestVlans.Remove(requestId);
            }

            // An index that is not an integer, or is zero, ends the chain with no result.
            var ifIndex = GetInterfaceIndex(binding);
            if (!ifIndex.HasValue) { return true; }

            var pdu = new Pdu(PduType.GetRequest);
            // Name and alias are asked for in one request, so they come back together as the
            // two-binding reply.
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceName + "." + ifIndex.Value));
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.InterfaceAlias + "." + ifIndex.Value));

            lock (this.requestVlans)
            {
                this.requestVlans.Add(pdu.RequestId, vlanId);
            }
            SendRequest(@switch, pdu, vlanId);
            return false;
        }

        private Boolean ProcessIfData(Switch @switch, UInt32 requestId, VariableBinding nameBinding, VariableBinding aliasBinding)
        {
            Int32 vlanId;
            lock (this.requestVlans)
            {
                if (!this.requestVlans.TryGetValue(requestId, out vlanId)) { return false; }

                this.requestVlans.Remove(requestId);
            }

            // A name or alias that is not an octet string ends the chain without raising a result.
            var ifName = GetInterfaceName(nameBinding);
            if (ifName == null) { return true; }
            var ifAlias = GetInterfaceAlias(aliasBinding);
            if (ifAlias == null) { return true; }

            var eventArgs = new PortsFromMacReportResultReceivedEventArgs(@switch, vlanId, ifName, ifAlias);
            OnResultReceived(eventArgs);
            return true;
        }

        /// <summary>
        /// Decrements the switch's count of running VLAN chains and reports the switch complete
        /// when it reaches zero; a switch with no entry is ignored.
        /// </summary>
        private void CompleteRequest(Switch @switch)
        {
            Int32 activeRequests;
            lock (this.switchActiveRequests)
            {
                if (!this.switchActiveRequests.TryGetValue(@switch, out activeRequests)) { return; }

                activeRequests--;

                if (activeRequests > 0)
                {
                    this.switchActiveRequests[@switch] = activeRequests;
                }
                else if (activeRequests == 0)
                {
                    this.switchActiveRequests.Remove(@switch);
                }
            }

            if (activeRequests == 0) { SwitchComplete(@switch); }
            // A count below zero is only traced with the current stack, not raised as an error.
            if (activeRequests < 0)
            {
                Trace.TraceWarning("ActiveRequests dropped below 0, to {0}.", activeRequests);
                Trace.TraceWarning(Environment.StackTrace);
            }
        }

        private static Int32? GetBridgePort(VariableBinding binding)
        {
            var value = (binding.Value as AsnInteger);
            if (value != null && value.Value != 0)
            {
                return value.Value;
            }
            else
            {
                return null;
            }
        }

        private static Int32? GetInterfaceIndex(VariableBinding binding)
        {
            var value = (binding.Value as AsnInteger);
            if (value != null && value.Value != 0)
            {
                return value.Value;
            }
            else
            {
                return null;
            }
        }

        private static String GetInterfaceName(VariableBinding binding)
        {
            return GetStringFromBinding(binding);
        }

        private static String GetInterfaceAlias(VariableBinding binding)
        {
            return GetStringFromBinding(binding);
        }

        private static String GetStringFromBinding(VariableBinding binding)
        {
            if (binding.Value as AsnOctetString == null)
            {
                return null;
            }
            else
            {
                return ((AsnOctetString)(binding.Value)).ToString();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    /// <summary>
    /// Represents a report which identifies any duplex mismatches accross a set of Cisco switches.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This report uses proprietary Cisco Discovery Protocol information gathered via SNMP to identify
    /// cases where duplex duplex settings on neighbour interfaces are mismatched. Neighbour information
    /// is presented in the <see cref="DuplexMismatchReportResultReceivedEventArgs"/> when a switch is completed.
    /// </para>
    /// <para>
    /// When this report is run, the following SNMP requests are sent.
    /// <list type="number">
    ///     <item>
    ///         <term>GetNextRequest</term>
    ///         <description>Requests the first entry of the C2900-Specific OID 1.3.6.1.4.1.9.9.87.1.4.1.1.32,
    ///         the <c>etherLike-MIB</c> OID 1.3.6.1.2.1.10.7.2.1.19 and the CatOS OID 1.3.6.1.4.1.9.5.1.4.1.1.10.
    ///         This request is to determine which duplex table the target device supports. Errored varbinds
    ///         are ignored, and if the device has no matching duplex table the report is completed for the switch.</description>
    ///     </item>
    ///     <item>
    ///         <term>GetBulkRequest</term>
    ///         <description>Requests all entries in the supported duplex table, where the table is one of
    ///         <c>etherLike-MIB</c>, <c>C2900-Specific</c> or <c>CatOS</c>.</description>
    ///     </item>
    ///     <item>
    ///         <term>GetBulkRequest</term>
    ///         <description>Requests the hostname of the target switch and all Cisco Discovery Protocol entries.</description>
    ///     </item>
    /// </list>
    /// </para>
    /// </remarks>
    public sealed class DuplexMismatchReport : Report
    {
        /// <summary>
        /// Contains the Cisco Discovery Protocol information gathered for each switch.
        /// </summary>
        private readonly IDictionary<Switch, SwitchCdpInfo> switchCdpInfo;

        /// <summary>
        /// Gets a string by which this report is identified.
        /// </summary>
        /// <value>This property is always <c>duplex mismatch</c>.</value>
        public override string Name
        {
            get { return "duplex mismatch"; }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="DuplexMismatchReport"/> class
        /// using the specified object to send SNMP requests.
        /// </summary>
        /// <param name="snmpSender">
        /// The object used to send SNMP requests.
        /// </param>
        public DuplexMismatchReport(SnmpSender snmpSender)
            : base(snmpSender)
        {
            switchCdpInfo = new Dictionary<Switch, SwitchCdpInfo>();
        }

        #region Report Members

        /// <summary>
        /// Runs this report for the specified <see cref="Switch"/> instances.
        /// </summary>
        /// <param name="switches">
        /// The <see cref="Switch"/> instances for which to run this report.
        /// </param>
        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            switchCdpInfo.Clear();
            RequestInterfaceOperStates(switches);
        }

        /// <summary>
        /// Called after interface operational states have been received.
        /// </summary>
        /// <param name="switch">
        /// The <see cref="Switch"/> for which interface operational states have been received.
        /// </param>
        /// <param name="success">
        /// <see langword="true"/> if the report was completed successfully, otherwise <see langword="false"/>
        /// if any SNMP requests for the <see cref="Switch"/> were unsuccessful.
        /// </param>
        protected override void InterfaceOperStatesReceived(Switch @switch, bool success)
        {
            // Interface names are only requested when the switch has at least one interface that
            // is up; a failed request or a switch with none up ends the report for that switch
            // here.
            if (success && GetUpInterfacesCount(@switch) > 0)
            {
                RequestInterfaceNames(@switch.AsEnumerable());
            }
            else
            {
                SwitchComplete(@switch);
            }
        }

        /// <summary>
        /// Called after interface names have been received.
        /// </summary>
        /// <param name="switch">
        /// The <see cref="Switch"/> for which interface names have been received.
        /// </param>
        /// <param name="success">
        /// <see langword="true"/> if the report was completed successfully, otherwise <see langword="false"/>
        /// if any SNMP requests for the <see cref="Switch"/> were unsuccessful.
        /// </param>
        protected override void InterfaceNamesReceived(Switch @switch, bool success)
        {
            if (success)
            {
                // The state must be set to Stage1 before the request is sent, because
                // SnmpResultReceived routes the reply by this state and a reply arriving in Stage0
                // would match no case and be dropped.
                SwitchCdpInfo cdpInfo = GetOrCreateSwitchCdpInfo(@switch);
                cdpInfo.SwitchState = SwitchState.Stage1;

                // GetNext returns the first instance under each of the three table roots. Where a
                // table is absent, the returned name lies outside that root or the value is an
                // SNMPv2 exception, which HandleStage1 checks for.
                Pdu pdu = new Pdu(PduType.GetNextRequest);

                // The order of these bindings matters: HandleStage1 reads them by position, index
                // 0 to 2, and prefers them in this order.
                pdu.VariableBindings.Add(new VariableBinding(SnmpOids.C2900PortDuplexStatus));
                pdu.VariableBindings.Add(new VariableBinding(SnmpOids.EtherLikePortDuplex));
                pdu.VariableBindings.Add(new VariableBinding(SnmpOids.PortDuplex));
                SendRequest(@switch, pdu);
            }
            else
            {
                SwitchComplete(@switch);
            }
        }

        /// <summary>
        /// Called after a Snmp Response has been received.
        /// </summary>
        /// <param name="e">
        /// A <see cref="SnmpResponseEventArgs"/> instance containing details of the received response. 
        /// </param>
        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            SwitchCdpInfo cdpInfo = GetOrCreateSwitchCdpInfo(e.Switch);
            // Any transport error, a non-zero error status or an empty binding list ends the
            // report for the switch at whatever stage it is in. The empty check also protects the
            // Last() and positional index calls in the stage handlers.
            if (e.Error != null
                || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError
                || e.Reply.Pdu.VariableBindings.Count == 0)
            {
                SwitchComplete(e.Switch);
                return;
            }

            // Replies for a switch still in Stage0 fall through this switch without completing it,
            // so every request must be sent only after its stage has been set.
            switch (cdpInfo.SwitchState)
            {
                case SwitchState.Stage1:
                    HandleStage1(e, cdpInfo);
                    break;
                case SwitchState.Stage2:
                    HandleStage2(e, cdpInfo);
                    break;
                case SwitchState.Stage3:
                    HandleStage3(e, cdpInfo);
                    break;
            }
        }

        /// <summary>
        /// Handles the cancellation of this report.
        /// </summary>
        /// <remarks>
        /// Any background operations which must be cancelled can be performed in this method.
        /// </remarks>
        protected override void CancelInternal()
        {
        }

        #endregion

        /// <summary>
        /// Handles an SNMP response to stage 1 of the report.
        /// </summary>
        /// <param name="e">
        /// The <see cref="SnmpResponseEventArgs"/> containing details of the Snmp Response.
        /// </param>
        /// <param name="cdpInfo">
        /// The <see cref="SwitchCdpInfo"/> containing details of CDP information for the
        /// switch specified in <paramref name="e"/>.
        /// </param>
        private void HandleStage1(SnmpResponseEventArgs e, SwitchCdpInfo cdpInfo)
        {
            var bindings = e.Reply.Pdu.VariableBindings;

            AsnObjectIdentifier duplexTableOid = null;
            // The first table that both matched its root and returned a non-error value wins. A
            // device exposing both the C2900 and EtherLike tables is therefore read from the C2900
            // table only.
            if (bindings[0].Name.Matches(SnmpOids.C2900PortDuplexStatus)
                && !(bindings[0].Value is SnmpV2Error))
            {
                duplexTableOid = new AsnObjectIdentifier(SnmpOids.C2900PortDuplexStatus);
            }
            else if (bindings[1].Name.Matches(SnmpOids.EtherLikePortDuplex)
                && !(bindings[1].Value is SnmpV2Error))
            {
                duplexTableOid = new AsnObjectIdentifier(SnmpOids.EtherLikePortDuplex);
            }
            else if (bindings[2].Name.Matches(SnmpOids.PortDuplex)
                && !(bindings[2].Value is SnmpV2Error))
            {
                duplexTableOid = new AsnObjectIdentifier(SnmpOids.PortDuplex);
            }

            // If none of the three tables is present, there is nothing to compare against
            // neighbour duplex settings, so the switch is finished without any result.
            if (duplexTableOid == null)
            {
                SwitchComplete(e.Switch);
                return;
            }

            cdpInfo.DuplexTableOid = duplexTableOid;
            cdpInfo.SwitchState = SwitchState.Stage2;

            // We request 50 variable bindings as this should cover any switch type
            // without flooding the network.
            GetBulkRequestPdu pdu = new GetBulkRequestPdu(0, 50);
            // A GetBulk from the bare table root returns the first rows of that table;
            // HandleStage2 continues the walk from there. The Cisco tables are indexed by module
            // and port, so their interface index column is walked beside them.
            pdu.VariableBindings.Add(new VariableBinding(duplexTableOid));
            string ifIndexColumn = GetPortIfIndexName(duplexTableOid);
            if (ifIndexColumn != null)
                pdu.VariableBindings.Add(new VariableBinding(ifIndexColumn));
            SendRequest(e.Switch, pdu);
        }

        /// <summary>
        /// Handles an SNMP response to stage 2 of the report.
        /// </summary>
        /// <param name="e">
        /// The <see cref="SnmpResponseEventArgs"/> containing details of the Snmp Response.
        /// </param>
        /// <param name="cdpInfo">
        /// The <see cref="SwitchCdpInfo"/> containing details of CDP information for the
        /// switch specified in <paramref name="e"/>.
        /// </param>
        private void HandleStage2(SnmpResponseEventArgs e, SwitchCdpInfo cdpInfo)
        {
            string oid = cdpInfo.DuplexTableOid.ToString();
            string ifIndexColumn = GetPortIfIndexName(cdpInfo.DuplexTableOid);
            // This is the resume point for the next bulk request: the last duplex row in the
            // reply, used only when every binding stayed inside the table.
            AsnObjectIdentifier nextOid = null;

            bool exitLoop = false;

            foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings)
            {
                // Matches against the table root is taken as the test for "still inside the
                // table"; the first binding outside it marks the end of the walk.
                if (binding.Name.Matches(oid))
                {
                    // The row's interface index is the key. For example, the name
                    // 1.3.6.1.2.1.10.7.2.1.19.10101 yields the key 10101.
                    int ifIndex = GetInterfaceIndex(binding.Name, e.Reply.Pdu.VariableBindings);
                    nextOid = binding.Name;
                    DuplexState? state = GetDuplexState(binding);

                    // Rows whose value maps to no DuplexState, such as an unmapped C2900 value,
                    // are skipped, so the dictionary holds only comparable values.
                    if (state != null)
                    {
                        // Add throws on a duplicate key. A repeated ifIndex would arise only if a
                        // continued walk returned an already-seen row.
                        cdpInfo.InterfaceDuplexValues.Add(ifIndex, state.Value);
                    }
                }
                else if (ifIndexColumn != null && binding.Name.Matches(ifIndexColumn))
                {
                    // The interface index of a row of a Cisco table, read above.
                }
                else
                {
                    exitLoop = true;
                    break;
                }
            }

            // Leaving the table with nothing gathered covers both an empty table and one whose
            // values could not be mapped. In either case the switch is completed without the CDP
            // requests.
            if (exitLoop && cdpInfo.InterfaceDuplexValues.Count == 0)
            {
                // The walk left the duplex table without yielding any usable duplex
                // values, so this report cannot complete for the switch.
                SwitchComplete(e.Switch);
            }
            else
            {
                if (!exitLoop)
                {
                    // All returned bindings were within the duplex table, so continue
                    // walking the table from the last OID received.
                    GetBulkRequestPdu nextPdu = new GetBulkRequestPdu(0, 50);
                    nextPdu.VariableBindings.Add(new VariableBinding(nextOid.ToString()));
                    if (ifIndexColumn != null)
                        nextPdu.VariableBindings.Add(new VariableBinding(GetPortIfIndexName(nextOid)));
                    SendRequest(e.Switch, nextPdu);
                }
                else if (exitLoop && cdpInfo.InterfaceDuplexValues.Count > 0)
                {
                    // We have grabbed all the duplex values we can from the switch,
                    // and we have some to work with, ask the cdp cache for all
                    // the information we need.
                    cdpInfo.SwitchState = SwitchState.Stage3;

                    // Non-repeaters is 1, so sysName is fetched once as a single GetNext, and the
                    // remaining 50 repetitions walk the CDP cache table starting at its root.
                    GetBulkRequestPdu pdu = new GetBulkRequestPdu(1, 50);
                    pdu.VariableBindings.Add(new VariableBinding(SnmpOids.Hostname));
                    pdu.VariableBindings.Add(new VariableBinding(SnmpOids.CdpCacheTable));
                    SendRequest(e.Switch, pdu);
                }
            }
        }

        /// <summary>
        /// Handles an SNMP response to stage 3 of the report.
        /// </summary>
        /// <param name="e">
        /// The <see cref="SnmpResponseEventArgs"/> containing details of the Snmp Response.
        /// </param>
        /// <param name="cdpInfo">
        /// The <see cref="SwitchCdpInfo"/> containing details of CDP information for the
        /// switch specified in <paramref name="e"/>.
        /// </param>
        private void HandleStage3(SnmpResponseEventArgs e, SwitchCdpInfo cdpInfo)
        {
            foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings)
            {
                // The error check must come first, because the extraction helpers below would
                // otherwise run against exception values.
                if (binding.Value is SnmpV2Error)
                {
                    // As Snmp v2c is being used, exception values can be
                    // returned for entities which don't exist on the switch.
                    // These bindings are skipped.
                    continue;
                }

                // Only the sysName binding from the first reply in this stage should reach this
                // branch. Later replies are continuation walks inside the CDP table.
                if (binding.Name.Matches(SnmpOids.Hostname))
                {
                    cdpInfo.Hostname = GetHostname(binding);
                }
                else if (binding.Name.Matches(SnmpOids.CdpCacheTable))
                {
                    // A CDP cache instance ends in ifIndex.deviceIndex. The last sub-identifier
                    // keys the entry and the one before it is the local ifIndex. For example, the
                    // suffix .1.7.10101.3 gives entry key 3 and ifIndex 10101.
                    CdpCacheEntry cacheEntry = cdpInfo.GetOrCreateCacheEntry(binding.Name.Value.Last());
                    cacheEntry.CdpCacheIfIndex = binding.Name.Value[binding.Name.Value.Length - 2];

                    // These column checks rely on Matches being a prefix test. Because .1.1.17 is
                    // tested before .1.1.1 could ever be, no column here prefixes another that
                    // appears earlier in the chain.
                    if (binding.Name.Matches(SnmpOids.CdpCacheAddressType))
                    {
                        cacheEntry.CdpCacheAddressType = GetAddressType(binding);
                    }
                    else if (binding.Name.Matches(SnmpOids.CdpCacheAddress))
                    {
                        cacheEntry.CdpCacheAddress = GetAddress(binding);
                    }
                    else if (binding.Name.Matches(SnmpOids.CdpCacheDevicePort))
                    {
                        cacheEntry.CdpCacheDevicePort = GetPort(binding);
                    }
                    else if (binding.Name.Matches(SnmpOids.CdpCacheSysName))
                    {
                        // sysName is preferred over device ID when the neighbour is reported, but
                        // either one is enough for the entry to count as complete.
                        cacheEntry.CdpCacheSysName = GetSysName(binding);
                    }
                    else if (binding.Name.Matches(SnmpOids.CdpCacheDeviceId))
                    {
                        cacheEntry.CdpCacheDeviceId = GetSysName(binding);
                    }
                    else if (binding.Name.Matches(SnmpOids.CdpCacheDuplex))
                    {
                        // The neighbour duplex column is decoded with the same EtherLike value
                        // mapping as that table, as GetDuplexState shows.
                        cacheEntry.CdpCacheDuplex = GetDuplexState(binding);
                    }
                }
                else
                {
                    // The walk has left the CDP cache table, so all entries have been
                    // gathered and the report can be completed for the switch.
                    foreach (CdpCacheEntry entry in cdpInfo.CacheEntries.Values)
                    {
                        // Entries are only processed once the whole table has been walked, because
                        // the columns of a single entry arrive in separate replies.
                        if (IsCacheEntryComplete(entry))
                        {
                            ProcessNeighbourInfo(cdpInfo, entry);
                        }
                    }

                    SwitchComplete(e.Switch);
                    return; // Report is complete, cease from further snmp requests.
                }
            }

            // Continue walking the table from the last OID received.
            GetBulkRequestPdu pdu = new GetBulkRequestPdu(0, 50);
            pdu.VariableBindings.Add(new VariableBinding(e.Reply.Pdu.VariableBindings.Last().Name));
            SendRequest(e.Switch, pdu);
        }

        /// <summary>
        /// Gets the duplex state for a given variable binding.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> containing information about an SNMP object.
        /// </param>
        /// <returns>
        /// A nullable enumerated value defining the <see cref="DuplexState"/> of the
        /// supplied <paramref name="binding"/>, or a null value.
        /// </returns>
        /// <remarks>
        /// If <paramref name="binding"/> cannot be converted to a duplex state, then a null value
        /// is returned. Otherwise a nullable DuplexState is returned. The latter indicates that
        /// binding refers to the DuplexState variable.
        /// </remarks>
        private static DuplexState? GetDuplexState(VariableBinding binding)
        {
            // Each branch is chosen by the table the binding came from, because every table
            // encodes duplex with a different set of values.
            if (binding.Name.Matches(SnmpOids.EtherLikePortDuplex))
            {
                EtherLikeDuplexState value = (EtherLikeDuplexState)((AsnInteger)binding.Value).Value;
                if (value == EtherLikeDuplexState.Unknown)
                {
                    // An EtherLike Unknown value is treated as Auto, which ProcessNeighbourInfo
                    // excludes from mismatch detection.
                    return DuplexState.Auto;
                }
                else if (value == EtherLikeDuplexState.Half)
                {
                    return DuplexState.Half;
                }
                else if (value == EtherLikeDuplexState.Full)
                {
                    return DuplexState.Full;
                }
            }
            else if (binding.Name.Matches(SnmpOids.C2900PortDuplexStatus))
            {
                // Only Half and Full are mapped from the C2900 table. Any other value returns null
                // and the interface is left out.
                C2900DuplexState value = (C2900DuplexState)((AsnInteger)binding.Value).Value;
                if (value == C2900DuplexState.Half)
                {
                    return DuplexState.Half;
                }
                else if (value == C2900DuplexState.Full)
                {
                    return DuplexState.Full;
                }
            }
            else if (binding.Name.Matches(SnmpOids.PortDuplex))
            {
                // CatOS values are cast straight to DuplexState without checking, so this relies
                // on DuplexState using the same numbering as the CatOS table.
                return (DuplexState)((AsnInteger)binding.Value).Value;
            }
            else if (binding.Name.Matches(SnmpOids.CdpCacheDuplex))
            {
                EtherLikeDuplexState value = (EtherLikeDuplexState)((AsnInteger)binding.Value).Value;
                if (value == EtherLikeDuplexState.Unknown)
                {
                    return DuplexState.Auto;
                }
                else if (value == EtherLikeDuplexState.Half)
                {
                    return DuplexState.Half;
                }
                else if (value == EtherLikeDuplexState.Full)
                {
                    return DuplexState.Full;
                }
            }

            // Null is returned both for unrecognised values and for bindings from any other OID.
            return null;
        }

        /// <summary>
        /// Gets the Cisco network protocol of the CDP cache entry for a supplied <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to retrieve the Cisco network protocol from.
        /// </param>
        /// <returns>
        /// If <paramref name="binding"/> is able to be parsed into a <see cref="CiscoNetworkProtocol"/>,
        /// then a valid nullable object containing the address type is returned, otherwise a null
        /// value is returned.
        /// </returns>
        /// <remarks>
        /// If <paramref name="binding"/> cannot be converted to the Cisco network protocol, then a null value
        /// is returned. Otherwise a nullable value containing the CiscoNetworkProtocol is returned. The
        /// latter indicates that the binding refers to the CacheAddressProtocol variable.
        /// </remarks>
        private static CiscoNetworkProtocol? GetAddressType(VariableBinding binding)
        {
            AsnInteger integerAddressType = binding.Value as AsnInteger;
            if (integerAddressType != null)
            {
                int addressType = integerAddressType.Value;

                // Values outside the enum give null, and IsCacheEntryComplete then rejects the
                // entry.
                if (Enum.IsDefined(typeof(CiscoNetworkProtocol), addressType))
                {
                    return (CiscoNetworkProtocol)addressType;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the address of the remote neighbour, if it is in the correct format,
        /// from the supplied <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to retrieve the address from.
        /// </param>
        /// <returns>
        /// A valid address in the format of an array of 4 bytes if <paramref name="binding"/>
        /// is valid, otherwise a null value.
        /// </returns>
        /// <remarks>
        /// The ipAddress object containted within the cache table is string encoded, so the
        /// address has to be parsed.
        /// </remarks>
        private static byte[] GetAddress(VariableBinding binding)
        {
            byte[] bytes = GetStringEncodedBytes(binding);
            // The CDP address is read as raw octets. Anything other than exactly 4 bytes, such as
            // a non-IPv4 address, is rejected, so the IPAddress built later is always IPv4.
            if (bytes == null || bytes.Length != 4)
            {
                return null;
            }

            return bytes;
        }

        /// <summary>
        /// Gets the port of a remote neighbour, if it is in the correct format,
        /// from a supplied <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to retrieve the port from.
        /// </param>
        /// <returns>
        /// A a valid string containing the port of the remote neighbour if
        /// <paramref name="binding"/> is in the correct format, otherwise a null value.
        /// </returns>
        private static string GetPort(VariableBinding binding)
        {
            return GetString(binding);
        }

        /// <summary>
        /// Gets the sysname of a remote neighbour, if it is in the correct format, from
        /// a supplied <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to extract the sysname from.
        /// </param>
        /// <returns>
        /// A valid string containing the sysname of the remote neighbour if <paramref name="binding"/> is
        /// in the correct format, otherwise a null value.
        /// </returns>
        private static string GetSysName(VariableBinding binding)
        {
            string sysName = GetString(binding);
            if (sysName != null)
            {
                // Values are trimmed so that padded names from the device compare and display
                // cleanly.
                sysName = sysName.Trim();
            }

            return sysName;
        }

        /// <summary>
        /// Gets the hostname from a supplied <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The variable binding to extract the hostname from.
        /// </param>
        /// <returns>
        /// A valid string containing the hostname if it is in the correct format,
        /// otherwise a null value.
        /// </returns>
        private static string GetHostname(VariableBinding binding)
        {
            string hostname = GetString(binding);
            if (hostname != null)
            {
                hostname = hostname.Trim();
            }

            return hostname;
        }

        /// <summary>
        /// Extracts a string of a <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to extract a string from.
        /// </param>
        /// <returns>
        /// A string containing information about the variable binding, if it contains information
        /// in the correct type, otherwise a null value.
        /// </returns>
        private static string GetString(VariableBinding binding)
        {
            if (!(binding.Value is AsnOctetString))
            {
                return null;
            }

            return binding.Value.ToString();
        }

        /// <summary>
        /// Gets a string encoded byte-array from a <see cref="VariableBinding"/>.
        /// </summary>
        /// <param name="binding">
        /// The <see cref="VariableBinding"/> to retrieve the byte array from.
        /// </param>
        /// <returns>
        /// If a byte array can be retrieved from the binding, a valid byte array is
        /// returned. Otherwise a null value is returned.
        /// </returns>
        /// <remarks>
        /// If the variable binding does not contain an octet string, a null value
        /// is returned.
        /// </remarks>
        private static byte[] GetStringEncodedBytes(VariableBinding binding)
        {
            if (!(binding.Value is AsnOctetString))
            {
                return null;
            }

            return ((AsnOctetString)binding.Value).Value;
        }

        /// <summary>
        /// Determines whether a cache entry is complete.
        /// </summary>
        /// <param name="cacheEntry">
        /// The cache entry to determine whether it is complete.
        /// </param>
        /// <returns>
        /// <see langword="true"/> is the specified <paramref name="cacheEntry"/> is complete, otherwise
        /// <see langword="false"/>.
        /// </returns>
        private static bool IsCacheEntryComplete(CdpCacheEntry cacheEntry)
        {
            // Only neighbours reporting an IP address type with a 4-byte address, a port, a name
            // or device ID, and a known duplex value are compared; any other entry is silently
            // skipped.
            return cacheEntry.CdpCacheIfIndex != null
                && cacheEntry.CdpCacheAddressType != null
                && cacheEntry.CdpCacheAddressType.Value == CiscoNetworkProtocol.Ip
                && cacheEntry.CdpCacheAddress != null
                && cacheEntry.CdpCacheDevicePort != null
                && (cacheEntry.CdpCacheSysName != null
                || cacheEntry.CdpCacheDeviceId != null)
                && cacheEntry.CdpCacheDuplex != null;
        }

        /// <summary>
        /// Gets the <see cref="SwitchCdpInfo"/> object for a <see cref="Switch"/>, and creates
        /// one if it does not already exist.
        /// </summary>
        /// <param name="switch">
        /// The <see cref="Switch"/> of interest.
        /// </param>
        /// <returns>
        /// The <see cref="SwitchCdpInfo"/> object related to the specified <see cref="Switch"/>.
        /// </returns>
        private SwitchCdpInfo GetOrCreateSwitchCdpInfo(Switch @switch)
        {
            SwitchCdpInfo cdpInfo;
            if (!switchCdpInfo.TryGetValue(@switch, out cdpInfo))
            {
                cdpInfo = new SwitchCdpInfo(@switch);
                switchCdpInfo.Add(@switch, cdpInfo);
            }

            return cdpInfo;
        }

        /// <summary>
        /// Processes information about a remote neighbour.
        /// </summary>
        /// <param name="cdpInfo">
        /// The <see cref="SwitchCdpInfo"/> containing Cisco Discovery Protocol information
        /// for the switch to which this report is relevant.
        /// </param>
        /// <param name="cacheEntry">
        /// The cache entry of interest.
        /// </param>
        private void ProcessNeighbourInfo(SwitchCdpInfo cdpInfo, CdpCacheEntry cacheEntry)
        {
            // A missing interface description does not stop the comparison, so the placeholder
            // text is used instead.
            string interfaceName = "Unknown interface";
            try
            {
                interfaceName = GetInterfaceDescription(cdpInfo.Switch, (int)cacheEntry.CdpCacheIfIndex);
            }
            catch (KeyNotFoundException)
            {
            }

            DuplexState interfaceDuplex;
            try
            {
                // A neighbour on an interface with no row in the duplex table cannot be compared
                // and is skipped without any result.
                interfaceDuplex = cdpInfo.InterfaceDuplexValues[(int)cacheEntry.CdpCacheIfIndex];
            }
            catch (KeyNotFoundException)
            {
                return;
            }

            // A mismatch is reported only when both sides give an explicit, differing setting.
            // Auto on either side is never reported; for example, Full locally against Half on the
            // neighbour is reported, while Full against Auto is not.
            if (interfaceDuplex != cacheEntry.CdpCacheDuplex
                && interfaceDuplex != DuplexState.Auto
                && cacheEntry.CdpCacheDuplex != DuplexState.Auto)
            {
                // The casts and the IPAddress constructor rely on IsCacheEntryComplete having
                // guaranteed non-null fields and a 4-byte address.
                OnResultReceived(new DuplexMismatchReportResultReceivedEventArgs(
                    cdpInfo.Switch,
                    new IPAddress(cacheEntry.CdpCacheAddress),
                    cdpInfo.Hostname,
                    cacheEntry.CdpCacheSysName ?? cacheEntry.CdpCacheDeviceId,
                    interfaceName,
                    cacheEntry.CdpCacheDevicePort,
                    interfaceDuplex,
                    (DuplexState)cacheEntry.CdpCacheDuplex));
            }
        }

        /// <summary>
        /// Provides information about a CDP cache entry.
        /// </summary>
        private sealed class CdpCacheEntry
        {
            /// <summary>
            /// Gets or sets the ifIndex of the cache entry.
            /// </summary>
            /// <value>
            /// An integer which represents the ifIndex of the entry.
            /// </value>
            public int? CdpCacheIfIndex { get; set; }

            /// <summary>
            /// Gets or sets the Cisco protocol of the entry.
            /// </summary>
            /// <value>
            /// A <see cref="CiscoNetworkProtocol"/> value representing the Cisco protocol of the entry.
            /// </value>
            public CiscoNetworkProtocol? CdpCacheAddressType { get; set; }

            /// <summary>
            /// Gets or sets the Cisco 4 byte encoded address of the entry.
            /// </summary>
            /// <value>
            /// An array of four bytes representing the IP Address of the remote neighbour.
            /// </value>
            public byte[] CdpCacheAddress { get; set; }

            /// <summary>
            /// Gets or sets the port of the remote neighbour.
            /// </summary>
            /// <value>
            /// A string containing the port of the remote neighbour.
            /// </value>
            public string CdpCacheDevicePort { get; set; }

            /// <summary>
            /// Gets or sets the <see cref="DuplexState"/> of this neighbour.
            /// </summary>
            /// <value>
            /// A nullable DuplexState containing the duplex state of this neighbour.
            /// </value>
            /// <remarks>
            /// In the event of this value being null, it indicates that the <see cref="Switch"/>
            /// concerned cannot determine the remote neighbours duplex setting, or it is unknown.
            /// </remarks>
            public DuplexState? CdpCacheDuplex { get; set; }

            /// <summary>
            /// Gets or sets the name of the remote device.
            /// </summary>
            /// <value>
            /// A string containing the name of the remote device.
            /// </value>
            public string CdpCacheSysName { get; set; }

            /// <summary>
            /// Gets or sets the device identifier of the remote device.
            /// </summary>
            /// <value>
            /// A string containing the device identifier of the remote device.
            /// </value>
            public string CdpCacheDeviceId { get; set; }
        }

        /// <summary>
        /// Provides internal Cisco Discovery Protocol information for a <see cref="Switch"/>.
        /// </summary>
        private sealed class SwitchCdpInfo
        {
            /// <summary>
            /// The <see cref="Switch"/> for which this information is relevant to.
            /// </summary>
            private readonly Switch @switch;

            /// <summary>
            /// All the Cisco Discovery Protocol cache entries associated with the <see cref="Switch"/>.
            /// </summary>
            private readonly IDictionary<int, CdpCacheEntry> cacheEntries;

            /// <summary>
            /// All the interface duplex values associated with the <see cref="Switch"/>.
            /// </summary>
            private readonly IDictionary<int, DuplexState> interfaceDuplexValues;

            /// <summary>
            /// Gets the <see cref="Switch"/> to which this information is relevant.
            /// </summary>
            /// <value>
            /// The <see cref="Switch"/> to which this information is relevant to.
            /// </value>
            public Switch Switch
            {
                get { return @switch; }
            }

            /// <summary>
            /// Gets all the cache entries.
            /// </summary>
            /// <value>
            /// An <see cref="IDictionary{TKey, TValue}"/> mapping unique object identifiers
            /// to <see cref="CdpCacheEntry"/> instances.
            /// </value>
            public IDictionary<int, CdpCacheEntry> CacheEntries
            {
                get { return cacheEntries; }
            }

            /// <summary>
            /// Gets all the interface duplex values.
            /// </summary>
            /// <value>
            /// An <see cref="IDictionary{TKey, TValue}"/> mapping unique object identifiers
            /// to <see cref="DuplexState"/> values.
            /// </value>
            public IDictionary<int, DuplexState> InterfaceDuplexValues
            {
                get { return interfaceDuplexValues; }
            }

            /// <summary>
            /// Gets or sets the hostname.
            /// </summary>
            /// <value>
            /// The new hostname value for the <see cref="Switch"/>.
            /// </value>
            public string Hostname { get; set; }

            /// <summary>
            /// Gets or sets the <see cref="SwitchState"/> for the <see cref="Switch"/>.
            /// </summary>
            /// <value>
            /// The new <see cref="SwitchState"/> for the <see cref="Switch"/>.
            /// </value>
            public SwitchState SwitchState { get; set; }

            /// <summary>
            /// Gets or sets the OID representing the duplex table <see cref="Switch"/> supports.
            /// </summary>
            /// <value>
            /// An <see cref="AsnObjectIdentifier"/> representing the duplex table supported by
            /// the <see cref="Switch"/>.
            /// </value>
            public AsnObjectIdentifier DuplexTableOid { get; set; }

            /// <summary>
            /// Initialises a new instance of the <see cref="SwitchCdpInfo"/> class,
            /// for the specified <see cref="Switch"/>.
            /// </summary>
            /// <param name="switch">
            /// The <see cref="Switch"/> to which this information is relevant.
            /// </param>
            public SwitchCdpInfo(Switch @switch)
            {
                this.@switch = @switch;
                cacheEntries = new Dictionary<int, CdpCacheEntry>();
                interfaceDuplexValues = new Dictionary<int, DuplexState>();
                // Hostname starts as empty rather than null, so a report for a switch whose
                // sysName never arrived carries an empty string.
                Hostname = string.Empty;
                // Stage0 handles no replies in SnmpResultReceived; InterfaceNamesReceived moves
                // the switch to Stage1 before any request is sent.
                SwitchState = SwitchState.Stage0;
            }

            /// <summary>
            /// Adds a <see cref="CdpCacheEntry"/>.
            /// </summary>
            /// <param name="row">
            /// The unique identifier for the cache entry.
            /// </param>
            /// <param name="cacheEntry">
            /// The <see cref="CdpCacheEntry"/> instance to add.
            /// </param>
            /// <exception cref="ArgumentException">
            /// The cache entry with identifier <paramref name="row"/> has already been added.
            /// </exception>
            public void AddCacheEntry(int row, CdpCacheEntry cacheEntry)
            {
                cacheEntries.Add(row, cacheEntry);
            }

            /// <summary>
            /// Gets the cache entry having the specified identifier, if present.
            /// </summary>
            /// <param name="row">
            /// The unique identifier of the cache entry of interest.
            /// </param>
            /// <param name="cacheEntry">
            /// When this method returns, <paramref name="cacheEntry"/> contains the cache
            /// entry having the identifier <paramref name="row"/>, if found, otherwise
            /// <see langword="null"/>.
            /// </param>
            /// <returns>
            /// <see langword="true"/> if a cache entry having the specified identifier is found,
            /// otherwise <see langword="false"/>.
            /// </returns>
            public bool TryGetCacheEntry(int row, out CdpCacheEntry cacheEntry)
            {
                return cacheEntries.TryGetValue(row, out cacheEntry);
            }

            /// <summary>
            /// Determines whether the <see cref="SwitchCdpInfo"/> instance contains a
            /// <see cref="CdpCacheEntry"/> with the specified row number.
            /// </summary>
            /// <param name="row">
            /// The unique row number of the <see cref="CdpCacheEntry"/>.
            /// </param>
            /// <returns>
            /// <see langword="true"/> if the <see cref="SwitchCdpInfo"/> contains an entry having
            /// the specified row number, otherwise <see langword="false"/>.
            /// </returns>
            public bool ContainsCacheEntry(int row)
            {
                return cacheEntries.ContainsKey(row);
            }

            /// <summary>
            /// Gets the cache entry having the specified row number, adding one if the entry does
            /// not already exist.
            /// </summary>
            /// <param name="row">
            /// The unique identifier of the cache entry.
            /// </param>
            /// <returns>
            /// The newly created or existing <see cref="CdpCacheEntry"/> instance.
            /// </returns>
            public CdpCacheEntry GetOrCreateCacheEntry(int row)
            {
                CdpCacheEntry cacheEntry;
                // An entry is created the first time any column for a given row is seen, and later
                // columns fill in the same instance.
                if (!cacheEntries.TryGetValue(row, out cacheEntry))
                {
                    cacheEntry = new CdpCacheEntry();
                    cacheEntries.Add(row, cacheEntry);
                }

                return cacheEntry;
            }
        }

        /// <summary>
        /// Defines the current stage the <see cref="DuplexMismatchReport"/> is at.
        /// </summary>
        private enum SwitchState
        {
            /// <summary>
            /// The switch has had a report run, but no SNMP requests have been processed.
            /// </summary>
            /// <remarks>
            /// This state is the initial state.
            /// </remarks>
            Stage0 = 0,

            /// <summary>
            /// The switch has been sent the request determining the supported duplex table.
            /// </summary>
            Stage1 = 1,

            /// <summary>
            /// The supported duplex table of the switch is being walked.
            /// </summary>
            Stage2 = 2,

            /// <summary>
            /// The hostname and CDP cache table of the switch are being walked.
            /// </summary>
            Stage3 = 3
        }
    }
}

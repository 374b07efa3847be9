using System;
using System.Collections.Generic;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{
    /// <summary>
    /// Represents a report which identifies the IOS versions and device names of
    /// Cisco switches.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This report sends a single SNMP GetRequest to a <see cref="Switch"/> instance,
    /// to identify basic information about the device. The requested attributes are
    /// sysDescr (to identify the IOS version), sysID (to determine the device's SysObjectID)
    /// and entPhysicalName (to identify the device).
    /// </para>
    /// <para>
    /// The device name is derived from these attributes in the following way.
    /// <list type="bullet">
    ///     <item>
    ///         <description>If entPhysicalName is non-null, it is used as the device name.</description>
    ///     </item>
    ///     <item>
    ///         <description>Otherwise, the device name is derived from the mapping of sysObjectID
    ///         to human readable device name, defined in the SNMP library specification.</description>
    ///     </item>
    /// </list>
    /// </para>
    /// <para>
    /// This report is completed once the SNMP response is returned, or there is an error
    /// handling the SNMP packet.
    /// </para>
    /// </remarks>
    public sealed class InventoryReport : Report
    {
        /// <summary>
        /// Contains information about the inventories of the switches.
        /// </summary>
        private readonly IDictionary<Switch, InventoryInfo> switchInventories;

        /// <summary>
        /// Gets a string by which this report is identified.
        /// </summary>
        /// <value>
        /// This property is always <c>inventory</c>.
        /// </value>
        public override string Name
        {
            get { return "inventory"; }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="InventoryReport"/> class
        /// using the specified object to send SNMP requests.
        /// </summary>
        /// <param name="snmpSender">
        /// The object used to send SNMP requests.
        /// </param>
        public InventoryReport(SnmpSender snmpSender)
            : base(snmpSender)
        {
            switchInventories = new Dictionary<Switch, InventoryInfo>();
        }

        /// <summary>
        /// Runs this report for the specified <see cref="Switch"/> instances.
        /// </summary>
        /// <param name="switches">
        /// The <see cref="Switch"/> instances for which to run this report.
        /// </param>
        protected override void RunInternal(IEnumerable<Switch> switches)
        {
            switchInventories.Clear();

            Pdu pdu = new Pdu(PduType.GetRequest);

            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.SysDesc));
            pdu.VariableBindings.Add(new VariableBinding(SnmpOids.SysObjectId));
            // Only the entPhysicalDescr instance at index 1 is requested, so a device whose first
            // physical entity has a different index returns an error value or no name for this
            // binding.
            pdu.VariableBindings.Add(new VariableBinding(new AsnObjectIdentifier(SnmpOids.EntPhysicalDescr + ".1")));

            // A single GetRequest is sent for all switches. Each reply is handled on its own in
            // SnmpResultReceived, which always completes the switch.
            SendRequest(switches, pdu);
        }

        /// <summary>
        /// Called after a Snmp Response has been received.
        /// </summary>
        /// <param name="e">
        /// A <see cref="SnmpResponseEventArgs"/> instance containing details of the received response. 
        /// </param>
        protected override void SnmpResultReceived(SnmpResponseEventArgs e)
        {
            if (e.Error != null || e.Reply.Pdu.ErrorStatus != ErrorStatus.NoError)
            {
                SwitchComplete(e.Switch);
                return;
            }

            string iosVersionString = null;
            string sysObjectId = null;
            string physicalDescription = null;

            foreach (VariableBinding binding in e.Reply.Pdu.VariableBindings)
            {
                // Exception values are skipped for each binding, so a device lacking one object
                // can still report the others.
                if (!(binding.Value is SnmpV2Error))
                {
                    if (binding.Name.Matches(SnmpOids.SysDesc))
                    {
                        // Only the first matching value of each kind is kept; later duplicates in
                        // the same reply are ignored.
                        if (iosVersionString == null)
                        {
                            iosVersionString = binding.Value.ToString();
                        }
                    }
                    else if (binding.Name.Matches(SnmpOids.SysObjectId))
                    {
                        if (sysObjectId == null)
                        {
                            sysObjectId = binding.Value.ToString();
                        }
                    }
                    else if (binding.Name.Matches(SnmpOids.EntPhysicalDescr))
                    {
                        if (physicalDescription == null)
                        {
                            physicalDescription = binding.Value.ToString();
                        }
                    }

                    if (iosVersionString != null && sysObjectId != null && physicalDescription != null)
                    {
                        break;
                    }
                }
            }

            // A result is reported if at least one attribute was found, and the missing ones fall
            // back in ParseVersion and GetDeviceName.
            if (iosVersionString == null && sysObjectId == null && physicalDescription == null)
            {
                SwitchComplete(e.Switch);
                return;
            }

            OnResultReceived(
                new InventoryReportResultReceivedEventArgs(e.Switch, ParseVersion(iosVersionString), GetDeviceName(sysObjectId, physicalDescription)));
            SwitchComplete(e.Switch);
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

        /// <summary>
        /// Parses a string containing version information into the correct format.
        /// </summary>
        /// <param name="sysDesc">
        /// A string containing unformatted version information.
        /// </param>
        /// <returns>
        /// A new string containing only version information if it can be found in
        /// <paramref name="sysDesc"/>, otherwise an empty string.
        /// </returns>
        private static string ParseVersion(string sysDesc)
        {
            string version = string.Empty;

            if (sysDesc != null)
            {
                int versionIndexStart = sysDesc.IndexOf("Version ");
                if (versionIndexStart > -1)
                {
                    int versionCommaLocation = sysDesc.IndexOf(",", versionIndexStart);
                    if (versionCommaLocation > -1)
                    {
                        // The version is the text after "Version " up to the next comma, and 8 is
                        // the length of "Version ". For example, "... Version 12.2(25)SEE2,
                        // RELEASE ..." gives "12.2(25)SEE2".
                        version = sysDesc.Substring(versionIndexStart + 8, versionCommaLocation - (versionIndexStart + 8));
                    }
                }
            }

            return version;
        }

        /// <summary>
        /// Gets the name of a device from its physical description or its object identifier.
        /// </summary>
        /// <param name="objectId">
        /// The sysObjectID of the device.
        /// </param>
        /// <param name="physicalDescription">
        /// The physical description of the device.
        /// </param>
        /// <returns>
        /// The physical description if present, otherwise the name mapped to
        /// <paramref name="objectId"/>, or a string indicating the device is unknown.
        /// </returns>
        private static string GetDeviceName(string objectId, string physicalDescription)
        {
            // An empty physical name counts as absent, so the lookup by sysObjectID is used
            // instead.
            if (!string.IsNullOrEmpty(physicalDescription))
            {
                return physicalDescription;
            }

            if (objectId == null)
            {
                return "Unknown";
            }

            string deviceName = SnmpOids.GetLocalName(objectId);

            // An empty string from the lookup is treated as "no mapping"; the raw ID is then
            // included in the text so the device can still be identified.
            if (deviceName == string.Empty)
            {
                return string.Format("Unknown (ID {0})", objectId);
            }

            return deviceName;
        }

        /// <summary>
        /// Contains inventory information about a switch which need to be communicated
        /// to any repors relying on this information.
        /// </summary>
        private sealed class InventoryInfo
        {
            /// <summary>
            /// Gets or sets the IOS version currently being used by the <see cref="Switch"/>
            /// </summary>
            /// <value>
            /// The version of IOS the <see cref="Switch"/> is currently using.
            /// </value>
            public string IosVersion { get; set; }

            /// <summary>
            /// Initialises a new instance of the <see cref="InventoryInfo"/> class
            /// with the specified IOS version.
            /// </summary>
            /// <param name="iosVersion">
            /// The Cisco IOS version of the switch.
            /// </param>
            public InventoryInfo(string iosVersion)
            {
                IosVersion = iosVersion;
            }
        }
    }
}

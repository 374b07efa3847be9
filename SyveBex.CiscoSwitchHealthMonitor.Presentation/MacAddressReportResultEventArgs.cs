using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;
using System.Diagnostics.Contracts;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// Provides information about the results of a report that looks up access ports from a MAC address.
    /// </summary>
    public sealed class MacAddressReportResultEventArgs : ReportResultReceivedEventArgs
    {
        /// <summary>
        /// Gets the VLAN containing the port with the inputted MAC address.
        /// </summary>
        public int Vlan
        {
            get { return vlan; }
        }

        /// <summary>
        /// Gets the name of the port with the inputted MAC address.
        /// </summary>
        public string InterfaceName
        {
            get { return interfaceName; }
        }

        /// <summary>
        /// Gets the alias of the port with the inputted MAC address.
        /// </summary>
        public string InterfaceAlias
        {
            get { return interfaceAlias; }
        }

        readonly int vlan;
        readonly string interfaceName;
        readonly string interfaceAlias;

        /// <summary>
        /// Both interface strings must be non-empty. The VLAN is taken as given, with no range
        /// check.
        /// </summary>
        internal MacAddressReportResultEventArgs
            ( Switch theSwitch
            , int vlan
            , string interfaceName
            , string interfaceAlias )
            : base(theSwitch)
        {
            Contract.Requires<ArgumentNullException>(theSwitch != null);
            // An empty name is rejected the same way as a null one, with ArgumentNullException
            // rather than ArgumentException.
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(interfaceName));
            Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(interfaceAlias));

            this.vlan = vlan;
            this.interfaceName = interfaceName;
            this.interfaceAlias = interfaceAlias;
        }

        [ContractInvariantMethod]
        void ObjectInvariant()
        {
            Contract.Invariant(!string.IsNullOrEmpty(interfaceName));
            Contract.Invariant(!string.IsNullOrEmpty(interfaceAlias));
        }

        /// <summary>
        /// Chains to the main constructor, so the received event must carry a non-empty interface
        /// name and alias.
        /// </summary>
        internal MacAddressReportResultEventArgs
            (PortsFromMacReportResultReceivedEventArgs e)
            : this
                ( e.Switch
                , e.Vlan
                , e.InterfaceName
                , e.InterfaceAlias )
        {
            Contract.Requires<ArgumentNullException>(e != null);
        }
    }
}

using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.CiscoSwitchHealthMonitor.Reports;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>Contains information about an Inventory report result.</summary>
    public sealed class InventoryReportResultEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly fields fixed at construction, so a handler cannot change the result seen by
        /// other handlers.
        /// </summary>
        private readonly Switch theSwitch;
        private readonly string iosVersion;
        private readonly string deviceName;

        /// <summary>The results of a <see cref="Report"/>.</summary>
        public Switch Switch { get { return theSwitch; } }
        /// <summary>
        /// Passed through as text without parsing, so any format the report produced reaches the
        /// interface unchanged.
        /// </summary>
        public string IosVersion { get { return iosVersion; } }
        public string DeviceName { get { return deviceName; } }

        /// <summary>Initialises a new instance of the <see cref="InventoryReportResultEventArgs"/> class.</summary>
        /// <param name="theSwitch">The switch that the report result corresponds to.</param>
        internal InventoryReportResultEventArgs(Switch theSwitch, string iosVersion, string deviceName)
        {
            // No null checks. Both strings may be null or empty.
            this.theSwitch = theSwitch;
            this.iosVersion = iosVersion;
            this.deviceName = deviceName;
        }

        /// <summary>Initialises a new instance of the <see cref="InventoryReportResultEventArgs"/> class.</summary>
        /// <param name="e">A report result object received by an <see cref="Report"/>.</param>
        internal InventoryReportResultEventArgs(InventoryReportResultReceivedEventArgs e)
            : this(e.Switch, e.IosVersion, e.DeviceName)
        {
        }
    }
}

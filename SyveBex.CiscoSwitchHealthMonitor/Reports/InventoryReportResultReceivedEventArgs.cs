/*
 * Event data for one inventory report result, pairing a switch, passed to the base class, with the
 * IosVersion and DeviceName strings read for it. Both strings are stored as given, and only this
 * assembly can create instances.
 */
using SyveBex.CiscoSwitchHealthMonitor.Nodes;

namespace SyveBex.CiscoSwitchHealthMonitor.Reports
{

    public sealed class InventoryReportResultReceivedEventArgs : ReportResultReceivedEventArgs
    {

        private readonly string iosVersion;
        private readonly string deviceName;

        public string IosVersion
        {
            get
            {
                return this.iosVersion;
            }
        }

        public string DeviceName
        {
            get
            {
                return this.deviceName;
            }
        }

        internal InventoryReportResultReceivedEventArgs(Switch theSwitch, string iosVersion, string deviceName)
            : base(theSwitch)
        {
            this.iosVersion = iosVersion;
            this.deviceName = deviceName;
        }

    }

}

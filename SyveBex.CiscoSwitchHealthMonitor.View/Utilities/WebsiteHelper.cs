using System.Diagnostics;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Utilities
{
    /// <summary>
    /// Opens the maker's website, the one the About tab shows, in the default browser.
    /// </summary>
    internal static class WebsiteHelper
    {
        internal const string Address = "http://www.toolmaker.example";

        /// <exception cref="System.ComponentModel.Win32Exception">No browser could be started.</exception>
        internal static void OpenWebsite()
        {
            Process.Start(Address);
        }
    }
}

using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Controls
{
    /// <summary>
    /// A double-buffered list view, so that rows added while a report runs do not flicker.
    /// </summary>
    internal class FlickerFreeListView : ListView
    {
        public FlickerFreeListView()
        {
            this.DoubleBuffered = true;
        }
    }
}

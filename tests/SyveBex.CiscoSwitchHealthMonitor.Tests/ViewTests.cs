/*
 * Opens the main window on a network saved as Network.xml in a test directory and checks what its
 * controls show. The saved network, Start, Rows and RunReport also serve the report tests in
 * ReportViewTests.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.View;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>The program's jobs, done through its window as its user does them.</summary>
    public class ViewTests
    {
        internal const string SimulatedNetwork =
            "<groups><group name=\"All\"><group name=\"Core\"><switch address=\"127.0.0.2\" hostname=\"core-sw1\" /><group name=\"Floor 1\" /></group>" +
            "<switch address=\"127.0.0.3\" /><switch address=\"127.0.0.4\" /></group></groups>";

        /// <summary>Starts the window on a saved network, with the community string of the simulated switches.</summary>
        internal static Window Start(TestNetwork directory, string network = SimulatedNetwork, string community = "public")
        {
            // Written before the window is made, since the window shows the saved network as soon
            // as it starts.
            File.WriteAllText(Path.Combine(directory.Directory, "Network.xml"), network);
            var window = new Window();
            window.Do(() =>
            {
                window.Get<TextBox>("txtCommunityString").Text = community;
                window.Get<NumericUpDown>("snmpTimeout").Value = 500;
                window.Get<NumericUpDown>("snmpRetryAttempts").Value = 1;
                window.Get<NumericUpDown>("pingTimeout").Value = 1000;
                // Saved through the private SaveSettings so that the values take effect without a
                // click.
                typeof(MainForm).GetMethod("SaveSettings", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(window.Form, null);
            });
            return window;
        }

        internal static string[] Rows(Window window)
        {
            // Ordinal sorting keeps comparisons independent of the list's own order and of any
            // column sort.
            return window.Do(() => window.Results.Items.Cast<ListViewItem>()
                .Select(item => (item.Group != null ? item.Group.Header + " | " : "") + string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)))
                .OrderBy(row => row, StringComparer.Ordinal).ToArray());
        }

        /// <summary>Runs a report from the root's context menu and waits for its summary.</summary>
        internal static string[] RunReport(Window window, string menuItem, TreeNode node = null)
        {
            window.Click(node ?? window.Root, menuItem);
            window.Until(() => window.Text("lblCurrentReport").Contains("has completed"), "the report");
            return Rows(window);
        }

        [Fact]
        public void StartsAndShowsTheSavedNetwork()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = Start(directory))
            {
                Assert.Equal("All", window.Root.Text);
                Assert.Equal(new[] { "Core", "127.0.0.3", "127.0.0.4" }, window.Do(() => window.Root.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                Assert.Equal(new[] { "Floor 1", "127.0.0.2 (core-sw1)" }, window.Do(() => window.Node("Core").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                Assert.Equal("3 in DB", window.Text("lblTotalSwitchesCount"));
                Assert.Equal("3 switches in DB", window.Do(() => window.Get<ToolStripStatusLabel>("totalSwitchesCount").Text));
                // No reachability check has run yet, so the switch shows the unknown icon.
                Assert.Equal("unknown.png", window.Do(() => window.Node("127.0.0.3").ImageKey));
            }
        }
    }
}

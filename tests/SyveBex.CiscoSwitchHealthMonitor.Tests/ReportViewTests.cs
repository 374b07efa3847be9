using System;
using System.Linq;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.View;
using SyveBex.CiscoSwitchHealthMonitor.View.Dialogs;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// The reports, run from the tree's context menu of the started window against the
    /// simulated switches that stubs/switches/start serves.
    /// </summary>
    public class ReportViewTests
    {
        /// <summary>
        /// Opens a window on the given saved network for one job and closes it afterwards, even
        /// when the job throws. The using blocks dispose the window first, so it closes while its
        /// working directory still exists. The TestNetwork then restores the previous directory and
        /// deletes its own.
        /// </summary>
        private static void WithWindow(Action<Window> job, string network = ViewTests.SimulatedNetwork)
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory, network))
                job(window);
        }

        [Fact]
        public void FindsErrDisabledPorts()
        {
            WithWindow(window =>
            {
                Assert.Equal(new[] { "127.0.0.3 | GigabitEthernet0/3 | err-disabled" }, ViewTests.RunReport(window, "mnuFindErrDisablePorts"));
                // The summary must report no switch or port failures, so the single row is not the
                // result of a switch that failed to answer.
                Assert.Contains("(12 ports; 0 switch and 0 port failures)", window.Text("lblCurrentReport"));
            });
        }

        [Fact]
        public void FindsHalfDuplexPorts()
        {
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.3 | GigabitEthernet0/1 | Uplink to core-sw1 | Half",
                    "127.0.0.3 | GigabitEthernet0/2 | Reception PC | Half",
                    "127.0.0.4 | GigabitEthernet1/0/1 | Uplink to core-sw1 | Half",
                },
                ViewTests.RunReport(window, "mnuFindHalfDuplexPorts")));
        }

        [Fact]
        public void FindsHighPacketErrorPorts()
        {
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | GigabitEthernet1/0/3 | Firewall | 127",
                    "127.0.0.3 | GigabitEthernet0/2 | Reception PC | 15",
                },
                ViewTests.RunReport(window, "mnuFindHighErrorPorts")));
        }

        [Fact]
        public void FindsTheCpuLoadAndCompletesDespiteASwitchWithNoAgent()
        {
            WithWindow(window =>
            {
                Assert.Equal(new[] { "127.0.0.2 (core-sw1) | 12%", "127.0.0.3 | 35%", "127.0.0.4 | 6%" }, ViewTests.RunReport(window, "mnuFindCpuLoad"));
                Assert.Contains("4 of 4 switches", window.Text("lblCurrentReport"));
            }, ViewTests.SimulatedNetwork.Replace("</group></groups>", "<switch address=\"127.0.0.9\" /></group></groups>"));
        }

        [Fact]
        public void FindsTheRamUsage()
        {
            // The last column is the first amount as a share of the second, to one decimal place:
            // 38 / 142 = 0.2676, shown as 26.8%, and 256 / 768 = 0.3333, shown as 33.3%.
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | 38.00 MB | 142.00 MB | 26.8%",
                    "127.0.0.3 | 24.00 MB | 71.00 MB | 33.8%",
                    "127.0.0.4 | 256.00 MB | 768.00 MB | 33.3%",
                },
                ViewTests.RunReport(window, "mnuFindRamUsage")));
        }

        [Fact]
        public void FindsTheInventory()
        {
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | catalyst37xxStack | 12.2(55)SE5",
                    "127.0.0.3 | WS-C2960X-24TS-L | 15.2(2)E7",
                    "127.0.0.4 | cat38xxstack | 16.9.5",
                },
                ViewTests.RunReport(window, "mnuFindInventory")));
        }

        [Fact]
        public void FindsCdpNeighboursAndRemovesDuplicates()
        {
            WithWindow(window =>
            {
                // Each of the two links appears once from each end: core-sw1 sees both access
                // switches, and each of them sees core-sw1.
                Assert.Equal(new[]
                    {
                        "127.0.0.2 (core-sw1) | WS-C3750X-24T-S | access-sw2 | GigabitEthernet1/0/1 | GigabitEthernet0/1 | 127.0.0.3 | cisco WS-C2960X-24TS-L",
                        "127.0.0.2 (core-sw1) | WS-C3750X-24T-S | access-sw3 | GigabitEthernet1/0/2 | GigabitEthernet1/0/1 | 127.0.0.4 | cisco WS-C3850-24T",
                        "127.0.0.3 | WS-C2960X-24TS-L | core-sw1 | GigabitEthernet0/1 | GigabitEthernet1/0/1 | 127.0.0.2 | cisco WS-C3750X-24T",
                        "127.0.0.4 | WS-C3850-24T | core-sw1 | GigabitEthernet1/0/1 | GigabitEthernet1/0/2 | 127.0.0.2 | cisco WS-C3750X-24T",
                    },
                    ViewTests.RunReport(window, "mnuFindCdpNeighbours"));

                // core-sw1 is in the network already: the rows that find it go.
                window.Do(() => window.Get<CheckBox>("chkRemoveDuplicates").Checked = true);
                // The third field of a sorted row is the neighbour's name, and only the rows whose
                // neighbour is not core-sw1 remain.
                Assert.Equal(new[] { "access-sw2", "access-sw3" }, ViewTests.Rows(window).Select(row => row.Split('|')[2].Trim()));
                window.Do(() => window.Get<CheckBox>("chkRemoveDuplicates").Checked = false);
                // Clearing the box brings back all four rows at once, with no new report run, so
                // the filtered rows are kept.
                Assert.Equal(4, ViewTests.Rows(window).Length);
            });
        }

        [Fact]
        public void FindsTheUpTime()
        {
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | 6 days 22:40:00",
                    "127.0.0.3 | 3 days 00:00:00",
                    "127.0.0.4 | 1 days 00:00:00",
                },
                ViewTests.RunReport(window, "mnuFindUpTime")));
        }

        [Fact]
        public void FindsWhereAMacAddressIsLearnt()
        {
            WithWindow(window =>
            {
                // The MAC search opens a dialog before running anything, so Dialog waits for that
                // dialog to show.
                window.Click(window.Root, "mnuFindMacAddress");
                var dialog = window.Dialog<MacAddressDialog>();
                // The last byte is not hexadecimal. A message box refuses it and the dialog stays
                // open, so the same dialog is filled again.
                window.Fill(dialog, "00:1a:2b:3c:4d:zz");
                Assert.Contains("valid MAC address", window.CloseMessage());
                window.Fill(dialog, "00:1a:2b:3c:4d:5e");
                window.Until(() => window.Text("lblCurrentReport").Contains("has completed"), "the report");

                Assert.Equal(new[] { "127.0.0.3 | 10 | Gi0/4 | Printer room" }, ViewTests.Rows(window));
                // Typed with colons in lower case, the address appears in the label in upper case
                // with dashes.
                Assert.Contains("for 00-1A-2B-3C-4D-5E", window.Text("lblCurrentReport"));
            });
        }

        [Fact]
        public void FindsWhereAnIpAddressIsThroughTheRoutersArpTable()
        {
            WithWindow(window =>
            {
                window.Click(window.Root, "mnuFindIPAddress");
                // The dialog's text boxes, in tab order, take the address sought and then the
                // router whose ARP table is read, here core-sw1.
                window.Fill(window.Dialog<IPSearchDialog>(), "127.0.0.50", "127.0.0.2");
                window.Until(() => window.Text("lblCurrentReport").Contains("has completed"), "the report");

                // The row equals the MAC search's row, so the address found through the ARP table
                // leads to the same port.
                Assert.Equal(new[] { "127.0.0.3 | 10 | Gi0/4 | Printer room" }, ViewTests.Rows(window));
            });
        }

        [Fact]
        public void FindsTheSpanningTreeType()
        {
            WithWindow(window => Assert.Equal(new[] { "127.0.0.2 (core-sw1) | RapidPvstPlus", "127.0.0.3 | PvstPlus", "127.0.0.4 | Mst" },
                ViewTests.RunReport(window, "mnuFindSpanningTreeType")));
        }

        [Fact]
        public void FindsTheLocalTime()
        {
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | 2026-12-13 09:30:00 UTC",
                    "127.0.0.3 | 2026-12-13 09:31:15 UTC",
                    "127.0.0.4 | 2026-12-13 09:29:40 UTC",
                },
                ViewTests.RunReport(window, "mnuFindLocalTime")));
        }

        [Fact]
        public void FindsTheLinkWhoseEndsDisagreeOnDuplex()
        {
            // Every link shows up from both ends, with core-sw1's side Full and the access side
            // Half. That gives four rows for two links.
            WithWindow(window => Assert.Equal(new[]
                {
                    "127.0.0.2 (core-sw1) | GigabitEthernet1/0/1 (Full) | GigabitEthernet0/1 (Half) | 127.0.0.3 (access-sw2)",
                    "127.0.0.2 (core-sw1) | GigabitEthernet1/0/2 (Full) | GigabitEthernet1/0/1 (Half) | 127.0.0.4 (access-sw3)",
                    "127.0.0.3 | GigabitEthernet0/1 (Half) | GigabitEthernet1/0/1 (Full) | 127.0.0.2 (core-sw1)",
                    "127.0.0.4 | GigabitEthernet1/0/1 (Half) | GigabitEthernet1/0/2 (Full) | 127.0.0.2 (core-sw1)",
                },
                ViewTests.RunReport(window, "mnuFindDuplexMismatch")));
        }

        [Fact]
        public void FindsTheSystemFaults()
        {
            WithWindow(window => Assert.Equal(new[] { "127.0.0.2 (core-sw1) | 0 | 1 | 3", "127.0.0.3 | 1 | 2 | 5", "127.0.0.4 | 0 | 0 | 0" },
                ViewTests.RunReport(window, "mnuFindSystemFaults")));
        }

        [Fact]
        public void ChecksReachabilityAndShowsItInTheIcons()
        {
            WithWindow(window =>
            {
                window.Click(window.Root, "mnuCheckReachability");
                // The label's count of running reachability checks reaches 0 once every switch has
                // been checked.
                window.Until(() => window.Text("lblCurrentReachabilityReports").StartsWith("0 "), "the reachability check");

                Assert.Equal("switch_green.png", window.Do(() => window.Node("127.0.0.2").ImageKey));
                Assert.Equal("switch_yellow.png", window.Do(() => window.Node("127.0.0.9").ImageKey));
                // Core, whose only switch is green, is green, while the root, which holds the
                // yellow switch, is yellow.
                Assert.Equal("circ_green.png", window.Do(() => window.Node("Core").ImageKey));
                Assert.Equal("circ_yellow.png", window.Do(() => window.Root.ImageKey));
                // 3 green plus 1 yellow accounts for all four switches.
                Assert.Equal("3", window.Text("lblGreenSwitchesCount"));
                Assert.Equal("1", window.Text("lblYellowSwitchesCount"));
            }, ViewTests.SimulatedNetwork.Replace("</group></groups>", "<switch address=\"127.0.0.9\" /></group></groups>"));
        }

        [Fact]
        public void RefreshesHostNamesInTheTree()
        {
            WithWindow(window =>
            {
                window.Click(window.Root, "mnuRefreshHostnames");
                // Node matches by prefix, so this waits until the two switches whose names
                // Network.xml lacks show the names they reported.
                window.Until(() => window.Node("127.0.0.4 (access-sw3)") != null && window.Node("127.0.0.3 (access-sw2)") != null, "the host names");
                Assert.Equal("0 hostname reports are currently running.", window.Text("lblCurrentHostNameReports"));
            });
        }

        [Fact]
        public void CancelsARunningReport()
        {
            WithWindow(window =>
            {
                window.Click(window.Root, "mnuFindUpTime");
                window.Do(() => window.Get<Button>("btnCancelReport").PerformClick());
                window.Until(() => window.Text("lblCurrentReport").Contains("was cancelled"), "the cancelled report");
                // Once a report is cancelled, none is running, so the cancel button is disabled
                // again.
                Assert.False(window.Do(() => window.Get<Button>("btnCancelReport").Enabled));
            }, ViewTests.SimulatedNetwork.Replace("</group></groups>", "<switch address=\"127.0.0.9\" /></group></groups>"));
        }

        [Fact]
        public void RefusesAReportWithoutACommunityString()
        {
            // This test builds its own window rather than using WithWindow, because it needs an
            // empty community string.
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory, community: ""))
            {
                window.Click(window.Root, "mnuFindUpTime");
                // The empty community string stops the report before it starts: a message box
                // names it, the Settings tab comes forward, and the label still shows no report.
                Assert.Contains("community string", window.CloseMessage());
                window.Until(() => window.Get<TabControl>("tabContainer").SelectedTab.Text == "Settings", "the settings tab");
                Assert.Equal("No report is currently running.", window.Text("lblCurrentReport"));
            }
        }

        [Fact]
        public void SortsByTheClickedColumnAndCopiesTheSelectedRows()
        {
            WithWindow(window =>
            {
                ViewTests.RunReport(window, "mnuFindCpuLoad");
                // Reads the CPU load column (index 1) in the list's own order, unsorted, unlike
                // Rows.
                Func<string[]> loads = () => window.Do(() => window.Results.Items.Cast<ListViewItem>().Select(item => item.SubItems[1].Text).ToArray());
                Action<int> clickColumn = column => window.Do(() => typeof(MainForm).GetMethod("reportResults_ColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(window.Form, new object[] { window.Results, new ColumnClickEventArgs(column) }));

                clickColumn(1);
                // The order is numeric-aware: an ordinal sort would give 12%, 35%, 6%.
                Assert.Equal(new[] { "6%", "12%", "35%" }, loads());
                clickColumn(1);
                // A second click on the same column reverses the order.
                Assert.Equal(new[] { "35%", "12%", "6%" }, loads());
                // Both numbers have 20 digits, more than a 64-bit integer holds (at most
                // 9223372036854775807), yet 2 still sorts before 10.
                Assert.True(new AlphanumComparatorFast().Compare("Rack 10000000000000000002", "Rack 10000000000000000010") < 0);

                window.Do(() =>
                {
                    // After the descending sort, items 0 and 1 are the 35% and 12% rows.
                    window.Results.Items[0].Selected = true;
                    window.Results.Items[1].Selected = true;
                    typeof(MainForm).GetMethod("reportResults_KeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(window.Form, new object[] { window.Results, new KeyEventArgs(Keys.Control | Keys.C) });
                });
                // The copy joins each selected row's sub-items with tabs and the rows with new
                // lines, in list order, with no group header.
                Assert.Equal("127.0.0.3\t35%" + Environment.NewLine + "127.0.0.2 (core-sw1)\t12%", window.Do(() => Clipboard.GetText()));
            });
        }
    }
}

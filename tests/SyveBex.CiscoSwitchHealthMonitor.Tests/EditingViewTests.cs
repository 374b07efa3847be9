using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.View;
using SyveBex.CiscoSwitchHealthMonitor.View.Controls;
using SyveBex.CiscoSwitchHealthMonitor.View.Dialogs;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// Editing the network through the window, import and export, settings, closing and links.
    /// </summary>
    public class EditingViewTests
    {
        /// <summary>
        /// The node is found by its shown text, and the result lists the texts of its direct
        /// children, groups and switches alike, in the order the tree shows them.
        /// </summary>
        private static string[] Children(Window window, string node)
        {
            return window.Do(() => window.Node(node).Nodes.Cast<TreeNode>().Select(child => child.Text).ToArray());
        }

        [Fact]
        public void AddsASubGroupAndRenamesItRefusingADuplicateName()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                window.Click(window.Root, "mnuAddSubGroup");
                var add = window.Dialog<AddGroupDialog>();
                window.Fill(add, "Core");
                // Core already sits under All, so the first name is refused with a message, and
                // the same dialog is filled again for the second try.
                Assert.Contains("already holds a group", window.CloseMessage());
                window.Fill(add, "Edge");
                window.Until(() => window.Node("Edge") != null, "the new group");

                window.Click(window.Node("Edge"), "mnuRenameGroup");
                window.Fill(window.Dialog<RenameGroupDialog>(), "Access");

                // The expected order puts groups ahead of switches and the renamed Access ahead of
                // Core, so after a rename the tree has to place a group by its new name.
                Assert.Equal(new[] { "Access", "Core", "127.0.0.3", "127.0.0.4" }, Children(window, "All"));
            }
        }

        [Fact]
        public void AddsASwitchRefusingAnInvalidAddress()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                window.Click(window.Node("Floor 1"), "mnuAddSwitch");
                var dialog = window.Dialog<AddSwitchDialog>();
                // The last octet, 300, is above 255, so the address is refused with the
                // invalid-address message and the same dialog is filled again.
                window.Fill(dialog, "127.0.0.300");
                Assert.Contains(Resources.InvalidIPAddressMessage, window.CloseMessage());
                window.Fill(dialog, "127.0.0.5");
                window.Until(() => window.Node("127.0.0.5") != null, "the new switch");

                Assert.Equal(new[] { "127.0.0.5" }, Children(window, "Floor 1"));
                Assert.Equal("4 in DB", window.Text("lblTotalSwitchesCount"));
            }
        }

        [Fact]
        public void DeletesASwitchAGroupWithItsContentsAndSeveralNodes()
        {
            // The replacement puts an empty group Edge before the last closing group tag, which
            // makes it a subgroup of All, so the test has an empty group to delete along with a
            // switch.
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory, ViewTests.SimulatedNetwork.Replace("</group></groups>", "<group name=\"Edge\" /></group></groups>")))
            {
                window.Click(window.Node("127.0.0.3"), "mnuDeleteSwitch");
                window.Click(window.Node("Core"), "mnuDeleteGroup");
                Assert.Contains(Resources.FilledGroupDeleteMessage, window.CloseMessage(DialogResult.Yes));
                window.Until(() => window.Node("Core") == null, "the group to go");
                Assert.Equal(new[] { "Edge", "127.0.0.4" }, Children(window, "All"));

                window.Do(() =>
                {
                    // Multi-selection is set up by filling the tree's non-public selectedNodes
                    // list directly, so the field name and the cast to List<TreeNode> have to
                    // match the control.
                    var tree = (FlickerFreeTreeView)window.Tree;
                    tree.SelectionMode = TreeViewSelectMode.MultiSelect;
                    var selection = (List<TreeNode>)typeof(FlickerFreeTreeView).GetField("selectedNodes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tree);
                    selection.Clear();
                    selection.Add(window.Node("Edge"));
                    selection.Add(window.Node("127.0.0.4"));
                });
                window.Click("mnuDeleteNodes");
                window.CloseMessage(DialogResult.Yes);
                window.Until(() => window.Node("Edge") == null, "the nodes to go");

                Assert.Empty(Children(window, "All"));
                Assert.Equal("0 switches in DB", window.Do(() => window.Get<ToolStripStatusLabel>("totalSwitchesCount").Text));
            }
        }

        [Fact]
        public void MovesASwitchIntoAnotherGroupByDragAndDrop()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                window.Do(() =>
                {
                    // Floor 1 sits under Core, which is expanded first so that Floor 1 is shown
                    // and its Bounds give a real spot, 5 pixels in and half way down the node.
                    TreeNode target = window.Node("Floor 1");
                    target.Parent.Expand();
                    Point point = window.Tree.PointToScreen(new Point(target.Bounds.X + 5, target.Bounds.Y + target.Bounds.Height / 2));
                    // The same event arguments pass through DragOver and then DragDrop, so the
                    // Move effect checked afterwards has to have been set on them by the handlers.
                    var e = new DragEventArgs(new DataObject(window.Node("127.0.0.3")), 0, point.X, point.Y, DragDropEffects.Move, DragDropEffects.None);
                    foreach (string handler in new[] { "switchDisplay_DragOver", "switchDisplay_DragDrop" })
                        typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window.Form, new object[] { window.Tree, e });
                    Assert.Equal(DragDropEffects.Move, e.Effect);
                });

                Assert.Equal(new[] { "127.0.0.3" }, Children(window, "Floor 1"));
                Assert.Equal(new[] { "Core", "127.0.0.4" }, Children(window, "All"));
            }
        }

        [Fact]
        public void CopiesASwitchsAddress()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                // Only the address is expected on the clipboard, without the name core-sw1.
                window.Click(window.Node("127.0.0.2"), "mnuCopyIP");
                Assert.Equal("127.0.0.2", window.Do(() => Clipboard.GetText()));
            }
        }

        [Fact]
        public void ImportsSwitchesFromATextFileShowingItsProgress()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                string file = Path.Combine(directory.Directory, "switches.txt");
                File.WriteAllText(file, "core 127.0.0.2\nnew 127.0.0.6, 127.0.0.7\n");

                window.Click(window.Node("Floor 1"), "mnuImportSwitches");
                window.ChooseFile(file);
                Assert.Contains("2 switches were imported; 1 were skipped.", window.CloseMessage());

                Assert.Equal(new[] { "127.0.0.6", "127.0.0.7" }, Children(window, "Floor 1"));
                // The progress bar is a non-public field declared on FallbackProgressView, so this
                // read works only while ImportProgressView is that type or derives from it; the
                // bar must end at 100, and the form must be enabled again afterwards.
                Assert.Equal(100, window.Do(() => ((ProgressBar)typeof(FallbackProgressView).GetField("progressBar", BindingFlags.Instance | BindingFlags.NonPublic)
                    .GetValue(window.Get<ImportProgressView>("importProgressView"))).Value));
                Assert.True(window.Do(() => window.Form.Enabled));
            }
        }

        [Fact]
        public void ExportsTheSwitchesOfAGroupToCsv()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                string file = Path.Combine(directory.Directory, "switches.csv");

                window.Click(window.Node("Core"), "mnuExportSwitches");
                window.ChooseFile(file);
                // The test waits until the file has two lines, a first line and one row, as Core
                // holds one switch and Floor 1 below it holds none.
                window.Until(() => File.Exists(file) && File.ReadAllLines(file).Length == 2, "the export");

                // A row gives the address, then the switch's name, split by a comma.
                Assert.Equal("127.0.0.2,core-sw1", File.ReadAllLines(file)[1]);
            }
        }

        [Fact]
        public void SavesASettingOnLeavingTheSettingsTab()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                window.Do(() =>
                {
                    var tabs = window.Get<TabControl>("tabContainer");
                    // The value is changed while the settings tab is selected, and switching back
                    // to the main tab is the step that has to store it.
                    tabs.SelectedTab = window.Get<TabPage>("settingsTab");
                    window.Get<NumericUpDown>("maxConcurrentPings").Value = 77;
                    tabs.SelectedTab = window.Get<TabPage>("mainTab");
                });
                Assert.Equal(77, Settings.Default.MaxConcurrentPings);

                window.Close();
                // Reload reads the settings back from storage, so this second check shows that the
                // value was saved and not only held in memory.
                Settings.Default.Reload();
                Assert.Equal(77, Settings.Default.MaxConcurrentPings);
            }
        }

        [Fact]
        public void SavesTheNetworkOnCloseAndShowsItOnTheNextStart()
        {
            using (var directory = new TestNetwork(start: false))
            {
                using (var window = ViewTests.Start(directory))
                {
                    window.Click(window.Node("127.0.0.4"), "mnuDeleteSwitch");
                    window.Close();
                }
                // Closing writes Network.xml, and the deleted switch must be absent from it.
                Assert.DoesNotContain("127.0.0.4", File.ReadAllText(Path.Combine(directory.Directory, "Network.xml")));

                // This window is not made by ViewTests.Start, and what it shows has to match the
                // saved network; a named switch's text then carries its name in parentheses.
                using (var window = new Window())
                {
                    Assert.Equal(new[] { "Core", "127.0.0.3" }, Children(window, "All"));
                    Assert.Equal(new[] { "Floor 1", "127.0.0.2 (core-sw1)" }, Children(window, "Core"));
                }
            }
        }

        [Fact]
        public void OpensTheMakersSiteFromTheLinks()
        {
            using (var directory = new TestNetwork(start: false))
            using (var window = ViewTests.Start(directory))
            {
                // No browser can be started here, so the window says where to go.
                window.Begin(() => window.Get<LinkLabel>("tftpServerLink").GetType()
                    .GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(window.Get<LinkLabel>("tftpServerLink"), new object[] { new LinkLabelLinkClickedEventArgs(null) }));
                // OnLinkClicked is protected on LinkLabel, so it is called by reflection with a
                // null link; the message that the click leaves open must give the site, and
                // CloseMessage reads it and closes it.
                Assert.Contains("http://www.toolmaker.example", window.CloseMessage());
            }
        }
    }
}

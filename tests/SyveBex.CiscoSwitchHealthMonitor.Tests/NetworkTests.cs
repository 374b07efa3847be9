/*
 * Exercises the presenter's network jobs through TestNetwork: the empty root group, adding,
 * renaming, moving and deleting groups and switches, the errors raised for bad requests, and
 * cancelling an export. Tests that check events attach handlers before making requests and collect
 * the event arguments in lists, so the assertions check both the model and the order in which the
 * events were raised.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>The network jobs, through the Presenter as the program joins it.</summary>
    public class NetworkTests
    {
        [Fact]
        public void StartsWithTheRootGroupAllWhenNoNetworkIsSaved()
        {
            // With nothing saved, the network starts as the single root group All, with no groups
            // and no switches.
            using (var network = new TestNetwork())
            {
                Assert.Equal("All", network.Root.Name);
                Assert.Empty(network.Root.Groups);
                Assert.Empty(network.Root.Switches);
            }
        }

        [Fact]
        public void AddsGroupsAndSwitchesAndRefusesTheMistakesItChecksFor()
        {
            using (var network = new TestNetwork())
            {
                var addedGroups = new List<GroupData>();
                var addedSwitches = new List<SwitchData>();
                network.Presenter.GroupsAdded += (sender, e) => addedGroups.AddRange(e.Groups);
                network.Presenter.SwitchesAdded += (sender, e) => addedSwitches.AddRange(e.Switches);

                GroupData core = network.AddGroup(network.Root, "Core");
                SwitchData theSwitch = network.AddSwitch(core, "127.0.0.2");

                // Each add raises its event once, carrying only the new group or switch, and the
                // switch's Parent is the very group object passed in.
                Assert.Equal(new[] { core }, addedGroups);
                Assert.Equal(new[] { theSwitch }, addedSwitches);
                Assert.Same(core, theSwitch.Parent);
                Assert.Throws<InvalidIPException>(() => network.Presenter.AddSwitchRequest(core, "300.1.2.3"));
                Assert.Throws<DuplicateIPException>(() => network.Presenter.AddSwitchRequest(network.Root, "127.0.0.2"));
                Assert.Throws<DuplicateGroupNameException>(() => network.Presenter.AddGroupRequest(network.Root, "Core"));
                Assert.Throws<InvalidGroupNameException>(() => network.Presenter.AddGroupRequest(network.Root, ""));
            }
        }

        [Fact]
        public void RenamesMovesAndDeletesGroupsAndSwitches()
        {
            using (var network = new TestNetwork())
            {
                GroupData core = network.AddGroup(network.Root, "Core");
                GroupData edge = network.AddGroup(network.Root, "Edge");
                GroupData floor = network.AddGroup(edge, "Floor 1");
                SwitchData first = network.AddSwitch(core, "127.0.0.2");
                network.AddSwitch(floor, "127.0.0.3");
                var updated = new List<GroupData>();
                var moved = new List<NodeData>();
                var removed = new List<NodeData>();
                network.Presenter.GroupsUpdated += (sender, e) => updated.AddRange(e.Groups);
                network.Presenter.GroupsMoved += (sender, e) => moved.AddRange(e.Groups);
                network.Presenter.SwitchesMoved += (sender, e) => moved.AddRange(e.Switches);
                network.Presenter.GroupsRemoved += (sender, e) => removed.AddRange(e.Groups);
                network.Presenter.SwitchesRemoved += (sender, e) => removed.AddRange(e.Switches);

                network.Presenter.RenameGroupRequest(core, "Backbone");
                Assert.Equal("Backbone", core.Name);
                Assert.Equal(new[] { core }, updated);
                // Edge is already a sibling under Root, so renaming Backbone to Edge is refused.
                Assert.Throws<DuplicateGroupNameException>(() => network.Presenter.RenameGroupRequest(core, "Edge"));

                network.Presenter.MoveSwitchRequest(first, edge);
                network.Presenter.MoveGroupRequest(floor, core);
                // Both move events feed one list, so its order shows the switch move was reported
                // before the group move; Floor 1 leaves Edge for Core.
                Assert.Equal(new NodeData[] { first, floor }, moved);
                Assert.Same(edge, first.Parent);
                Assert.Equal(new[] { floor }, core.Groups);

                network.Presenter.DeleteNodeRequest(first);
                network.Presenter.DeleteNodeRequest(core);
                // Contains is used rather than Equal, so further nodes reported as removed do not
                // fail the test.
                Assert.Contains(first, removed);
                Assert.Contains(core, removed);
                // Only Edge is left under Root, and Root must report no child switches.
                Assert.Equal(new[] { edge }, network.Root.Groups);
                Assert.Empty(network.Root.ChildSwitches);
            }
        }

        [Fact]
        public void StopsACancelledExportKeepingTheRowsWritten()
        {
            using (var network = new TestNetwork())
            {
                // The simulated switches go into a HashSet, the collection that ExportSwitches is
                // given here.
                var switches = new HashSet<SwitchData>(network.AddSimulatedSwitches());
                string file = Path.Combine(network.Directory, "switches.csv");
                var done = new ManualResetEventSlim();
                // Each progress report asks to cancel, so the export stops early, yet the file
                // must keep the lines already written rather than be removed or emptied; exactly
                // two lines are expected.
                network.Presenter.ExportProgressChanged += (sender, e) => network.Presenter.CancelExport();
                network.Presenter.ExportCompleted += (sender, e) => done.Set();

                network.Presenter.ExportSwitches(switches, file);

                Assert.Equal(2, TestNetwork.Wait(done, () => File.ReadAllLines(file).Length));
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.SNMP;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// The reachability, host name and switch-wide reports, through the Presenter, against the
    /// simulated switches that stubs/switches/start serves.
    /// </summary>
    public class SwitchReportTests
    {
        private static Dictionary<string, TValue> BySwitch<TResult, TValue>(IEnumerable<TResult> results,
            Func<TResult, Nodes.Switch> theSwitch, Func<TResult, TValue> value)
        {
            return results.ToDictionary(result => theSwitch(result).IP.ToString(), value);
        }

        [Fact]
        public void ChecksReachabilityByPingAndSnmp()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches("127.0.0.9");
                var updated = new List<SwitchData>();
                network.Presenter.SwitchesUpdated += (sender, e) => { lock (updated) updated.AddRange(e.Switches); };

                var run = TestNetwork.Run<ReachabilityReportResultEventArgs>(h => network.Presenter.ReachabilityReportResultReceived += h,
                    h => network.Presenter.ReachabilityReportCompleted += h,
                    () => network.Presenter.RequestReachabilityReport(switches, false));

                Assert.Equal(new[] { ReachabilityState.Both, ReachabilityState.Both, ReachabilityState.Both, ReachabilityState.PingReachable },
                    switches.Select(s => s.Reachability).ToArray());
                Assert.Contains(switches[3], updated);
                var completed = (ReachabilityReportCompletedEventArgs)run.Item2;
                Assert.Equal(1, completed.SnmpFailures);
                Assert.Equal(0, completed.IcmpFailures);
            }
        }

        [Fact]
        public void RefreshesHostNamesFromSysName()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                TestNetwork.Run<HostNameReportResultReceivedEventArgs>(h => network.Presenter.HostNameReportResultReceived += h,
                    h => network.Presenter.HostNameReportCompleted += h,
                    () => network.Presenter.RequestHostNameReport(switches, "public", false));

                Assert.Equal(new[] { "core-sw1", "access-sw2", "access-sw3" }, switches.Select(s => s.HostName));
            }
        }

        [Fact]
        public void ReportsTheAverageCpuLoadAndCompletesDespiteASwitchWithNoAgent()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches("127.0.0.9");

                var run = TestNetwork.Run<CpuLoadReportResultEventArgs>(h => network.Presenter.CpuLoadReportResultReceived += h,
                    h => network.Presenter.CpuLoadReportCompleted += h,
                    () => network.Presenter.RequestCpuLoadReport(switches, "public"));

                var loads = BySwitch(run.Item1, r => r.Switch, r => r.AverageLoad);
                Assert.Equal(new Dictionary<string, int> { { "127.0.0.2", 12 }, { "127.0.0.3", 35 }, { "127.0.0.4", 6 } }, loads);
                Assert.False(run.Item2.Cancelled);
                Assert.Equal(4, run.Item2.SwitchCount);
            }
        }

        [Fact]
        public void ReportsUsedAndTotalRam()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<RamUsageReportResultEventArgs>(h => network.Presenter.RamUsageReportResultReceived += h,
                    h => network.Presenter.RamUsageReportCompleted += h,
                    () => network.Presenter.RequestRamUsageReport(switches, "public"));

                var ram = BySwitch(run.Item1, r => r.Switch, r => Tuple.Create(r.UsedRam, r.TotalRam));
                Assert.Equal(Tuple.Create(39845888u, 148897792u), ram["127.0.0.2"]);
                Assert.Equal(Tuple.Create(25165824u, 74448896u), ram["127.0.0.3"]);
                Assert.Equal(Tuple.Create(268435456u, 805306368u), ram["127.0.0.4"]);
            }
        }

        [Fact]
        public void ReportsTheInventoryFromEntityOrProductOidAndTheIosVersion()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<InventoryReportResultEventArgs>(h => network.Presenter.InventoryReportResultReceived += h,
                    h => network.Presenter.InventoryReportCompleted += h,
                    () => network.Presenter.RequestInventoryReport(switches, "public"));

                var inventory = BySwitch(run.Item1, r => r.Switch, r => r.DeviceName + " " + r.IosVersion);
                Assert.Equal("catalyst37xxStack 12.2(55)SE5", inventory["127.0.0.2"]);
                Assert.Equal("WS-C2960X-24TS-L 15.2(2)E7", inventory["127.0.0.3"]);
                Assert.Equal("cat38xxstack 16.9.5", inventory["127.0.0.4"]);
            }
        }

        [Fact]
        public void ReportsTheUpTime()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<UpTimeReportResultEventArgs>(h => network.Presenter.UpTimeReportResultReceived += h,
                    h => network.Presenter.UpTimeReportCompleted += h,
                    () => network.Presenter.RequestUpTimeReport(switches, "public"));

                var upTimes = BySwitch(run.Item1, r => r.Switch, r => r.UpTime);
                Assert.Equal(new Dictionary<string, int?> { { "127.0.0.2", 600000 }, { "127.0.0.3", 259200 }, { "127.0.0.4", 86400 } }, upTimes);
            }
        }

        [Fact]
        public void ReportsTheLocalTime()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<LocalTimeReportResultEventArgs>(h => network.Presenter.LocalTimeReportResultReceived += h,
                    h => network.Presenter.LocalTimeReportCompleted += h,
                    () => network.Presenter.RequestLocalTimeReport(switches, "public"));

                var times = BySwitch(run.Item1, r => r.Switch, r => r.LocalTime);
                Assert.Equal(new DateTime(2026, 12, 13, 9, 30, 0), times["127.0.0.2"]);
                Assert.Equal(new DateTime(2026, 12, 13, 9, 31, 15), times["127.0.0.3"]);
                Assert.Equal(new DateTime(2026, 12, 13, 9, 29, 40), times["127.0.0.4"]);
            }
        }

        [Fact]
        public void ReportsTheSpanningTreeType()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<SpanningTreeTypeReportResultEventArgs>(h => network.Presenter.SpanningTreeTypeReportResultReceived += h,
                    h => network.Presenter.SpanningTreeTypeReportCompleted += h,
                    () => network.Presenter.RequestSpanningTreeTypeReport(switches, "public"));

                var types = BySwitch(run.Item1, r => r.Switch, r => r.SpanningTreeType);
                Assert.Equal(SpanningTreeType.RapidPvstPlus, types["127.0.0.2"]);
                Assert.Equal(SpanningTreeType.PvstPlus, types["127.0.0.3"]);
                Assert.Equal(SpanningTreeType.Mst, types["127.0.0.4"]);
            }
        }

        [Fact]
        public void ReportsTheSystemFaultCounts()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<SystemFaultsReportResultEventArgs>(h => network.Presenter.SystemFaultsReportResultReceived += h,
                    h => network.Presenter.SystemFaultsReportCompleted += h,
                    () => network.Presenter.RequestSystemFaultsReport(switches, "public"));

                var faults = BySwitch(run.Item1, r => r.Switch, r => new[] { r.CatastrophicFaults, r.CriticalFaults, r.HighFaults });
                Assert.Equal(new long[] { 0, 1, 3 }, faults["127.0.0.2"]);
                Assert.Equal(new long[] { 1, 2, 5 }, faults["127.0.0.3"]);
                Assert.Equal(new long[] { 0, 0, 0 }, faults["127.0.0.4"]);
            }
        }

        [Fact]
        public void CancelsARunningReport()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches("127.0.0.9");
                var started = new ManualResetEventSlim();
                network.Presenter.UpTimeReportResultReceived += (sender, e) => started.Set();

                var run = TestNetwork.Run<UpTimeReportResultEventArgs>(h => { }, h => network.Presenter.UpTimeReportCompleted += h,
                    () =>
                    {
                        network.Presenter.RequestUpTimeReport(switches, "public");
                        Assert.True(started.Wait(TimeSpan.FromSeconds(10)));
                        Assert.Equal(ReportType.UpTime, network.Presenter.CurrentReport);
                        network.Presenter.RequestCancelReport();
                    });

                Assert.True(run.Item2.Cancelled);
            }
        }
    }
}

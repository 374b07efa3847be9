using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.Snmp;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// The port, neighbour and search reports, through the Presenter, against the simulated
    /// switches that stubs/switches/start serves.
    /// </summary>
    public class PortReportTests
    {
        private static string Row(params object[] fields)
        {
            return string.Join(" | ", fields);
        }

        [Fact]
        public void FindsErrDisabledPorts()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<ErrDisableReportResultReceivedEventArgs>(h => network.Presenter.ErrDisableReportResultReceived += h,
                    h => network.Presenter.ErrDisableReportCompleted += h,
                    () => network.Presenter.RequestErrDisableReport(switches, "public"));

                Assert.Equal(new[] { "127.0.0.3 | GigabitEthernet0/3" },
                    run.Item1.Where(r => r.ErrDisableState).Select(r => Row(r.Switch.IP, r.Port)));
                Assert.Equal(4, run.Item1.Count);
                var completed = Assert.IsType<PortBasedReportCompletedEventArgs>(run.Item2);
                Assert.Equal(0, completed.SwitchLevelFailures);
                Assert.Equal(0, completed.PortLevelFailures);
                Assert.Equal(12, completed.TotalPorts);
            }
        }

        [Fact]
        public void ListsTheDuplexOfPortsThatAreUp()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<DuplexReportResultReceivedEventArgs>(h => network.Presenter.DuplexReportResultReceived += h,
                    h => network.Presenter.DuplexReportCompleted += h,
                    () => network.Presenter.RequestHalfDuplexReport(switches, "public"));

                Assert.Equal(9, run.Item1.Count);
                Assert.Equal(new[] { "127.0.0.3 | GigabitEthernet0/2 | Reception PC", "127.0.0.4 | GigabitEthernet1/0/1 | Uplink to core-sw1" },
                    run.Item1.Where(r => r.DuplexState == DuplexState.Half)
                        .Select(r => Row(r.Switch.IP, r.InterfaceDescription, r.InterfaceAlias)).OrderBy(row => row));
                Assert.DoesNotContain(run.Item1, r => r.Switch.IP.ToString() == "127.0.0.2" && r.InterfaceDescription == "GigabitEthernet1/0/4");
            }
        }

        [Fact]
        public void FindsPortsWithPacketErrors()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<PacketErrorReportResultReceivedEventArgs>(h => network.Presenter.PacketErrorReportResultReceived += h,
                    h => network.Presenter.PacketErrorReportCompleted += h,
                    () => network.Presenter.RequestPacketErrorReport(switches, "public"));

                Assert.Equal(new[] { "127.0.0.2 | GigabitEthernet1/0/3 | Firewall | 127", "127.0.0.3 | GigabitEthernet0/2 | Reception PC | 15" },
                    run.Item1.Select(r => Row(r.Switch.IP, r.InterfaceDescription, r.InterfaceAlias, r.ErrorCount)).OrderBy(row => row));
            }
        }

        [Fact]
        public void ListsCdpNeighbours()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<CdpNeighboursReportResultEventArgs>(h => network.Presenter.CdpNeighboursReportResultReceived += h,
                    h => network.Presenter.CdpNeighboursReportCompleted += h,
                    () => network.Presenter.RequestCdpNeighboursReport(switches, "public"));

                Assert.Equal(new[]
                    {
                        "127.0.0.2 | core-sw1 | WS-C3750X-24T-S | GigabitEthernet1/0/1 | 127.0.0.3 | access-sw2 | GigabitEthernet0/1 | cisco WS-C2960X-24TS-L",
                        "127.0.0.2 | core-sw1 | WS-C3750X-24T-S | GigabitEthernet1/0/2 | 127.0.0.4 | access-sw3 | GigabitEthernet1/0/1 | cisco WS-C3850-24T",
                        "127.0.0.3 | access-sw2 | WS-C2960X-24TS-L | GigabitEthernet0/1 | 127.0.0.2 | core-sw1 | GigabitEthernet1/0/1 | cisco WS-C3750X-24T",
                        "127.0.0.4 | access-sw3 | WS-C3850-24T | GigabitEthernet1/0/1 | 127.0.0.2 | core-sw1 | GigabitEthernet1/0/2 | cisco WS-C3750X-24T",
                    },
                    run.Item1.Select(r => Row(r.Switch1.IP, r.HostName1, r.Platform1, r.Interface1, r.Switch2, r.HostName2, r.Interface2, r.Platform2))
                        .OrderBy(row => row));
            }
        }

        [Fact]
        public void FindsTheLinkWhoseEndsDisagreeOnDuplex()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<DuplexMismatchReportResultEventArgs>(h => network.Presenter.DuplexMismatchReportResultReceived += h,
                    h => network.Presenter.DuplexMismatchReportCompleted += h,
                    () => network.Presenter.RequestDuplexMismatchReport(switches, "public"));

                Assert.Equal(new[]
                    {
                        "127.0.0.2 | core-sw1 | GigabitEthernet1/0/2 | Full | 127.0.0.4 | access-sw3 | GigabitEthernet1/0/1 | Half",
                        "127.0.0.4 | access-sw3 | GigabitEthernet1/0/1 | Half | 127.0.0.2 | core-sw1 | GigabitEthernet1/0/2 | Full",
                    },
                    run.Item1.Select(r => Row(r.Switch1.IP, r.HostName1, r.Interface1, r.DuplexState1, r.Switch2, r.HostName2, r.Interface2, r.DuplexState2))
                        .OrderBy(row => row));
            }
        }

        [Fact]
        public void FindsThePortWhereAMacAddressIsLearnt()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var found = TestNetwork.Run<MacAddressReportResultEventArgs>(h => network.Presenter.MacAddressReportResultReceived += h,
                    h => network.Presenter.MacAddressReportCompleted += h,
                    () => network.Presenter.RequestMacAddressReport(switches, "public", PhysicalAddress.Parse("00-1A-2B-3C-4D-5E")));
                var nowhere = TestNetwork.Run<MacAddressReportResultEventArgs>(h => network.Presenter.MacAddressReportResultReceived += h,
                    h => network.Presenter.MacAddressReportCompleted += h,
                    () => network.Presenter.RequestMacAddressReport(switches, "public", PhysicalAddress.Parse("00-11-22-33-44-55")));

                Assert.Equal(new[] { "127.0.0.3 | 10 | Gi0/4 | Printer room" },
                    found.Item1.Select(r => Row(r.Switch.IP, r.Vlan, r.InterfaceName, r.InterfaceAlias)));
                Assert.Empty(nowhere.Item1);
                Assert.False(nowhere.Item2.Cancelled);
            }
        }

        [Fact]
        public void FindsThePortOfAnIpAddressThroughTheRoutersArpTable()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<IPSearchReportResultEventArgs>(h => network.Presenter.IPSearchReportResultReceived += h,
                    h => network.Presenter.IPSearchReportCompleted += h,
                    () => network.Presenter.RequestIPSearchReport(switches, "public", IPAddress.Parse("127.0.0.50"), IPAddress.Parse("127.0.0.2")));

                Assert.Equal(new[] { "127.0.0.3 | 10 | Gi0/4 | Printer room" },
                    run.Item1.Select(r => Row(r.Switch.IP, r.Vlan, r.InterfaceName, r.InterfaceAlias)));
            }
        }
    }
}

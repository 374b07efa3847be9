using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using Xunit;

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// What the window's report tests leave out, through the Presenter, against the simulated
    /// switches that stubs/switches/start serves.
    /// </summary>
    public class SearchReportTests
    {
        [Fact]
        public void CompletesAMacAddressSearchThatFindsTheAddressNowhere()
        {
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();

                var run = TestNetwork.Run<MacAddressReportResultEventArgs>(h => network.Presenter.MacAddressReportResultReceived += h,
                    h => network.Presenter.MacAddressReportCompleted += h,
                    () => network.Presenter.RequestMacAddressReport(switches, "public", PhysicalAddress.Parse("00-11-22-33-44-55")));

                Assert.Empty(run.Item1);
                Assert.False(run.Item2.Cancelled);
                Assert.Equal(3, run.Item2.ProcessedSwitchCount);
            }
        }

        [Fact]
        public void CancelsAReportWhoseProgressWaitsForTheCancellingThread()
        {
            // The window shows progress through a call that waits for its own thread, and that
            // thread is where a click cancels the report.
            using (var network = new TestNetwork())
            {
                IList<SwitchData> switches = network.AddSimulatedSwitches();
                network.Presenter.RequestCancelReport(); // no report has run yet: nothing to cancel
                var cancelled = new TaskCompletionSource<bool>();
                network.Presenter.UpTimeReportProgressChanged += (sender, e) =>
                    cancelled.TrySetResult(Task.Run(() => network.Presenter.CancelUpTimeReport()).Wait(TimeSpan.FromSeconds(10)));

                var run = TestNetwork.Run<UpTimeReportResultEventArgs>(h => network.Presenter.UpTimeReportResultReceived += h,
                    h => network.Presenter.UpTimeReportCompleted += h,
                    () => network.Presenter.RequestUpTimeReport(switches, "public"));

                Assert.True(cancelled.Task.Result, "the cancel waited for the reply being handled");
                Assert.True(run.Item2.Cancelled);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyveBex.CiscoSwitchHealthMonitor.Tests
{
    /// <summary>
    /// A started Presenter in a fresh working directory (where it keeps Network.xml), holding the
    /// product OID file as the program's folder does.
    /// </summary>
    internal sealed class TestNetwork : IDisposable
    {
        private readonly string previousDirectory = Environment.CurrentDirectory;

        public TestNetwork(Action<Presenter> subscribe = null, bool start = true)
        {
            Directory = Path.Combine(Path.GetTempPath(), "cshm-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Directory);
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(TestNetwork).Assembly.Location), "CISCO-PRODUCTS-MIB.oid"),
                Path.Combine(Directory, "CISCO-PRODUCTS-MIB.oid"));
            Environment.CurrentDirectory = Directory;
            if (start)
                Start(subscribe);
        }

        public string Directory { get; private set; }

        public Presenter Presenter { get; private set; }

        public GroupData Root { get; private set; }

        /// <summary>Starts a new Presenter on the same working directory.</summary>
        public void Start(Action<Presenter> subscribe = null)
        {
            Presenter = new Presenter();
            Presenter.BuildTree += (sender, e) => Root = e.Root;
            if (subscribe != null)
                subscribe(Presenter);
            Presenter.Initialise();
        }

        public GroupData AddGroup(GroupData parent, string name)
        {
            Presenter.AddGroupRequest(parent, name);
            return parent.Groups.Single(group => group.Name == name);
        }

        public SwitchData AddSwitch(GroupData parent, string ip)
        {
            Presenter.AddSwitchRequest(parent, ip);
            return parent.Switches.Single(theSwitch => theSwitch.IP.ToString() == ip);
        }

        /// <summary>
        /// Adds the simulated switches that stubs/switches/start serves (and the given addresses)
        /// to the root group, with settings that talk to them.
        /// </summary>
        public IList<SwitchData> AddSimulatedSwitches(params string[] more)
        {
            Presenter.SetSettings("public", 1000, 1, 10, 500, 1, 20);
            return new[] { "127.0.0.2", "127.0.0.3", "127.0.0.4" }.Concat(more)
                .Select(ip => AddSwitch(Root, ip)).ToList();
        }

        /// <summary>
        /// Runs a report through the presenter and waits for its completion: the results it
        /// raised, and its completion event.
        /// </summary>
        public static Tuple<List<T>, ReportCompletedEventArgs> Run<T>(Action<EventHandler<T>> results,
            Action<EventHandler<ReportCompletedEventArgs>> completed, Action request)
        {
            var received = new List<T>();
            ReportCompletedEventArgs end = null;
            var done = new ManualResetEventSlim();
            results((sender, e) => { lock (received) received.Add(e); });
            completed((sender, e) => { end = e; done.Set(); });
            request();
            Wait(done, () => end);
            lock (received)
                return Tuple.Create(new List<T>(received), end);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previousDirectory;
            try
            {
                System.IO.Directory.Delete(Directory, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>Waits for an event that a report thread raises.</summary>
        public static T Wait<T>(ManualResetEventSlim done, Func<T> result, int seconds = 60)
        {
            Assert.True(done.Wait(TimeSpan.FromSeconds(seconds)), "timed out");
            return result();
        }
    }
}

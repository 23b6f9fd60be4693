/*
 * Launches a recorded .apilog through MainWindowViewModel and StandaloneStartup, then checks what
 * the launch leaves behind. WriteApilog frames three ISimulationStream calls into a file of the
 * test folder. Launch writes UBVSTestSettings.xml, calls Loaded and waits until IsStartupBusy
 * clears. The tests then read the sim dump written next to the log, the trace output of a failed
 * launch, or the CloseFired event of the hidden external post mode.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using UBVSTest;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// UBVSTest launching an .apilog on the simulator stand-in, each test in a working folder of its own.
    /// </summary>
    public class ApilogLaunchTests : WorkingFolderTest
    {
        /// <summary>
        /// Each call is one method record followed by its single argument; the sim dump later shows
        /// EndSession without its path argument.
        /// </summary>
        private string WriteApilog()
        {
            var file = Path.Combine(m_folder, "run.apilog");
            using (var stream = File.Create(file))
            {
                foreach (var call in new[] { Tuple.Create("SetMaxMoveLength", (object)2f), Tuple.Create("DebugLog", (object)"hi"), Tuple.Create("EndSession", (object)file) })
                {
                    SimulationStreamSerialization.WriteMethod(stream, typeof(ISimulationStream).GetMethod(call.Item1));
                    SimulationStreamSerialization.WriteParameters(stream, new[] { call.Item2 });
                }
            }
            return file;
        }

        private static MainWindowViewModel Launch(bool useDefaultAppDomain, params string[] args)
        {
            // DumpSimulation makes the launch write apilog + ".simDump", and UseDefaultAppDomain
            // chooses the AppDomain that StandaloneStartup is created in.
            File.WriteAllText("UBVSTestSettings.xml", "<Settings><DumpSimulation>true</DumpSimulation><UseDefaultAppDomain>" +
                useDefaultAppDomain.ToString().ToLower() + "</UseDefaultAppDomain></Settings>");
            var viewModel = new MainWindowViewModel(new StartupArgsModel(args));
            viewModel.Loaded();
            // Polls IsStartupBusy for up to 10 seconds; the assert fails if the launch has not
            // ended by then.
            Assert.True(SpinWait.SpinUntil(() => !viewModel.IsStartupBusy, 10000));
            return viewModel;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void LaunchWritesTheSimDump(bool useDefaultAppDomain)
        {
            var apilog = WriteApilog();
            var viewModel = Launch(useDefaultAppDomain, apilog);

            // StandaloneStartup derives from MarshalByRefObject, so one made in another AppDomain
            // is reached through a transparent proxy, and one in the default domain is the object
            // itself.
            Assert.Equal(!useDefaultAppDomain, RemotingServices.IsTransparentProxy(viewModel.CurrentStartup));
            Assert.Equal(new[] { "SetMaxMoveLength(2)", "DebugLog(hi)", "EndSession()" }, File.ReadAllLines(apilog + ".simDump"));
        }

        [Fact]
        public void FailedLaunchIsReportedAndEnds()
        {
            var report = new StringWriter();
            var listener = new TextWriterTraceListener(report);
            // File.OpenRead on the missing log throws; the failure must show up as the exception's
            // name in the trace output, not as a thrown exception. The finally removes the
            // listener so later tests do not write to it.
            Trace.Listeners.Add(listener);
            try
            {
                Launch(true, Path.Combine(m_folder, "missing.apilog"));
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            Assert.Contains("FileNotFoundException", report.ToString());
        }

        [Fact]
        public void ExternalPostModeClosesWhenTheLaunchEnds()
        {
            var apilog = WriteApilog();
            // Launches as short as the stand-in's: later ones, on a warm thread pool, used to end
            // before LoadApilog subscribed to WindowClosed.
            for (int i = 0; i < 5; i++)
            {
                var closed = new ManualResetEventSlim();
                // With these four arguments the launch runs in the default AppDomain and writes no
                // settings file, as the asserts below check.
                var viewModel = new MainWindowViewModel(new StartupArgsModel(new[] { apilog, "hidewindow", "post.xml", "ubvsresources.dll" }));
                viewModel.CloseFired += (s, e) => closed.Set();
                viewModel.Loaded();

                Assert.True(closed.Wait(5000));
                Assert.False(RemotingServices.IsTransparentProxy(viewModel.CurrentStartup));
            }
            Assert.False(File.Exists("UBVSTestSettings.xml"));
        }
    }
}

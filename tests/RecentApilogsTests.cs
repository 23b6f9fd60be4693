using System;
using System.IO;
using System.Linq;
using System.Threading;
using UBVSTest;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// MainWindowViewModel's recent logs and the settings it keeps in UBVSTestSettings.xml, each test in a folder of its own.
    /// </summary>
    public class RecentApilogsTests : WorkingFolderTest
    {
        /// <summary>
        /// Starts the view model as the window does; with a startup log it waits for that log's launch.
        /// </summary>
        private static MainWindowViewModel Start(params string[] args)
        {
            var viewModel = new MainWindowViewModel(new StartupArgsModel(args));
            viewModel.Loaded();
            WaitForLaunch(viewModel);
            return viewModel;
        }

        private static void WaitForLaunch(MainWindowViewModel viewModel)
        {
            Assert.True(SpinWait.SpinUntil(() => !viewModel.IsStartupBusy, 20000));
        }

        private static string[] Shown(MainWindowViewModel viewModel)
        {
            return viewModel.RecentApilogs.Select(t => t.Item1 + " " + t.Item2).ToArray();
        }

        [Fact]
        public void KeepsTheLastFiveNewestFirst()
        {
            Directory.CreateDirectory("logs");
            var logs = "a b c d e f".Split(' ').Select(n => "logs/" + n + ".apilog").ToArray();
            Array.ForEach(logs, l => File.WriteAllText(l, ""));
            Array.ForEach(logs.Take(5).ToArray(), l => Start(l).Dispose());

            using (var viewModel = Start(logs[5]))
            {
                Assert.Equal(new[] { "1 f.apilog", "2 e.apilog", "3 d.apilog", "4 c.apilog", "5 b.apilog" }, Shown(viewModel));
            }

            // LoadRecentApilogCommand's method names MessageBox, which Mono cannot load: the reload goes through
            // Loaded() and the same LoadApilog.
            File.Delete(logs[4]);
            using (var viewModel = Start(logs[2]))
            {
                Assert.Equal(new[] { "1 c.apilog", "2 f.apilog", "3 d.apilog", "4 b.apilog" }, Shown(viewModel));
            }
        }

        [Fact]
        public void SettingsPersistInTheSettingsFile()
        {
            using (var viewModel = Start())
            {
                viewModel.CreateSimDump = true;
                viewModel.UseDefaultAppDomain = true;
                WaitForLaunch(viewModel);
            }

            using (var viewModel = Start())
            {
                Assert.True(viewModel.CreateSimDump);
                Assert.True(viewModel.UseDefaultAppDomain);
            }

            // A file that holds no settings gives the defaults.
            File.WriteAllText("UBVSTestSettings.xml", "<Settings>");
            using (var viewModel = Start())
            {
                Assert.False(viewModel.CreateSimDump);
            }
        }

        [Fact]
        public void ExternalPostModeWritesNothing()
        {
            File.WriteAllText("run.apilog", "");

            using (var viewModel = Start("run.apilog", "hidewindow", "post.xml", "res.dll"))
            {
                Assert.Equal(new[] { "1 run.apilog" }, Shown(viewModel));
            }

            Assert.Equal(new[] { "run.apilog" }, Directory.GetFiles(".").Select(Path.GetFileName));
        }
    }
}

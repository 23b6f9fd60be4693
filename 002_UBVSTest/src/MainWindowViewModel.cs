/*
 * Hosts the main window's state: recent apilog history, the sim-dump option and the choice of
 * AppDomain in which a StandaloneStartup launches an apilog. The constructor loads settings,
 * prunes recent files that no longer exist and creates the startup for the selected domain. Load
 * commands record the file in the recent list, then run Launch on a background task while
 * IsStartupBusy disables both load commands. In external post mode, settings are never saved, the
 * default domain is forced and closing the launcher window raises CloseFired.
 */
namespace UBVSTest
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using Microsoft.Win32;
    using UBVS.App;
    using UBVS.App.Standalone;
    using UBVS.WpfUtils;

    public class MainWindowViewModel : ViewModelBase, IDisposable
    {
        /// <summary>
        /// Backs CreateSimDump, UseDefaultAppDomain and the recent apilog list; it is written to
        /// disk only through SaveSettingsIfAllowed.
        /// </summary>
        private readonly Settings settings;
        private StandaloneStartup defaultAppDomainStartup;
        private StandaloneStartup customAppDomainStartup;
        private AppDomain customAppDomain;
        private readonly StartupArgsModel startupArgsModel;
        private DelegateCommand loadApilogCommand;
        private DelegateCommand openInstallDirCommand;
        /// <summary>
        /// Serialises InitUBVS, which may run on the constructor's thread and on a pool thread at
        /// the same moment.
        /// </summary>
        private object syncObject = new object();
        private DelegateCommand loadRecentApilogCommand;
        private bool isBusy;
        private bool disposed;

        public MainWindowViewModel(StartupArgsModel startupArgsModel)
        {
            this.startupArgsModel = startupArgsModel;
            if (!startupArgsModel.DetectedExternalPostMode)
            {
                // In external post mode IniFiles stays null.
                IniFiles = new[]
                    {
                        new IniFileViewModel(IniFileType.UBVS),
                        new IniFileViewModel(IniFileType.CNCSIM),
                        new IniFileViewModel(IniFileType.VERIFIER)
                    };
            }

            settings = Settings.LoadOrDefault();

            RemoveMissingApilogs();

            if (startupArgsModel.DetectedExternalPostMode)
            {
                // Going through the setter also starts a background InitUBVS; the synchronous call
                // below and that task share a lock and a null check, so only one startup is built.
                // SaveSettingsIfAllowed skips the save in this mode, so the forced value is not
                // persisted.
                this.UseDefaultAppDomain = true;
            }

            this.InitUBVS();
        }

        ~MainWindowViewModel()
        {
            this.Dispose(false);
        }

        public event EventHandler CloseFired;

        public DelegateCommand LoadApilogCommand =>
            this.loadApilogCommand ?? (this.loadApilogCommand = new DelegateCommand(
                o => this.ShowLoadApilogDialog(),
                x => !this.IsStartupBusy));

        public DelegateCommand OpenInstallDirCommand =>
            this.openInstallDirCommand ?? (this.openInstallDirCommand =
                new DelegateCommand(o => this.OpenInstallDir()));

        public DelegateCommand LoadRecentApilogCommand =>
            this.loadRecentApilogCommand ?? (this.loadRecentApilogCommand = new DelegateCommand(
                o => this.LoadRecentApilog((int)o - 1),
                x => !this.IsStartupBusy));

        public IEnumerable<Tuple<int, string>> RecentApilogs =>
            this.settings.RecentAPILogs.Select((filename, index) => Tuple.Create(index + 1, Path.GetFileName(filename)));

        public void SaveSettingsIfAllowed()
        {
            if (!this.startupArgsModel.DetectedExternalPostMode)
            {
                this.settings.Save();
            }
        }

        public bool CreateSimDump
        {
            get 
            { 
                return this.settings.DumpSimulation; 
            }

            set
            {
                this.settings.DumpSimulation = value;
                this.SaveSettingsIfAllowed();

                this.OnPropertyChanged("CreateSimDump");
            }
        }

        public bool UseDefaultAppDomain
        {
            get
            {
                return this.settings.UseDefaultAppDomain;
            }

            set
            {
                this.settings.UseDefaultAppDomain = value;
                this.SaveSettingsIfAllowed();
                // Initialising the other domain's startup can be slow, so it runs off the UI
                // thread and the load commands stay disabled until the task ends, whether it
                // succeeds or fails.
                this.IsStartupBusy = true;
                Task.Run(() => this.InitUBVS()).ContinueWith(t => this.IsStartupBusy = false);
                this.OnPropertyChanged("UseDefaultAppDomain");
            }
        }

        public StandaloneStartup CurrentStartup =>
            this.UseDefaultAppDomain ? this.defaultAppDomainStartup : this.customAppDomainStartup;

        public bool IsStartupBusy
        {
            get
            {
                return this.isBusy;
            }

            set
            {
                this.isBusy = value;
                this.OnPropertyChanged("IsStartupBusy");
                // The setter can run from a ContinueWith on a pool thread, so CanExecuteChanged is
                // raised through the context to reach the UI thread.
                this.context.InvokeIfRequired(() => this.LoadApilogCommand.RaiseCanExecuteChanged());
                this.context.InvokeIfRequired(() => this.LoadRecentApilogCommand.RaiseCanExecuteChanged());
            }
        }

        public IEnumerable<IniFileViewModel> IniFiles { get; private set; }

        private void InitUBVS()
        {
            lock (this.syncObject)
            {
                if (this.UseDefaultAppDomain)
                {
                    // Each startup is created once and then reused, so switching the setting back
                    // and forth does not rebuild it.
                    if (this.defaultAppDomainStartup == null)
                    {
                        var showMessageBoxes = !this.startupArgsModel.DetectedExternalPostMode;
                        this.defaultAppDomainStartup = new StandaloneStartup(showMessageBoxes);
                    }
                }
                else
                {
                    if (this.customAppDomainStartup == null)
                    {
                        // The new domain probes for assemblies in the directory of this
                        // executable.
                        AppDomainSetup setup = new AppDomainSetup
                        {
                            ApplicationBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                        };

                        this.customAppDomain = AppDomain.CreateDomain("Dorriria Simulator AppDomain", null, setup);

                        // We don't want to unregister this handler at all - if a dependency of whatever's launched
                        // isn't available anywhere, then we want to let the user know.
                        if (this.startupArgsModel.DetectedExternalPostMode)
                        {
                            // Allow it to continue to work when forcing it to use the UBVS.resources.dll that  
                            // came with UBVS.dll by also defining a separate handler.
                            this.customAppDomain.AssemblyResolve +=
                                UbvsAssemblyResolver.AssemblyResolveWithoutUbvsResources;

                            var ubvsAssemblyPathProvider =
                                new UbvsAssemblyResolver.UbvsAssemblyPathProvider(this.startupArgsModel.PathToUbvsResourcesDll);
                            this.customAppDomain.AssemblyResolve += ubvsAssemblyPathProvider.Handler;
                        }
                        else
                        {
                            this.customAppDomain.AssemblyResolve += UbvsAssemblyResolver.AssemblyResolve;
                        }

                        // Returns a proxy to an instance living in the custom domain, so Launch
                        // calls on it run inside that domain.
                        this.customAppDomainStartup = (StandaloneStartup)this.customAppDomain.CreateInstanceAndUnwrap(
                            "UBVS", typeof(StandaloneStartup).FullName);
                    }
                }
            }
        }

        private void ShowLoadApilogDialog()
        {
            try
            {
                var ofd = new OpenFileDialog
                {
                    Filter = "Apilog files(.apilog)|*.apilog|All Files (*.*)|*.*",
                    Title = "Open Apilog"
                };

                if (ofd.ShowDialog() == true)
                {
                    this.LoadApilog(ofd.FileName);
                }
            }
            catch (Exception ex)
            {
                // With sim dumping enabled, errors are swallowed without showing a message box.
                if (!this.CreateSimDump)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void LoadRecentApilog(int index)
        {
            try
            {
                // An index past the end throws here and is reported by the catch below.
                var file = this.settings.RecentAPILogs.ElementAt(index);
                // The existence check runs only if pruning removed something. The load is refused
                // only when the chosen file itself was among the removed ones.
                if (this.RemoveMissingApilogs() && !this.settings.RecentAPILogs.Contains(file))
                {
                    throw new InvalidOperationException("Apilog was not found! Please try another");
                }

                this.LoadApilog(file);
            }
            catch (Exception ex)
            {
                if (!this.CreateSimDump)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void LoadApilog(string filename)
        {
            this.IsStartupBusy = true;
            // The file is recorded in the recent list before the launch starts, so it stays there
            // even if the launch fails.
            this.RegisterApilogLoaded(filename);
            if (this.startupArgsModel.DetectedExternalPostMode)
            {
                var launcher = new StandardUbvsFacade().GetLauncher();
                launcher.WindowClosed += (s, e) =>
                {
                    this.Close();
                };
            }

            Task
                .Run(() => this.ExecuteAction(() =>
                {
                    // With dumping on, "run.apilog" yields "run.apilog.simDump" and
                    // "run.apilog.cutDump"; with dumping off, empty strings are passed.
                    var simDumpFile = this.CreateSimDump ? filename + ".simDump" : string.Empty;
                    var cutDumpFile = this.CreateSimDump ? filename + ".cutDump" : string.Empty;
                    this.CurrentStartup.Launch(
                        filename,
                        simDumpFile,
                        cutDumpFile,
                        this.startupArgsModel.PathToSettingsXml);
                }))
                .ContinueWith(sourceTask => this.IsStartupBusy = false);
        }

        private void Close()
        {
            this.CloseFired?.Invoke(this, EventArgs.Empty);
        }

        private void RegisterApilogLoaded(string filename)
        {
            // Reloading the newest entry changes nothing and avoids a save.
            if (this.settings.RecentAPILogs.FirstOrDefault() != filename)
            {
                var recentApilogs = this.settings.RecentAPILogs.ToList();
                recentApilogs.Remove(filename);
                recentApilogs.Insert(0, filename);
                // The list is capped at five entries, most recent first. For example, loading f
                // onto [a,b,c,d,e] gives [f,a,b,c,d,e], and RemoveAt(5) drops e. Loading c instead
                // gives [c,a,b,d,e], which needs no trimming.
                if (recentApilogs.Count > 5)
                {
                    recentApilogs.RemoveAt(5);
                }

                this.settings.RecentAPILogs = recentApilogs;
                this.SaveSettingsIfAllowed();
                this.OnPropertyChanged(nameof(this.RecentApilogs));
            }
        }

        private bool RemoveMissingApilogs()
        {
            // Returns true only when at least one entry was missing and got removed, which
            // LoadRecentApilog relies on.
            if (this.settings.RecentAPILogs.Any(x => !File.Exists(x)))
            {
                this.settings.RecentAPILogs = this.settings.RecentAPILogs.Where(x => File.Exists(x));
                this.SaveSettingsIfAllowed();
                this.OnPropertyChanged(nameof(this.RecentApilogs));
                return true;
            }

            return false;
        }

        private void OpenInstallDir()
        {
            // Hands the application's directory to Process.Start, which opens it in the shell.
            System.Diagnostics.Process.Start(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location));
        }

        protected void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            // The finalizer path passes false and skips all cleanup; only the flag is set.
            if (disposing)
            {
                if (this.customAppDomainStartup != null)
                {
                    // The custom startup is a proxy into the custom domain, so it is disposed
                    // before that domain is unloaded.
                    this.customAppDomainStartup.Dispose();
                }

                if (this.customAppDomain != null)
                {
                    AppDomain.Unload(this.customAppDomain);
                }

                if (this.defaultAppDomainStartup != null)
                {
                    this.defaultAppDomainStartup.Dispose();
                }
            }

            this.disposed = true;
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Loaded()
        {
            // Meant to run once the window has loaded, so a startup apilog given on the command
            // line launches right away.
            if (startupArgsModel.StartupApilog != null)
            {
                this.LoadApilog(startupArgsModel.StartupApilog);
            }
        }
    }
}

/*
 * Sets up the WPF process: it fixes the thread culture, shows any unhandled exception in a message
 * box, registers assembly resolvers chosen from the command-line arguments, and then builds and
 * shows the main window, which may be invisible.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using UBVS.App;

namespace UBVSTest
{
    public partial class App : Application
    {
        public App()
        {
            // With the invariant culture, the float text that IniFile reads and writes on this
            // thread uses a '.' decimal point whatever the system locale is.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            this.Startup += this.App_Startup;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString());
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
            StartupArgsModel startupArgsModel = new StartupArgsModel(e.Args);
            if (startupArgsModel.DetectedExternalPostMode)
            {
                //in case we are being run via external postprocessing - we may need resources
                // from the UBVS resource assembly. This is why we need to add additional AssemblyResolver
                AppDomain.CurrentDomain.AssemblyResolve += UbvsAssemblyResolver.AssemblyResolveWithoutUbvsResources;
                // Both handlers are added to the same event. The second one takes the resources
                // DLL path from the parsed arguments.
                AppDomain.CurrentDomain.AssemblyResolve += new UbvsAssemblyResolver.UbvsAssemblyPathProvider(startupArgsModel.PathToUbvsResourcesDll).Handler;
            }
            else
            {
                AppDomain.CurrentDomain.AssemblyResolve += UbvsAssemblyResolver.AssemblyResolve;
            }

            // The same parsed arguments are passed on to the window and its view model.
            MainWindow window = new MainWindow(startupArgsModel);

            if (startupArgsModel.HideWindow)
            {
                window.ShowInTaskbar = false;
                window.WindowStyle = WindowStyle.None;
                window.Width = 0;
                window.Height = 0;
            }

            // A hidden window is still shown once, with zero size, no border and no taskbar entry,
            // before Hide is called. This creates it and raises Loaded, which MainWindow forwards
            // to its view model.
            window.Show();

            if (startupArgsModel.HideWindow)
            {
                window.Hide();
            }
        }
    }
}

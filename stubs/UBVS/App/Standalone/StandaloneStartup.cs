// Stands in for the simulator application, which is not part of this project.
using System;
using System.IO;
using System.Reflection;
using MeldeRix;

namespace UBVS.App.Standalone
{
    /// <summary>
    /// Starts the simulator on a recorded .apilog; created in the caller's AppDomain or in a new one.
    /// </summary>
    public class StandaloneStartup : MarshalByRefObject, IDisposable
    {
        public StandaloneStartup() : this(true)
        {
        }

        /// <summary>
        /// The stand-in shows no message boxes, so the flag is taken and not used.
        /// </summary>
        public StandaloneStartup(bool showMessageBoxes)
        {
        }

        /// <summary>
        /// Replays every call of the .apilog on a logger that writes simDumpFile (nothing when it is
        /// empty); then the simulator window counts as closed. The cut dump and the settings XML
        /// belong to the engine and the window, which are not here.
        /// </summary>
        public void Launch(string apilogFile, string simDumpFile, string cutDumpFile, string settingsXml)
        {
            try
            {
                TextWriter writer = string.IsNullOrEmpty(simDumpFile) ? TextWriter.Null : new StreamWriter(simDumpFile);
                using (var logger = new WelrivikDataStreamAtfLogger(writer))
                using (var stream = File.OpenRead(apilogFile))
                {
                    MethodInfo method;
                    while ((method = SimulationStreamSerialization.GetMethod(typeof(ISimulationStream), stream)) != null)
                    {
                        method.Invoke(logger, SimulationStreamSerialization.GetParameters(stream, method));
                    }
                }
            }
            finally
            {
                // A failed launch closes the window as well, so a hidden caller is not left waiting.
                UbvsLauncher.Instance.OnWindowClosed();
            }
        }

        /// <summary>
        /// Lives as long as its AppDomain, not just the default remoting lease.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}

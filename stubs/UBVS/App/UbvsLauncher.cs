// Stands in for the simulator application, which is not part of this project.
using System;

namespace UBVS.App
{
    /// <summary>
    /// The one launcher of the process; tells when a launch in this AppDomain has ended.
    /// </summary>
    public class UbvsLauncher
    {
        internal static readonly UbvsLauncher Instance = new UbvsLauncher();

        private UbvsLauncher()
        {
        }

        public event EventHandler WindowClosed;

        internal void OnWindowClosed()
        {
            WindowClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

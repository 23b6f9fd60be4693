// Stands in for the simulator application, which is not part of this project.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;

namespace UBVS.WpfUtils
{
    /// <summary>
    /// Base of the view models; uses no WPF type, so it runs anywhere.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// The synchronization context of the thread that created the view model (null when it had none).
        /// </summary>
        protected readonly SynchronizationContext context = SynchronizationContext.Current;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Runs the action; an exception it throws is reported to the trace output and not rethrown.
        /// </summary>
        protected void ExecuteAction(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.ToString());
            }
        }
    }

    public static class SynchronizationContextExtensions
    {
        /// <summary>
        /// Runs the action on the context's thread: at once when there is no context or it is the
        /// current one, otherwise synchronously through it.
        /// </summary>
        public static void InvokeIfRequired(this SynchronizationContext context, Action action)
        {
            if (context == null || context == SynchronizationContext.Current)
            {
                action();
            }
            else
            {
                context.Send(o => action(), null);
            }
        }
    }
}

using System;

namespace MeldeRix
{
    /// <summary>
    /// Base of the simulations; disposing runs Dispose(true) once through the derived classes.
    /// </summary>
    public abstract class SimStreamRefineNotifier : IDisposable
    {
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public interface IRedrawRequiredNotifier
    {
        event EventHandler RedrawRequired;
    }

    public interface ISimulation
    {
    }

    /// <summary>
    /// Handed to a simulation by its owner, who is told about expensive computations.
    /// </summary>
    public interface IExpensiveComputationHandler
    {
    }

    /// <summary>
    /// Runs an action on the thread it belongs to: directly when already there, else through that
    /// thread.
    /// </summary>
    public interface IDispatcher
    {
        void InvokeIfRequired(Action action);
    }

    public class NodeIdEventArgs : EventArgs
    {
    }

    public class Bookmark
    {
    }
}

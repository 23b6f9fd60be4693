using System;

namespace MeldeRix
{
    /// <summary>
    /// Base of the calculators that walk the operations of a session in the background.
    /// </summary>
    public abstract class AsyncOperationWalker<TOp, TMove> : IDisposable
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
}

using System;
using System.Threading;

namespace MeldeRix
{
    /// <summary>
    /// Reentrant lock: the thread that holds it may enter again, every other thread has to wait.
    /// </summary>
    public class CriticalSection : IDisposable
    {
        private readonly object m_lock = new object();

        /// <summary>
        /// Enters without waiting; returns whether the lock is now held.
        /// </summary>
        public bool TryEnter()
        {
            return Monitor.TryEnter(m_lock);
        }

        public void Leave()
        {
            Monitor.Exit(m_lock);
        }

        /// <summary>
        /// A monitor holds no resource, so nothing is released.
        /// </summary>
        public void Dispose()
        {
        }
    }
}

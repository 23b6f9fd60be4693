using System;
using System.Threading;

namespace MeldeRix.Util
{
    /// <summary>
    /// Holds the monitor of an object from construction until Dispose, for use in a using block.
    /// </summary>
    public class Lock : IDisposable
    {
        private object m_lockObject;

        public Lock(object lockObject)
        {
            Monitor.Enter(lockObject);
            m_lockObject = lockObject;
        }

        /// <summary>
        /// Releases the monitor; a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_lockObject != null)
            {
                Monitor.Exit(m_lockObject);
                m_lockObject = null;
            }
        }
    }
}

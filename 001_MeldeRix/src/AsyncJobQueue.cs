/*
 * Runs a handler for each queued item, in enqueue order, on a single background thread that
 * EnqueueItem starts when none is running. m_items is both the queue and the monitor that guards
 * it, the thread reference and the keep-running flag. When the worker finds the queue empty, it
 * sets FinishedAllJobs. If the flag is unset, it also clears m_thread and exits, so the next
 * enqueue starts a fresh thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace MeldeRix.Util
{
    /// <summary>
    /// Runs queued jobs one after another on a background thread. The thread ends when the queue
    /// runs empty, unless KeepBackgroundThreadRunning is set.
    /// </summary>
    public class AsyncJobQueue<T>
    {
        private readonly EventHandler<T> m_processItem;
        private readonly Queue<T> m_items = new Queue<T>();
        private readonly ManualResetEvent m_finishedAllJobs = new ManualResetEvent(true);
        private Thread m_thread;
        private bool m_keepBackgroundThreadRunning;

        public AsyncJobQueue(EventHandler<T> processItem)
        {
            m_processItem = processItem;
        }

        public bool KeepBackgroundThreadRunning
        {
            get { lock (m_items) return m_keepBackgroundThreadRunning; }
            set
            {
                lock (m_items)
                {
                    m_keepBackgroundThreadRunning = value;
                    // PulseAll wakes a worker blocked in Run, so it re-checks the flag and exits
                    // if the flag was cleared while the queue is empty.
                    Monitor.PulseAll(m_items);
                }
            }
        }

        /// <summary>
        /// Set while no job is queued or running.
        /// </summary>
        public WaitHandle FinishedAllJobs { get { return m_finishedAllJobs; } }

        public void EnqueueItem(T item)
        {
            lock (m_items)
            {
                m_items.Enqueue(item);
                // Reset inside the lock, before the worker can take the item, so the handle stays
                // unset until the worker later finds the queue empty again.
                m_finishedAllJobs.Reset();
                if (m_thread == null)
                {
                    m_thread = new Thread(Run) { IsBackground = true };
                    m_thread.Start();
                }
                // Only matters when a kept-alive worker is waiting in Monitor.Wait; a newly
                // started thread finds the item without it.
                Monitor.PulseAll(m_items);
            }
        }

        private void Run()
        {
            while (true)
            {
                T item;
                lock (m_items)
                {
                    while (m_items.Count == 0)
                    {
                        m_finishedAllJobs.Set();
                        if (!m_keepBackgroundThreadRunning)
                        {
                            // Cleared under the same lock as EnqueueItem's null check, so an item
                            // enqueued after this exit starts a new thread.
                            m_thread = null;
                            return;
                        }
                        Monitor.Wait(m_items);
                    }
                    item = m_items.Dequeue();
                }
                // The handler runs outside the lock, so items can be enqueued while a job runs;
                // the queue itself is passed as sender.
                m_processItem(this, item);
            }
        }
    }
}

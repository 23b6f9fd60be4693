/*
 * Runs a forced full garbage collection as a job on a static asynchronous queue, then logs
 * whatever the instance tracker still lists. BeginFullGarbageCollection only enqueues and returns.
 * Wait blocks until the queue signals that all of its jobs are finished.
 */
using System;
using MeldeRix.Util;
using System.Runtime.CompilerServices;
namespace MeldeRix
{
    public class MemoryManagement
    {
        private static AsyncJobQueue<Action> queue = new AsyncJobQueue<Action>(OnProcessItem);

        public static void BeginFullGarbageCollection()
        {
            DebugWin.WriteLine("Registered Cleanup");
            queue.EnqueueItem(FullGarbageCollection);
        }

        public static void Wait()
        {
            queue.FinishedAllJobs.WaitOne();
        }
        private MemoryManagement() {}


        private static void OnProcessItem(object _, Action action)
        {
            action();
        }

        private static void FullGarbageCollection()
        {
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            // Waiting for pending finalizers means the tracker is read only after they have run.
            GC.WaitForPendingFinalizers();
            string leakedObjects = InstanceTracker.ToString(false);
            // An empty tracker string is taken to mean every tracked object was freed.
            if (string.IsNullOrEmpty(leakedObjects))
            {
                DebugWin.WriteLine("All tracked managed memory has been freed");
            }
            else
            {
                DebugWin.WriteLine("Memory leak detected: Still referenced objects: " + Environment.NewLine + leakedObjects);
            }
        }
    }
}

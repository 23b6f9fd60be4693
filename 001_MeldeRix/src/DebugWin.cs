using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace MeldeRix.Util
{
    /// <summary>
    /// Debug output, written to the trace listeners.
    /// </summary>
    public static class DebugWin
    {
        public static void WriteLine(string text)
        {
            Trace.WriteLine(text);
        }
    }

    /// <summary>
    /// Keeps weak references to tracked instances, so that leaks can be listed after a full
    /// collection.
    /// </summary>
    public static class InstanceTracker
    {
        private static readonly List<WeakReference> s_instances = new List<WeakReference>();

        public static void Track(object instance)
        {
            lock (s_instances)
                s_instances.Add(new WeakReference(instance));
        }

        /// <summary>
        /// One line per tracked instance still alive, with its type; with clear, the list of
        /// tracked instances is emptied afterwards.
        /// </summary>
        public static string ToString(bool clear)
        {
            lock (s_instances)
            {
                string alive = string.Join(Environment.NewLine, s_instances.Select(w => w.Target).Where(o => o != null).Select(o => o.GetType().FullName));
                if (clear)
                    s_instances.Clear();
                return alive;
            }
        }
    }
}

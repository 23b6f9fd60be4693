using System;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace MeldeRix
{
    /// <summary>
    /// Time spent in a named scope, summed over every time it was entered.
    /// </summary>
    public class ProfilingScopeInfo
    {
        private readonly Stopwatch m_stopwatch = new Stopwatch();

        public TimeSpan Elapsed { get { return m_stopwatch.Elapsed; } }

        public bool IsEntered { get { return m_stopwatch.IsRunning; } }

        internal void Enter()
        {
            m_stopwatch.Start();
        }

        public void Leave()
        {
            m_stopwatch.Stop();
        }
    }

    public static class PerformanceProfiler
    {
        private static readonly ConcurrentDictionary<string, ProfilingScopeInfo> s_scopes = new ConcurrentDictionary<string, ProfilingScopeInfo>();

        /// <summary>
        /// Enters the scope of that name, created on first use, and returns it to be left.
        /// </summary>
        public static ProfilingScopeInfo ByName(string name)
        {
            ProfilingScopeInfo scope = s_scopes.GetOrAdd(name, n => new ProfilingScopeInfo());
            scope.Enter();
            return scope;
        }
    }
}

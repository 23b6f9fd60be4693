/*
 * Wraps a named profiling scope so that disposing this object, as at the end of a using block,
 * leaves that scope.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
	public class AutoPerformanceProfilerScope : IDisposable
	{
		private ProfilingScopeInfo m_scope;

		public AutoPerformanceProfilerScope(string name)
		{
			m_scope = PerformanceProfiler.ByName(name);
		}

		private void LeaveScopeOnFinalize()
		{
			m_scope.Leave();
		}

		private void LeaveScopeOnDispose() => m_scope.Leave();

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Either branch calls Leave on the same stored scope.
			if (disposing)
			{
				LeaveScopeOnDispose();
			}
			else
			{
				LeaveScopeOnFinalize();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Skips finalization once the scope has been left.
			GC.SuppressFinalize(this);
		}
	}
}

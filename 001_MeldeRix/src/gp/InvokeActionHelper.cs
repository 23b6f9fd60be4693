/*
 * Internal holder of a native action and a simulation; Initialize does nothing, and disposing
 * releases only the native action, leaving the simulation untouched.
 */
namespace MeldeRix.gp;

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal class InvokeActionHelper : IDisposable
{
	private readonly NativeAction m_nativeAction;

	private Simulation m_simulation;

	public void Initialize()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			m_nativeAction.Dispose();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}

/*
 * Releases an owned native pointer wrapper on disposal; the public Dispose routes through the
 * virtual overload with disposing set to true.
 */
using global::System;
using global::System.Runtime.ExceptionServices;
using global::System.Runtime.InteropServices;

namespace MeldeRix
{
	public class VideoSampleRequestWrapper : IDisposable
	{
		private readonly NativePointerWrapper m_native;

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					// The finally block still runs after this return, so the native wrapper is
					// disposed only when disposing is true.
					return;
				}
				finally
				{
					m_native.Dispose();
				}
			}
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}
	}
}

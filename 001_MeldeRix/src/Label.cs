/*
 * Carries one label's 2D bounding box, text, type and a native measurement handle, and on explicit
 * disposal it releases that handle.
 */
using System;

namespace MeldeRix
{
	public class Label : IDisposable
	{
		public BoundingBoxf2D BoundingBox;

		public string Text;

		public LabelType Type;

		public readonly NativeHandle Measurement;

		private SimulationPosition m_simulationPosition;

		public void Reset()
		{
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// The handle is disposed only on explicit Dispose(); the finalizer path leaves it to
			// its own finalization.
			if (disposing)
			{
				this.Measurement.Dispose();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}

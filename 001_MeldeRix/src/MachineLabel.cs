/*
 * Abstract label whose subclasses supply cell text through GetText, holding a pipeline access
 * handle, a label table, a connector and a set of reference points. Dispose releases them in the
 * reverse of their declared order: reference points, then connector, table and pipeline access.
 */
namespace MeldeRix;

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public abstract partial class MachineLabel : IMachineLabel, IDisposable
{
	private readonly RenderingPipelineAccessHandle m_pipelineAccess;

	private readonly LabelTable m_table;

	private readonly LabelConnector m_connector;

	private System.Collections.Generic.IEnumerable<MachineLabelRefPoint> m_refPoints;

	public abstract string GetText(int row, int column);

	/// <summary>
	/// Disposes the reference points and drops them.
	/// </summary>
	private void ReleaseManagedResources()
	{
		if (m_refPoints != null)
		{
			foreach (MachineLabelRefPoint refPoint in m_refPoints)
			{
				// Null entries in the sequence are skipped rather than throwing.
				refPoint?.Dispose();
			}
		}
		// Clearing the field keeps a repeated Dispose call from disposing the same points again.
		m_refPoints = null;
	}

	/// <summary>
	/// The label holds no native memory of its own, so there is nothing to release.
	/// </summary>
	private void ReleaseNativeResources()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			// Each nested finally runs the next release even if the one before it throws, so the
			// pipeline access handle is always reached.
			try
			{
				ReleaseManagedResources();
			}
			finally
			{
				try
				{
					m_connector.Dispose();
				}
				finally
				{
					try
					{
						m_table.Dispose();
					}
					finally
					{
						m_pipelineAccess.Dispose();
					}
				}
			}
			return;
		}
		ReleaseNativeResources();
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}

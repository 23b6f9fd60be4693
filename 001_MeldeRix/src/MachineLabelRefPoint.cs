/*
 * Reference point tied to a scene node, storing a node name, a position relative to that node and
 * a world position; Prepare does nothing, and disposing releases only the node.
 */
namespace MeldeRix;

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public class MachineLabelRefPoint : IDisposable
{
	private readonly SceneNode m_node;

	private Vectorf m_positionRelativeToNode;

	private string m_nodeName;

	private Vectorf m_worldPosition;

	public void Prepare()
	{
	}

	[HandleProcessCorruptedStateExceptions]
	protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
	{
		if (disposing)
		{
			m_node.Dispose();
		}
	}

	public void Dispose()
	{
		Dispose(disposing: true);
		GC.SuppressFinalize(this);
	}
}

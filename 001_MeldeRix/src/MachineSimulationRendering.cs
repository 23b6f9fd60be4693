/*
 * Draws a machine simulation. Bounding-box queries go to the simulation, or take the base
 * wireframe and toolpath boxes and move them through the two transforms given at construction.
 * Disposal is a chain in which each release sits in a finally, so a throw in one step does not
 * skip the later ones. The finalizer path frees only the native blocks.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using MeldeRix.Util;
using mwCNCSimVisualization;

namespace MeldeRix
{
	public partial class MachineSimulationRendering : SimulationRendering, ISmartMeasureProvider
	{
		private TransformationMatrixManaged m_additionalGeometriesTransform;
		private TransformationMatrixManaged m_toolpathTransform;
		private TransformationMatrixManaged m_cachedToolTransform;
		private TransformationMatrixManaged m_cachedStockTransform;
		private MachineSimulation m_simulation;
		private LinkedList<RenderableNode> m_renderableNodes;
		private BackPlotter m_backplotter;
		private ToolpathRendering m_toolpathComponent;
		private SectionPlaneRendering m_sectionPlaneComponent;
		private WireframeRendering m_wireframeComponent;
		private bool isFirstDraw;
		private bool m_updateVisualsRequired;
		private bool m_viewModelSynchronized;
		private object m_nodesLock;
		private readonly MachineViewModel m_viewModel;
		private readonly EngineListener m_engineListener;
		/// <summary>
		/// These native blocks are raw pointers; ReleaseNativeResources frees each one that is set
		/// and then nulls it.
		/// </summary>
		private unsafe misc.StorageBlock09* m_exceptionHandler;
		private unsafe misc.StorageBlock20* m_invalidator;
		private readonly TreeSyncCallbackHandle m_treeSyncCallback;
		private unsafe misc.StorageBlock14* m_invokeHandler;
		private readonly RenderingPipelineAccessHandle m_renderingPipelineAccess;
		private unsafe OpenGLContextState* m_pOpenGLContextState;
		private IMachineDisplayAttributes m_machineRenderAdapter;
		private SmartMeasureRenderingComponent m_smartMeasureRenderingComponent;
		private CNCSimSmartMeasureAccess m_smartMeasureAccess;

		/// <summary>
		/// Only the managed references, the node list, its lock and the two handles are set here.
		/// Components and native pointers stay null, which the release methods allow because they
		/// check each one.
		/// </summary>
		public MachineSimulationRendering(MachineSimulation simulation, MachineViewModel viewModel, EngineListener engineListener, BackPlotter backplotter, TransformationMatrixManaged additionalGeometriesTransform, TransformationMatrixManaged toolpathTransform)
			: base(simulation.SimulationData)
		{
			m_simulation = simulation;
			m_viewModel = viewModel;
			m_engineListener = engineListener;
			m_backplotter = backplotter;
			m_additionalGeometriesTransform = additionalGeometriesTransform;
			m_toolpathTransform = toolpathTransform;
			m_renderableNodes = new LinkedList<RenderableNode>();
			m_nodesLock = new object();
			m_treeSyncCallback = new TreeSyncCallbackHandle();
			m_renderingPipelineAccess = new RenderingPipelineAccessHandle();
		}

		/// <summary>
		/// No smart measure label handler is kept here, so this is null.
		/// </summary>
		public ISmartMeasureLabelHandler SmartMeasureLabelHandler
		{
			get { return null; }
		}

		public override IEnumerable<BackPlotter> BackPlotters
		{
			get {
				// A new one-element list is built on every call, so callers cannot change the
				// stored backplotter field through it.
				List<BackPlotter> result = new List<BackPlotter>(1);
				result.Add(m_backplotter);
				return result;
			}
		}

		protected override BoundingBoxf GetSimulationBoundingBox(SimulationBoundingBoxType bboxType)
		{
			return m_simulation.GetBoundingBox(bboxType);
		}

		protected override BoundingBoxf GetWireframeBoundingBox(bool visibleOnly)
		{
			BoundingBoxf bb = base.GetWireframeBoundingBox(visibleOnly);
			// With no additional-geometries transform, or no base box, the base result is returned
			// unchanged.
			if (bb != null && m_additionalGeometriesTransform != null)
			{
				bb = TransformBoundingBox(bb, m_additionalGeometriesTransform);
			}
			return bb;
		}

		protected override BoundingBoxf GetToolpathBoundingBox(bool visibleOnly)
		{
			BoundingBoxf bb = base.GetToolpathBoundingBox(visibleOnly);
			// A null toolpath box is passed through as null rather than transformed.
			if (bb != null)
			{
				bb = TransformBoundingBox(bb, m_toolpathTransform);
			}
			return bb;
		}

		/// <summary>
		/// The box around all eight transformed corners, so a rotated box is still enclosed.
		/// </summary>
		private static BoundingBoxf TransformBoundingBox(BoundingBoxf bb, TransformationMatrixManaged transform)
		{
			BoundingBoxCalculator calculator = new BoundingBoxCalculator();
			// Example: for a box from (0,0,0) to (1,1,0) turned 45 degrees about Z, the corners go
			// to about (0,0), (0.71,0.71), (-0.71,0.71) and (0,1.41). The result therefore spans x
			// from -0.71 to 0.71 and y from 0 to 1.41, with z at 0.
			foreach (float x in new[] { bb.LowerLeft.X, bb.UpperRight.X })
				foreach (float y in new[] { bb.LowerLeft.Y, bb.UpperRight.Y })
					foreach (float z in new[] { bb.LowerLeft.Z, bb.UpperRight.Z })
					{
						Vectorf corner = new Vectorf(x, y, z).TransformedPoint(transform);
						calculator.Add(new BoundingBoxf(corner, corner));
					}
			return calculator.BoundingBox;
		}

		private unsafe void InvokeHandler_BeginInvoke(mwCNCSimVisualization.mwMachineTreeViewModel* treeViewModel, misc.StorageBlock13* actionHandler)
		{
			// The native action handler is wrapped with the simulation, and its Run is passed to
			// the simulation thread dispatcher's InvokeIfRequired.
			InvokeActionHelper helper = new InvokeActionHelper(actionHandler, m_simulation);
			m_simulation.SimulationThreadDispatcher.InvokeIfRequired(helper.Run);
		}

		/// <summary>
		/// Releases the smart measure, backplotter, component and node objects, then the native
		/// resources, which are released even if a managed release throws.
		/// </summary>
		private void ReleaseManagedResources()
		{
			try
			{
				m_smartMeasureRenderingComponent?.Dispose();
				m_smartMeasureRenderingComponent = null;
				m_smartMeasureAccess?.Dispose();
				m_smartMeasureAccess = null;
				m_backplotter?.Dispose();
				m_backplotter = null;
				m_toolpathComponent?.Dispose();
				m_sectionPlaneComponent?.Dispose();
				m_wireframeComponent?.Dispose();
				// The node lock is held while disposing and clearing, so code taking the same lock
				// cannot change the list mid-loop.
				lock (m_nodesLock)
				{
					foreach (RenderableNode node in m_renderableNodes)
					{
						node?.Dispose();
					}
					m_renderableNodes.Clear();
				}
			}
			finally
			{
				ReleaseNativeResources();
			}
		}

		/// <summary>
		/// Destroys and frees each native block that is set and nulls its pointer, so a second
		/// call does nothing.
		/// </summary>
		private unsafe void ReleaseNativeResources()
		{
			if (m_exceptionHandler != null)
			{
				global::Module1.ahuz(m_exceptionHandler);
				global::Module1.delete(m_exceptionHandler, 16ul);
				m_exceptionHandler = null;
			}
			if (m_invalidator != null)
			{
				global::Module1.ahuf(m_invalidator);
				global::Module1.delete(m_invalidator, 16ul);
				m_invalidator = null;
			}
			if (m_invokeHandler != null)
			{
				global::Module1.ahun(m_invokeHandler);
				global::Module1.delete(m_invokeHandler, 16ul);
				m_invokeHandler = null;
			}
			if (m_pOpenGLContextState != null)
			{
				global::Module1.delete(m_pOpenGLContextState, 280ul);
				m_pOpenGLContextState = null;
			}
		}

		/// <summary>
		/// This attribute lets this method catch corrupted-state exceptions that native code may
		/// raise during release.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// When called from Dispose, the managed objects are released in this order: managed
			// resources, base, pipeline access, tree sync callback, engine listener, view model.
			// Each later step runs even if an earlier one throws.
			if (disposing)
			{
				try
				{
					ReleaseManagedResources();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						try
						{
							m_renderingPipelineAccess.Dispose();
						}
						finally
						{
							try
							{
								m_treeSyncCallback.Dispose();
							}
							finally
							{
								try
								{
									m_engineListener.Dispose();
								}
								finally
								{
									m_viewModel.Dispose();
								}
							}
						}
					}
				}
			}
			else
			{
				// When called from the finalizer, other managed objects may already be finalized,
				// so only the native blocks are freed before the base runs.
				try
				{
					ReleaseNativeResources();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}

/*
 * Holds the rendering side of an IOF simulation. The constructor takes the simulation, view model,
 * engine listener and back-plotter map, creates empty toolpath and node collections and six native
 * handle wrappers, and subscribes to three events. Those event handlers only set flags: a redraw
 * request sets m_updateVisualsRequired, and a combined operation clears m_prepareForDrawingEnabled
 * from its start until its end. Teardown goes through Dispose(true). It first releases the managed
 * components and unsubscribes in DestructorLogic, then calls the base class, then releases each
 * handle, the engine listener and the view model in a fixed order. The object therefore disposes
 * several things its caller handed to it.
 */
using MeldeRix.Collections;
using MeldeRix.Util;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System;

namespace MeldeRix
{
    public unsafe partial class IOFSimulationRendering : SimulationRendering, ISmartMeasureProvider
    {
        IOFSimulation m_simulation;
        readonly MachineViewModel m_viewModel;
        IMachineDisplayAttributes m_machineRenderAdapter;
        SectionPlaneRendering m_sectionPlaneComponent;

        LinkedList<RenderableNode> m_renderableNodes;
        /// <summary>
        /// Guards m_renderableNodes; DestructorLogic takes it before disposing and clearing the
        /// nodes.
        /// </summary>
        object m_nodesLock;

        readonly EngineListener m_engineListener;

        readonly ExceptionHandlerHandle m_exceptionHandler;
        readonly InvokeHandlerHandle m_invokeHandler;
        readonly WindowInvalidatorHandle m_windowInvalidator;
        readonly TreeSyncCallbackHandle m_treeSyncCallback;
        readonly RenderingPipelineAccessHandle m_renderingPipelineAccess;

        /// <summary>
        /// Set to true whenever the simulation settings raise RedrawRequired.
        /// </summary>
        bool m_updateVisualsRequired;
        bool m_viewModelSynchronized;
        /// <summary>
        /// False from CombinedOperationStarting until CombinedOperationEnded; as a bool field it
        /// also starts false until the first combined operation ends.
        /// </summary>
        bool m_prepareForDrawingEnabled;
        readonly OpenGLContextStateHandle m_pOpenGLContextState;

        /// <summary>
        /// Supplied by the constructor's caller but disposed in DestructorLogic, so the caller must
        /// not keep using these back-plotters after this object is disposed.
        /// </summary>
        Dictionary<ArmOrTurretStockPair, BackPlotter> m_backplotters;
        /// <summary>
        /// Created empty here; every non-null entry is disposed on teardown.
        /// </summary>
        Dictionary<ArmOrTurretStockPair, ToolpathRendering> m_toolpathComponents;
        Dictionary<string, TransformationMatrixManaged> m_cachedStockTransforms;
        TransformationMatrixManaged m_cachedToolTransform;

        SmartMeasureRenderingComponent m_smartMeasureRenderingComponent;
        CNCSimSmartMeasureAccess m_smartMeasureAccess;

        /// <summary>
        /// Subscribes to three events on the simulation and its settings; DestructorLogic removes
        /// the same three handlers, so the simulation no longer references this object through them
        /// after disposal.
        /// </summary>
        public IOFSimulationRendering(IOFSimulation simulation, MachineViewModel viewModel, EngineListener engineListener, Dictionary<ArmOrTurretStockPair, BackPlotter> backplotters)
            : base(simulation.SimulationData)
        {
            m_simulation = simulation;
            m_viewModel = viewModel;
            m_engineListener = engineListener;
            m_backplotters = backplotters;
            m_toolpathComponents = new Dictionary<ArmOrTurretStockPair, ToolpathRendering>();
            m_renderableNodes = new LinkedList<RenderableNode>();
            m_nodesLock = new object();
            m_exceptionHandler = new ExceptionHandlerHandle();
            m_invokeHandler = new InvokeHandlerHandle();
            m_windowInvalidator = new WindowInvalidatorHandle();
            m_treeSyncCallback = new TreeSyncCallbackHandle();
            m_renderingPipelineAccess = new RenderingPipelineAccessHandle();
            m_pOpenGLContextState = new OpenGLContextStateHandle();
            m_simulation.CombinedOperationStarting += Simulation_CombinedOperationStarting;
            m_simulation.CombinedOperationEnded += Simulation_CombinedOperationEnded;
            m_simulation.SimulationData.Settings.RedrawRequired += SimulationSettings_RedrawRequired;
        }

        /// <summary>
        /// No smart measure label handler is kept here, so this is null.
        /// </summary>
        public ISmartMeasureLabelHandler SmartMeasureLabelHandler
        {
            get { return null; }
        }

        /// <summary>
        /// Disposes the smart-measure access only when the smart-measure rendering component is
        /// non-null. Null entries in both dictionaries and in the node list are skipped, and the
        /// node list is emptied inside the lock once its nodes are disposed.
        /// </summary>
        void DestructorLogic()
        {
            if (m_smartMeasureRenderingComponent != null)
            {
                m_smartMeasureRenderingComponent.Dispose();
                m_smartMeasureRenderingComponent = null;
                m_smartMeasureAccess?.Dispose();
                m_smartMeasureAccess = null;
            }
            foreach (var toolpathComponent in m_toolpathComponents.Values)
            {
                toolpathComponent?.Dispose();
            }
            foreach (BackPlotter backPlotterComponent in m_backplotters.Values)
            {
                backPlotterComponent?.Dispose();
            }
            lock (m_nodesLock)
            {
                foreach (RenderableNode node in m_renderableNodes)
                {
                    node?.Dispose();
                }
                m_renderableNodes.Clear();
            }
            m_simulation.CombinedOperationStarting -= Simulation_CombinedOperationStarting;
            m_simulation.CombinedOperationEnded -= Simulation_CombinedOperationEnded;
            m_simulation.SimulationData.Settings.RedrawRequired -= SimulationSettings_RedrawRequired;
        }

        protected override BoundingBoxf GetSimulationBoundingBox(SimulationBoundingBoxType bboxType)
        {
            return m_simulation.GetBoundingBox(bboxType);
        }

        /// <summary>
        /// Returns the dictionary's live value collection, not a copy, so later changes to
        /// m_backplotters show through to whoever holds the result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<BackPlotter> BackPlotters
        {
            get
            {
                return m_backplotters.Values;
            }
        }

        void SimulationSettings_RedrawRequired(object sender, System.EventArgs args)
        {
            m_updateVisualsRequired = true;
        }

        void Simulation_CombinedOperationStarting(object sender, System.EventArgs args)
        {
            m_prepareForDrawingEnabled = false;
        }

        void Simulation_CombinedOperationEnded(object sender, System.EventArgs args)
        {
            m_prepareForDrawingEnabled = true;
        }

        /// <summary>
        /// Returns null when GetStockTransform yields null for stockId; otherwise returns the
        /// Inverted() result of that transform.
        /// </summary>
        protected override TransformationMatrixManaged GetStockFocusTransform(string stockId)
        {
            var stockTransform = GetStockTransform(stockId);
            return stockTransform != null ? stockTransform.Inverted() : null;
        }

        /// <summary>
        /// Each release sits in the finally of the one before, so a throw from one step still lets
        /// every later step run. If several steps throw, the last exception propagates, because a
        /// throw inside a finally replaces the pending one. Order: DestructorLogic,
        /// base.Dispose(true), the OpenGL context state, pipeline access, tree sync callback,
        /// window invalidator, invoke handler and exception handler handles, then the engine
        /// listener and lastly the view model.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DestructorLogic();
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
                            m_pOpenGLContextState.Dispose();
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
                                        m_windowInvalidator.Dispose();
                                    }
                                    finally
                                    {
                                        try
                                        {
                                            m_invokeHandler.Dispose();
                                        }
                                        finally
                                        {
                                            try
                                            {
                                                m_exceptionHandler.Dispose();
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
                        }
                    }
                }
            }
            else
            {
                // On the non-disposing path only the base class is told to release; managed
                // members and handles are left untouched.
                base.Dispose(false);
            }
        }
    }

    /// <summary>
    /// Carries no state, only the delegate type Managed, which takes a native
    /// mwMachineTreeViewModel pointer.
    /// </summary>
    internal class MachineTreeViewCallbacks
    {
        public MachineTreeViewCallbacks()
        {
        }

        public unsafe delegate void Managed(mwCNCSimVisualization.mwMachineTreeViewModel* viewModel);
    }

    /// <summary>
    /// Carries no state, only the parameterless delegate type Managed.
    /// </summary>
    internal class VoidCallbacks
    {
        public VoidCallbacks()
        {
        }

        public delegate void Managed();
    }
}

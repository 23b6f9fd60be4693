/*
 * Part of the rendering side of a verification simulation. It keeps the rendering components and a
 * backplotter, and it subscribes to the simulation's reset events when constructed. Before a
 * reset, it deletes any smart measure rendering component under a lock. After a reset, it clears
 * the cached simulation position and rotation matrix. Cleanup runs only from Dispose(true): it
 * unsubscribes both handlers, disposes the backplotter and deletes the smart measure under the
 * same lock.
 */
using Matrix4d = OpenTK.Matrix4d;
using System.Collections.Generic;
using MeldeRix.Util;
using Point4d = OpenTK.Vector4d;
using Point3d = OpenTK.Vector3d;
using Vector3d = OpenTK.Vector3d;
using Vector3f = OpenTK.Vector3;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    public partial class VerificationSimulationRendering : SimulationRendering, ISmartMeasureProvider
    {
        VerificationSimulation m_simulation;
        StockRendering m_stockComponent;
        ToolRendering m_toolComponent;
        StockRelatedObjectRendering m_fixtureComponent;

        BackPlotter m_backplotter;
        ToolpathRendering m_toolpathComponent;
        SectionPlaneRendering m_sectionPlaneComponent;
        WireframeRendering m_wireframeComponent;
        StockCompareStlMeshRendering m_stockCompareRendering;

        SimulationPosition m_previousSimulationPosition;
        TransformationMatrixManaged m_cachedRotationMatrix;

        public VerificationSimulationRendering(VerificationSimulation simulation, BackPlotter backplotter)
            : base(simulation.SimulationData)
        {
            m_simulation = simulation;
            m_backplotter = backplotter;
            // The lock object is created before the handlers are attached, because the
            // before-reset handler locks on it.
            m_smartMeasureInstanceLock = new object();
            // These subscriptions let the simulation hold a reference to this object until Cleanup
            // removes them.
            m_simulation.BeforeResetSimulation += Simulation_BeforeResetSimulation;
            m_simulation.AfterResetSimulation += Simulation_AfterResetSimulation;
        }

        #region BackPlotter

        public override IEnumerable<BackPlotter> BackPlotters
        {
            get
            {
                // A new one-element list is built on each access. It holds the backplotter field
                // as it is, including null after Cleanup.
                List<BackPlotter> backPlotters = new List<BackPlotter>(1);
                backPlotters.Add(m_backplotter);
                return backPlotters;
            }
        }
        #endregion // BackPlotter

        #region SmartMeasure
        object m_smartMeasureInstanceLock;
        SmartMeasureRenderingComponent m_smartMeasureRenderingComponent;
        StandaloneSmartMeasureAccess m_smartMeasureAccess;
        bool m_requiresSmartMeasure;

        /// <summary>
        /// No smart measure label handler is kept here, so this is null.
        /// </summary>
        public ISmartMeasureLabelHandler SmartMeasureLabelHandler
        {
            get { return null; }
        }

        /// <summary>
        /// Precondition: the component is not null. Both callers check this while holding
        /// m_smartMeasureInstanceLock.
        /// </summary>
        void DeleteSmartMeasure()
        {
            m_smartMeasureRenderingComponent.Dispose();
            m_smartMeasureRenderingComponent = null;
            m_smartMeasureAccess = null;
        }
        #endregion // SmartMeasure

        /// <summary>
        /// The smart measure refers to the stock being reset, so it is deleted first.
        /// </summary>
        void Simulation_BeforeResetSimulation(object sender, System.EventArgs args)
        {
            // The null check and the deletion share the lock, so a reset and Cleanup on different
            // threads cannot dispose the same component twice.
            lock (this.m_smartMeasureInstanceLock)
            {
                if (m_smartMeasureRenderingComponent != null)
                    DeleteSmartMeasure();
            }
        }

        /// <summary>
        /// The cached position and rotation belong to the simulation before the reset.
        /// </summary>
        void Simulation_AfterResetSimulation(object sender, System.EventArgs args)
        {
            // Unlike the before-reset handler, this takes no lock.
            m_previousSimulationPosition = null;
            m_cachedRotationMatrix = null;
        }

        Optional<int> m_prevVisibilityHash = new Optional<int>();

        #region Clean Up
        void Cleanup()
        {
            // Handlers are removed first, so later resets no longer reach this object.
            this.m_simulation.BeforeResetSimulation -= Simulation_BeforeResetSimulation;
            this.m_simulation.AfterResetSimulation -= Simulation_AfterResetSimulation;

            // The field is cleared after disposal, so a second Cleanup does not dispose the
            // backplotter again.
            if (m_backplotter != null)
                m_backplotter.Dispose();
            m_backplotter = null;

            lock (this.m_smartMeasureInstanceLock)
            {
                if (m_smartMeasureRenderingComponent != null)
                    DeleteSmartMeasure();
            }
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The finally block makes base disposal run even if Cleanup throws. With disposing
            // false, Cleanup is skipped and only the base is called.
            if (disposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion

        /// <summary>
        /// Stores the component and data provider given at construction and declares no other
        /// members.
        /// </summary>
        private class InitialMeshCenterCallback
        {
            private LatheComponents m_comp;
            private DataProvider m_dataProvider;
            public InitialMeshCenterCallback(LatheComponents comp, DataProvider dataProvider)
            {
                m_comp = comp;
                m_dataProvider = dataProvider;
            }
        }
    }

}

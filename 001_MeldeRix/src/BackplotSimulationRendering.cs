/*
 * Renders a simulation that has one backplotter, asking the Simulation for bounding boxes and
 * taking stock and tool placement from the verify move at its current position. Each focus
 * transform is the work coordinate system matrix multiplied by the inverse of a stock or tool
 * matrix. Disposing releases the backplotter first and then always runs the base disposal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldeRix
{
    public class BackplotSimulationRendering : SimulationRendering
    {
        private Simulation m_simulation;
        private ToolRendering m_toolComponent;
        private BackPlotter m_backplotter;
        private ToolpathRendering m_toolpathComponent;
        private WireframeRendering m_wireframeComponent;
        private StockRelatedObjectRendering m_fixtureComponent;

        private SimulationPosition m_previousSimulationPosition;
        private TransformationMatrixManaged m_cachedRotationMatrix;

        public BackplotSimulationRendering(Simulation simulation, BackPlotter backplotter)
            : base(simulation.SimulationData)
        {
            m_simulation = simulation;
            m_backplotter = backplotter;
        }

        public override IEnumerable<BackPlotter> BackPlotters
        {
            get
            {
                // A new one-element list is built on each read. After disposal the field is null,
                // so the list then holds null.
                List<BackPlotter> backPlotters = new List<BackPlotter>(1);
                backPlotters.Add(m_backplotter);
                return backPlotters;
            }
        }
        protected override BoundingBoxf GetSimulationBoundingBox(SimulationBoundingBoxType bboxType)
        {
            return m_simulation.GetBoundingBox(bboxType);
        }
        public override TransformationMatrixManaged GetStockTransform(string stockId)
        {
            if (m_simulation.CurrentPosition != null)
            {
                // Fetches the move at the current position and walks its machine-position map. A
                // null stockId returns the first entry; any other stockId returns the entry whose
                // LatheComponents name equals it.
                foreach (KeyValuePair<LatheComponents, TransformationMatrixManaged> item in VerifyMoveUtil.GetMove(SimulationData.VerifyOperations, m_simulation.CurrentPosition).MachinePosition)
                {
                    if (stockId == null || stockId.Equals(Enum.GetName(typeof(LatheComponents), item.Key)))
                    {
                        return item.Value;
                    }
                }
            }
            // Reached when there is no current position or no key name matches stockId.
            return ManagedConverters.Cast(SimulationData.DefaultStockPosition);
        }
        protected override TransformationMatrixManaged GetToolFocusTransform()
        {
            if (SimulationPosition != null)
            {
                // Returns the WCS matrix times the inverse of the tool matrix of the current move.
                // Without a position the method returns null instead.
                TransformationMatrixManaged toolMatrix = VerifyMoveUtil.GetMove(SimulationData.VerifyOperations, m_simulation.CurrentPosition).GetToolMatrix();
                return ManagedConverters.Cast(SimulationData.Wcs) * toolMatrix.Inverted();
            }
            return null;
        }
        protected override TransformationMatrixManaged GetStockFocusTransform(string stockId)
        {
            TransformationMatrixManaged stockTransform = GetStockTransform(stockId);
            if (stockTransform != null)
            {
                return ManagedConverters.Cast(SimulationData.Wcs) * stockTransform.Inverted();
            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The try/finally makes sure base disposal runs even if disposing the backplotter
                // throws.
                try
                {
                    DisposeBackPlotter();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the non-disposing path the backplotter is left alone and only the base is
                // told.
                base.Dispose(false);
            }
        }

        private void DisposeBackPlotter()
        {
            if (m_backplotter != null)
            {
                m_backplotter.Dispose();
            }
            // Clearing the field makes a second Dispose skip the backplotter.
            m_backplotter = null;
        }
    }
}

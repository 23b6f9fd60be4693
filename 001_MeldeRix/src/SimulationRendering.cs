using System;
using System.Collections.Generic;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Base of the backplot, IOF, machine and verification renderings. The simulation box and the
    /// transforms are null here; a rendering that has one overrides the member.
    /// </summary>
    public abstract class SimulationRendering : IDisposable
    {
        protected SimulationRendering(DataProvider simulationData)
        {
            SimulationData = simulationData;
        }

        public DataProvider SimulationData { get; }

        /// <summary>
        /// The position being drawn; null before the simulation has one.
        /// </summary>
        public SimulationPosition SimulationPosition { get; set; }

        public abstract IEnumerable<BackPlotter> BackPlotters { get; }

        protected virtual BoundingBoxf GetSimulationBoundingBox(SimulationBoundingBoxType bboxType)
        {
            return null;
        }

        /// <summary>
        /// The box of the wireframe geometries' points, null without any; the geometries carry no
        /// visibility of their own, so visibleOnly changes nothing.
        /// </summary>
        protected virtual BoundingBoxf GetWireframeBoundingBox(bool visibleOnly)
        {
            if (SimulationData.Geometries == null)
                return null;
            BoundingBoxCalculator calculator = new BoundingBoxCalculator();
            foreach (WireframeGeometry geometry in SimulationData.Geometries)
            {
                foreach (List<Vectorf> polyLine in geometry.PolyLines)
                {
                    foreach (Vectorf point in polyLine)
                    {
                        calculator.Add(new BoundingBoxf(point, point));
                    }
                }
            }
            return calculator.BoundingBox;
        }

        /// <summary>
        /// The united boxes of the toolpaths that the backplotters draw; a disposed (null)
        /// backplotter adds nothing.
        /// </summary>
        protected virtual BoundingBoxf GetToolpathBoundingBox(bool visibleOnly)
        {
            BoundingBoxCalculator calculator = new BoundingBoxCalculator();
            foreach (BackPlotter backPlotter in BackPlotters)
            {
                calculator.Add(backPlotter?.GetBoundingBox(visibleOnly));
            }
            return calculator.BoundingBox;
        }

        public virtual TransformationMatrixManaged GetStockTransform(string stockId)
        {
            return null;
        }

        protected virtual TransformationMatrixManaged GetToolFocusTransform()
        {
            return null;
        }

        protected virtual TransformationMatrixManaged GetStockFocusTransform(string stockId)
        {
            return null;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

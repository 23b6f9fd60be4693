using System;
using System.Collections.Generic;

namespace MeldeRix
{
    /// <summary>
    /// Base of the backplot, IOF, machine and verification renderings. The bounding boxes and
    /// transforms are null here; a rendering that has one overrides the member.
    /// </summary>
    public abstract class SimulationRendering : IDisposable
    {
        public DataProvider SimulationData { get; protected set; }

        /// <summary>
        /// The position being drawn; null before the simulation has one.
        /// </summary>
        public SimulationPosition SimulationPosition { get; set; }

        public abstract IEnumerable<BackPlotter> BackPlotters { get; }

        protected virtual BoundingBoxf GetSimulationBoundingBox(SimulationBoundingBoxType bboxType)
        {
            return null;
        }

        protected virtual BoundingBoxf GetWireframeBoundingBox(bool visibleOnly)
        {
            return null;
        }

        protected virtual BoundingBoxf GetToolpathBoundingBox(bool visibleOnly)
        {
            return null;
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

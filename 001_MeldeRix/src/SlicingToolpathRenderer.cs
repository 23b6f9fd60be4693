/*
 * Draws one operation's toolpath as a list of slice renderers, each built from one of the creators
 * that is set: lines, upper wire holder lines, points, upper wire holder points, tool vectors,
 * wire vectors and quick verify. Preprocessing requests data for moves 0 to the last move index,
 * waits for each task while watching the stopPreparation flag, and adds one slice for each creator
 * that yields a result. Drawing, freeing resources and bounding box calculation all walk the same
 * slice list under m_slicesLock. Creators must be set before preprocessing runs, and Options
 * before drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MeldeRix.Graphics;
using MeldeRix.Util;

namespace MeldeRix
{
    public class SlicingToolpathRenderer : Renderer, IToolpathRenderer
    {
        /// <summary>
        /// Fields are assigned before the try block, so Dispose in the catch runs with the lock
        /// object and the slice list already created. The exception is rethrown, so the caller
        /// still sees the failure. An operation without a tool is rejected here because
        /// preprocessing reads Tool.Value.
        /// </summary>
        public SlicingToolpathRenderer(IOperation<IMove> operation, int opIdx, int toolColorIdx, int numMovesBeforeThis, ISimStreamParameterAdapter parameters, IPickingColorTable pickingColorTable, Optional<ArmOrTurretAxisGroup> armOrTurretAxisGroup)
        {
            m_pickingColorTable = pickingColorTable;
            m_opIdx = opIdx;
            m_operation = operation;
            m_slices = new List<ToolpathSliceRenderer>();
            m_slicesLock = new object();
            m_toolColorIdx = toolColorIdx;
            m_moveIdxOffset = numMovesBeforeThis;
            m_armOrTurretAxisGroup = armOrTurretAxisGroup;
            try
            {
                Parameters = parameters;
                if(false == m_operation.Tool.HasValue)
                {
                    throw new ArgumentException("Operation must have tool.", "operation");
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        public ISimStreamParameterAdapter Parameters { get { return parameters; } set { parameters = value; } }

        public virtual RenderingOptions Options { get { return options; } set { options = value; } }

        public virtual int PositionToStartFrom { get { return positionToStartFrom; } set { positionToStartFrom = value; } }

        public virtual int PositionToStopAfter { get { return positionToStopAfter; } set { positionToStopAfter = value; } }

        public IToolpathLineCreator LineCreator { get { return lineCreator; } set { lineCreator = value; } }

        public IToolpathPointCreator PointCreator { get { return pointCreator; } set { pointCreator = value; } }

        public IToolpathLineCreator UpperWireHolderLineCreator { get { return upperWireHolderLineCreator; } set { upperWireHolderLineCreator = value; } }

        public IToolpathPointCreator UpperWireHolderPointCreator { get { return upperWireHolderPointCreator; } set { upperWireHolderPointCreator = value; } }

        public IToolpathVectorCreator VectorCreator { get { return vectorCreator; } set { vectorCreator = value; } }

        public IToolpathWireVectorCreator WireVectorCreator { get { return wireVectorCreator; } set { wireVectorCreator = value; } }

        public IQuickVerifyCreator QuickVerifyCreator { get { return quickVerifyCreator; } set { quickVerifyCreator = value; } }

        public IEnumerable<ToolpathSliceRenderer> Items { get { return m_slices; } }

        /// <summary>
        /// Combines the boxes of all slices into one box, cached under the current start and stop
        /// positions plus visibleOnly. For example, start 0, stop 10 and visibleOnly true form one
        /// key. Moving PositionToStopAfter to 20 gives a new key, so the next call computes the box
        /// again under the slice lock.
        /// </summary>
        public virtual BoundingBoxf GetBoundingBox(bool visibleOnly)
        {
            var key = new System.Tuple<int, int, bool>(PositionToStartFrom, PositionToStopAfter, visibleOnly);
            if (false == m_boundingBoxCache.HasValueToKey(key))
            {
                using (Lock l = new Lock(m_slicesLock))
                {
                    BoundingBoxCalculator bbCalculator = new BoundingBoxCalculator();
                    foreach (var slice in m_slices)
                    {
                        bbCalculator.Add(slice.GetBoundingBox(visibleOnly));
                    }
                    m_boundingBoxCache.Update(bbCalculator.BoundingBox, key);
                }
            }
            return m_boundingBoxCache.GetValueOrDefault();
        }

        /// <summary>
        /// The slices keep points, not geometries, so no section view is added.
        /// </summary>
        public void GetToolpathSection(ICollection<Geometry3dView> collection)
        {
        }

        /// <summary>
        /// Key is (PositionToStartFrom, PositionToStopAfter, visibleOnly), matching the tuple built
        /// in GetBoundingBox.
        /// </summary>
        private ObjectCache<BoundingBoxf, System.Tuple<int, int, bool>> m_boundingBoxCache = new ObjectCache<BoundingBoxf, System.Tuple<int, int, bool>>();

        public IPickingColorTable PickingColorTable { get { return m_pickingColorTable; } }

        public IOperation<IMove> Operation { get { return m_operation; } }

        public int OperationIndex { get { return m_opIdx; } }

        public int MoveIdxOffset { get { return m_moveIdxOffset; } }

        #region Private Implementation
        /// <summary>
        /// Draws slices in list order, which is the order preprocessing created them. With
        /// IdentifyToolpathPosition on, the picking table maps Options.ToolpathLine to a single
        /// slice, and only that slice is drawn. This mode expects the mapped item to be a lines
        /// slice.
        /// </summary>
        protected override void InternalDoRendering()
        {
            using (Lock l = new Lock(m_slicesLock))
            {
                ToolpathSliceLinesRenderer sliceLineToSelect = null;
                if (Options.IdentifyToolpathPosition)
                {
                    sliceLineToSelect = (ToolpathSliceLinesRenderer)PickingColorTable.GetItem(Options.ToolpathLine.Value);
                }
                foreach (ToolpathSliceRenderer slice in m_slices)
                {
                    // DrawToolpathLinesOnly is tested first, so a points or vector slice is
                    // skipped even when it is the selected slice.
                    if (Options.DrawToolpathLinesOnly && !(slice is ToolpathSliceLinesRenderer))
                    {
                        continue;
                    }
                    if (false == Options.IdentifyToolpathPosition || slice == sliceLineToSelect)
                    {
                        slice.Draw();
                    }
                }
            }
        }

        /// <summary>
        /// Slices stay in the list after release. Because InternalPreprocessObject returns early on
        /// a non-empty list, it does not rebuild them.
        /// </summary>
        protected override void InternalFreeResources()
        {
            // release GL-Resources for all slices
            using (Lock l = new Lock(m_slicesLock))
            {
                foreach (ToolpathSliceRenderer slice in m_slices)
                {
                    slice.Release();
                }
            }
        }

        protected override void InternalUpdateContext()
        {
        }

        /// <summary>
        /// Prepares the slices of all the operation's moves, one for each creator that is set;
        /// once there are slices, a further call adds none.
        /// </summary>
        protected override void InternalPreprocessObject()
        {
            // Makes preprocessing a one-time step: once any slice exists, further calls return
            // here.
            if (m_slices.Count > 0)
                return;
            // For an operation with 100 moves, every slice covers indices 0 to 99. For zero moves,
            // -1 is passed on unchanged.
            int lastIndex = m_operation.Count() - 1;
            // The call order fixes the slice order and so the drawing order: lines first, quick
            // verify last. A creator left null simply adds no slice.
            TryCreateLinesRenderer(0, lastIndex, LineCreator, new LineDisplayAttributes());
            TryCreateLinesRenderer(0, lastIndex, UpperWireHolderLineCreator, new LineDisplayAttributes());
            TryCreatePointsRenderer(0, lastIndex, PointCreator);
            TryCreatePointsRenderer(0, lastIndex, UpperWireHolderPointCreator);
            TryCreateVectorRenderer(0, lastIndex);
            TryCreateWireVectorRenderer(0, lastIndex);
            // Tool has a value here because the constructor rejects operations without one.
            TryCreateQuickVerifyRenderer(0, lastIndex, m_operation.Tool.Value);
        }

        protected override void InternalDispose()
        {
        }

        /// <summary>
        /// A slice is added only if the creator is set and Await reports the polyline task finished
        /// without a stop or cancellation. Otherwise nothing is added and no error is raised.
        /// </summary>
        private void TryCreateLinesRenderer(int firstIndex, int lastIndex, IToolpathLineCreator lineCreator, LineDisplayAttributes lineDisplayAttribs)
        {
            if (lineCreator != null)
            {
                var task = lineCreator.GetPolylinesAsync(OperationIndex, firstIndex, lastIndex);
                if (Await(task))
                {
                    ToolpathSliceRenderer slice = new ToolpathSliceLinesRenderer(this, task.Result, firstIndex, lastIndex, lineDisplayAttribs);
                    using (Lock l = new Lock(m_slicesLock))
                    {
                        m_slices.Add(slice);
                    }
                }
            }
        }

        /// <summary>
        /// Works like TryCreateLinesRenderer but turns the point task's result into a points slice.
        /// </summary>
        private void TryCreatePointsRenderer(int firstIndex, int lastIndex, IToolpathPointCreator pointCreator)
        {
            if (pointCreator != null)
            {
                var task = pointCreator.GetPointsAsync(OperationIndex, firstIndex, lastIndex);
                if (Await(task))
                {
                    ToolpathSliceRenderer slice = new ToolpathSlicePointsRenderer(this, task.Result, firstIndex, lastIndex);
                    using (Lock l = new Lock(m_slicesLock))
                    {
                        m_slices.Add(slice);
                    }
                }
            }
        }

        /// <summary>
        /// Both tasks are started before either is awaited, so they can run at the same time.
        /// Because &amp;&amp; short-circuits, the orientation task is not waited for once waiting
        /// on the points fails.
        /// </summary>
        private void TryCreateVectorRenderer(int firstIndex, int lastIndex)
        {
            if (VectorCreator != null)
            {
                var taskPoints = VectorCreator.GetPointsAsync(OperationIndex, firstIndex, lastIndex);
                var taskOrientations = VectorCreator.GetOrientationsAsync(OperationIndex, firstIndex, lastIndex);
                if (Await(taskPoints) && Await(taskOrientations))
                {
                    // Pairs positions and orientations by index. An entry holds a value only if
                    // both sides have one. For example, a position at index 3 with an empty
                    // orientation gives an empty entry at 3.
                    var vectors = ReadOnlyList.Zip(taskPoints.Result, taskOrientations.Result, (idx, position, orientation) => position.HasValue && orientation.HasValue ? new Optional<(Vectorf, Vectorf)>((position.Value, orientation.Value)) : Optional<(Vectorf, Vectorf)>.Empty);
                    ToolpathSliceRenderer vecSlice = new ToolpathSliceToolVectorRenderer(this, vectors, firstIndex, lastIndex);
                    using (Lock l = new Lock(m_slicesLock))
                    {
                        m_slices.Add(vecSlice);
                    }
                }
            }
        }
        
        private void TryCreateWireVectorRenderer(int firstIndex, int lastIndex)
        {
            if (WireVectorCreator != null)
            {
                // No data is fetched here. The slice is built from this renderer and the index
                // range alone.
                ToolpathSliceRenderer vecSlice = new ToolpathSliceWireVectorRenderer(this, firstIndex, lastIndex);
                using (Lock l = new Lock(m_slicesLock))
                {
                    m_slices.Add(vecSlice);
                }
            }
        }

        /// <summary>
        /// The tool comes from the operation, and the slice spans the same move range as the
        /// others.
        /// </summary>
        private void TryCreateQuickVerifyRenderer(int firstIndex, int lastIndex, ITool tool)
        {
            if (QuickVerifyCreator != null)
            {
                ToolpathSliceRenderer slice = new ToolpathSliceQuickVerifyRenderer(this, tool, firstIndex, lastIndex);
                using (Lock l = new Lock(m_slicesLock))
                {
                    m_slices.Add(slice);
                }
            }
        }

        /// <summary>
        /// Polls the task, yielding the thread on each pass, until it completes or stopPreparation
        /// is set. It returns true only if preparation was not stopped and the task completed
        /// without being canceled. If stopPreparation is already set on entry, the loop is skipped
        /// and false is returned.
        /// </summary>
        private bool Await<ResultT>(Task<ResultT> task)
        {
            // check for cancelation
            if (false == stopPreparation)
            {
                while (!task.IsCompleted)
                {
                    System.Threading.Thread.Yield();
                    if (stopPreparation)
                    {
                        break;
                    }
                }
            }
            if (false == stopPreparation && task.IsCompleted && false == task.IsCanceled)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Backing fields for the public properties, read when preprocessing and drawing run.
        /// </summary>
        private ISimStreamParameterAdapter parameters;
        private RenderingOptions options;
        private int positionToStartFrom;
        private int positionToStopAfter;

        private IToolpathLineCreator lineCreator;
        private IToolpathPointCreator pointCreator;
        private IToolpathLineCreator upperWireHolderLineCreator;
        private IToolpathPointCreator upperWireHolderPointCreator;

        private IToolpathVectorCreator vectorCreator;
        private IToolpathWireVectorCreator wireVectorCreator;
        private IQuickVerifyCreator quickVerifyCreator;

        /// <summary>
        /// Readonly fields; the constructor overwrites these initial values.
        /// </summary>
        private readonly IPickingColorTable m_pickingColorTable = null;
        private readonly int m_opIdx = -1;
        private readonly IOperation<IMove> m_operation = null;
        private readonly List<ToolpathSliceRenderer> m_slices = null;
        /// <summary>
        /// Guards every read and write of m_slices in this class, including the bounding box
        /// calculation and drawing.
        /// </summary>
        private object m_slicesLock = null;
        private readonly int m_toolColorIdx = -1;
        /// <summary>
        /// Holds the numMovesBeforeThis value passed to the constructor, exposed as MoveIdxOffset.
        /// </summary>
        private readonly int m_moveIdxOffset = 0;
        private Optional<ArmOrTurretAxisGroup> m_armOrTurretAxisGroup;

        #endregion
    }
}

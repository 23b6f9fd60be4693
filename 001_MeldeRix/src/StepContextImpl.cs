/*
 * Captures the state at one simulation step, namely the operation, move, tool, matrices and flags,
 * and exposes it through read-only properties. The constructor stores the data provider and
 * simulation position before calling InitializeInternalData. Most properties return a stored field
 * or derive a value from the current move or operation, and they return null or a default when
 * move data is missing. ToString lists every public property by reflection, then appends frames
 * for each stock and, for every lathe component, the machine matrix and a transformed bounding
 * box.
 */
using MeldeRix.Util;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace MeldeRix
{
    [Obsolete("To be removed, replaced by SimulationPosition, only used to generate debug/testing output.")]
    public partial class StepContextImpl
    {
        DataProvider dataProvider;
        SimulationPosition simulationPosition;

        VerifyOperation operation;
        VerifyMove move;

        ToolWithMetaData currentTool;
        int currentToolId;

        Dictionary<int, TransformationMatrixManaged> blockDrillMatrices;
        TransformationMatrixManaged toolMatrix;
        TransformationMatrixManaged toolUpperWireHolderMatrix;
        TransformationMatrixManaged toolLowerWireHolderMatrix;

        Vectorf wireLowerPosition;
        Vectorf wireUpperPosition;

        VerifierStockSpindleMode stockSpindleMode;


        Vectord toolPositionWorld;
        Vectord toolOrientationWorld;

        bool isRapidMove;
        bool isArcMove;
        bool isThreadMove;

        bool isInterpolated;
        float moveId;
        bool isWire;
        bool isCuttingAndCollisionChecking;
        bool shouldStopForToolInspection;
        float factor;
        TimeSpan elapsedTime;
        bool isDirtyToolPosition;
        bool isDirtyRendering;

        public virtual ToolWithMetaData CurrentTool
        { get { return currentTool; } }

        public virtual int ToolId
        { get { return currentToolId; } }

        public virtual bool HasTool
        { get { return currentTool != null; } }

        /// <summary>
        /// True only when a tool is present and the move carries move data. HasRotaryComponent
        /// builds on this check.
        /// </summary>
        public virtual bool HasToolAndMoveData
        { get { return HasTool && move.MoveData.HasValue; } }

        public virtual VerifierStockSpindleMode StockSpindleMode
        { get { return stockSpindleMode; } }



        public virtual bool IsRapidMove
        {
            get { return isRapidMove; }
        }

        public virtual bool IsArcMove
        {
            get { return isArcMove; }
        }

        public virtual bool IsThreadMove
        {
            get { return isThreadMove; }
        }

        public virtual bool HasLatheMatrix
        {
            get { return move.LatheMatrix != null; }
        }

        public virtual bool HasRotaryComponent
        {
            // HasToolAndMoveData is checked first, so MoveData.Value is read only when move data
            // exists.
            get { return HasToolAndMoveData && move.MoveData.Value.RotaryData.HasValue; }
        }

        public virtual bool IsCuttingAndCollisionChecking
        {
            get { return isCuttingAndCollisionChecking; }
        }

        public virtual bool ShouldStopForToolInspection
        {
            get { return shouldStopForToolInspection; }
        }

        public virtual bool UseCenterPoint
        {
            get { return move.UseCenterPoint; }
        }

        public virtual TransformationMatrixManaged ToolMatrix
        { get { return toolMatrix; } }

        public virtual TransformationMatrixManaged ToolUpperWireHolderMatrix
        { get { return toolUpperWireHolderMatrix; } }

        public virtual TransformationMatrixManaged ToolLowerWireHolderMatrix
        { get { return toolLowerWireHolderMatrix; } }

        public virtual Vectorf WireLowerPosition
        { get { return wireLowerPosition; } }

        public virtual Vectorf WireUpperPosition
        { get { return wireUpperPosition; } }

        public virtual Vectorf ToolPosition
        {
            // Uses the default value when GetPositionInWCS yields none.
            get { return VerifyMoveUtil.GetPositionInWCS(operation, move).GetValueOrDefault(); }
        }

        public virtual Vectorf ToolOrientation
        {
            get { return VerifyMoveUtil.GetOrientationInWCS(move).GetValueOrDefault(); }
        }

        public virtual Vectorf ToolPositionWorld
        {
            // Returns null when the move has no move data, without asking the move for a position.
            get { return move.MoveData.HasValue ? move.GetPosition(false) : null; }
        }

        public virtual Vectorf ToolOrientationWorld
        {
            get { return move.MoveData.HasValue ? move.GetOrientation(false) : null; }
        }

        public virtual int StepIndex
        { get { return simulationPosition.Index; } }

        /// <summary>
        /// One-based: a StepIndex of 0 gives a StepNumber of 1.
        /// </summary>
        public virtual int StepNumber
        { get { return StepIndex + 1; } }

        public virtual float MoveId
        { get { return moveId; } }

        public virtual int OperationIndex
        { get { return simulationPosition.OperationIndex; } }

        /// <summary>
        /// One-based: an OperationIndex of 2 gives an OperationNumber of 3.
        /// </summary>
        public virtual int OperationNumber { get { return OperationIndex + 1; } }

        public virtual int MoveIndex
        { get { return simulationPosition.MoveIndex; } }



        public virtual bool IsInterpolatedPosition
        { get { return isInterpolated; } }

        public virtual float InterpolationFactor
        { get { return factor; } }

        public virtual OperationInfo OperationInfo
        { get { return operation.OperationInfo; } }

        /// <summary>
        /// Null when the operation has no tool change.
        /// </summary>
        public virtual ToolChangeInfo ToolChangeInfo
        { get { return operation.ToolChange.HasValue ? operation.ToolChange.Value : null; } }

        public virtual MoveInfo MoveInfo
        { get { return move.MoveInfo.GetValueOrDefault(); } }

        /// <summary>
        /// Null when no tool is set.
        /// </summary>
        public virtual ToolInfo ToolInfo
        { get { return currentTool != null ? currentTool.ToolInfo : null; } }

        public virtual double FeedRate
        {
            // Returns 0 when the move has no move data. The 0f literal is widened to double.
            get { return move.MoveData.HasValue ? move.MoveData.Value.CNCData.FeedRate : 0f; }
        }

        public StepContextImpl(DataProvider dataProvider, SimulationPosition simulationPosition)
        {
            this.dataProvider = dataProvider;
            this.simulationPosition = simulationPosition;
            // Runs after both fields are stored, so the data provider and position are already
            // available to it.
            InitializeInternalData();
        }

        /// <summary>
        /// Concatenates the pairs with no separator. For example, ("a", 1) and ("b", 2) give "(a,
        /// 1)(b, 2)", and an empty list gives an empty string.
        /// </summary>
        private static string SerializePairList(List<Pair<string, float>> pairs)
        {
            StringBuilder builder = new StringBuilder();
            foreach (var pair in pairs)
            {
                builder.AppendFormat("({0}, {1})", pair.First, pair.Second);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Builds one "Name: value" line per non-indexed public property, then the frame data per
        /// stock, then the machine matrix and bounding box for each LatheComponents value.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Reflection does not guarantee property order, so the order of the lines can vary.
            PropertyInfo[] propertyInfos = typeof(StepContextImpl).GetProperties();

            for (int i = 0; i < propertyInfos.Length; ++i)
            {
                PropertyInfo info = propertyInfos[i];

                // Indexed properties would need arguments for GetValue, so they are skipped.
                if (info.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                // A newline is added only between entries, so the text never starts with a blank
                // line.
                if (builder.Length != 0)
                {
                    builder.AppendLine();
                }

                // Each getter runs here, so an exception from any property getter propagates out
                // of ToString.
                object value = info.GetValue(this, null);
                string valstr;
                if (value == null)
                    valstr = "null";
                else
                {
                    // Pair lists get the compact form from SerializePairList. All other values use
                    // their own ToString.
                    if (info.PropertyType == typeof(List<Pair<string, float>>))
                        valstr = SerializePairList(value as List<Pair<string, float>>);
                    else
                        valstr = value.ToString();
                }
                builder.Append(info.Name + ": " + valstr);

                // After the CurrentTool entry, three lines of fixed text are appended. No value is
                // read for them.
                if (info.Name.Equals("CurrentTool"))
                {
                    builder.AppendLine();
                    builder.Append("Move: System.Reflection.Pointer");
                    builder.AppendLine();
                    builder.Append("OperationIter: System.Reflection.Pointer");
                    builder.AppendLine();
                    builder.Append("CurrentOperationToolpathIter: System.Reflection.Pointer");
                }
            }

            // Frames are written only when a tool is present and the move has data, with one entry
            // per stock component key.
            if (CurrentTool != null && move.MoveData.HasValue)
            {
                foreach (LatheComponents component in dataProvider.Kinematics.Stocks.Keys)
                {
                    if (builder.Length != 0)
                    {
                        builder.AppendLine();
                    }
                    builder.Append("Frames[" + component.ToString() + "]: " + move.GetFrame(component));

                    // For tubular wire EDM electrodes, the upper holder frame is always appended
                    // and the lower one only when the tool uses a lower holder. Both go on the
                    // same line as the frame, with no separator.
                    if (CurrentTool.Type == UBVSToolType.WIREEDM_TUBULAR_ELECTRODE)
                    {
                        if (CurrentTool.UseWireLowerHolder)
                            builder.Append("LH: " + move.GetWireHolderFrame(component, false));
                        builder.Append("UH: " + move.GetWireHolderFrame(component, true));
                    }
                }
            }

            // This loop covers every LatheComponents value, not just the stocks, and runs even
            // without a tool or move data.
            foreach (LatheComponents component in (LatheComponents[])Enum.GetValues(typeof(LatheComponents)))
            {
                if (builder.Length != 0)
                {
                    builder.AppendLine();
                }

                TransformationMatrixManaged machinePos = move.MachinePosition[component];
                builder.AppendFormat("MachinePos Matrix[{0}]: {1}", (int)component, machinePos.ToString());

                // Picks the first kinematic item for this component that is not a workpiece.
                KinematicNode correspondingItem = null;
                foreach (KinematicNode item in dataProvider.Kinematics.Items)
                {
                    if (item.comp == component && !item.IsWorkpiece)
                    {
                        correspondingItem = item;
                        break;
                    }
                }

                if (correspondingItem != null)
                {
                    // Only the lower-left and upper-right corners are transformed by the machine
                    // matrix and printed.
                    BoundingBoxf bbox = correspondingItem.Mesh.BoundingBox;
                    Vectorf transformedLowerLeft = bbox.LowerLeft.TransformedPoint(machinePos);
                    Vectorf transformedUpperRight = bbox.UpperRight.TransformedPoint(machinePos);
                    builder.Append("Bbox: " + transformedLowerLeft.ToString() + " | " + transformedUpperRight.ToString());
                }
                else
                {
                    // Appended directly after the matrix text when no matching item exists.
                    builder.Append("No Item at this position");
                }
            }

            return builder.ToString();
        }
    }
}

/*
 * Fills a step context's fields from the data provider at the current simulation position. The
 * operation index selects the verify operation, and the move index selects the move within it. The
 * move kind, tool matrix and wire fields are set only when move data exists, and the tool matrix
 * and wire fields only when a tool is present as well; any field not reached keeps its earlier
 * value.
 */
namespace MeldeRix
{
    public partial class StepContextImpl
    {
        /// <summary>
        /// Reads the operation, move and tool at the position; the move data gives the move's
        /// kind and, with a tool, the tool and wire positions.
        /// </summary>
        private void InitializeInternalData()
        {
            operation = dataProvider.VerifyOperations[simulationPosition.OperationIndex];
            move = operation[simulationPosition.MoveIndex];
            currentTool = operation.Tool.GetValueOrDefault();
            // Without a tool, the tool id is 0.
            currentToolId = currentTool != null ? currentTool.ToolInfo.ToolNumber : 0;
            factor = simulationPosition.InterpolationFactor;
            // Only exactly 1 counts as not interpolated; 0.5 or 0.9999 both give true.
            isInterpolated = factor != 1f;
            shouldStopForToolInspection = (move.Flags & MoveFlags.InspectionMove) == MoveFlags.InspectionMove;

            if (move.MoveData.HasValue)
            {
                VerifyMoveData data = move.MoveData.Value;
                isRapidMove = data.CNCData.IsRapid;
                isArcMove = data.ArcData.HasValue;
                isThreadMove = data.ThreadingData.HasValue;
                if (currentTool != null)
                {
                    toolMatrix = move.GetToolMatrix();
                    isWire = currentTool.Type == UBVSToolType.WIREEDM_TUBULAR_ELECTRODE;
                    // Both wire positions are set only for a wire tool whose move carries upper
                    // holder data; the call with false fills the lower position and the call with
                    // true fills the upper one.
                    if (isWire && data.UpperWireHolderCNCData.HasValue)
                    {
                        wireLowerPosition = move.GetPosition(false);
                        wireUpperPosition = move.GetPosition(true);
                    }
                }
            }
        }
    }
}

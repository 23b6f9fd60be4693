/*
 * Plain serializable records of operation numbers, tool changes, tool numbers and moves, plus
 * ToolWithMetaData, an ITool that pairs a ToolInfo with a UBVS tool type and a wire holder flag.
 */
using System;

namespace MeldeRix
{
    [Serializable]
    public class OperationInfo
    {
        public int OperationNo { get; set; }
    }

    [Serializable]
    public class ToolChangeInfo
    {
        /// <summary>
        /// True when the operation selects a new tool.
        /// </summary>
        public bool ToolChangeState { get; set; }
    }

    [Serializable]
    public class ToolInfo
    {
        public int ToolNumber { get; set; }
    }

    [Serializable]
    public class MoveInfo
    {
    }

    public class ToolWithMetaData : ITool
    {
        public ToolInfo ToolInfo { get; set; }
        public UBVSToolType Type { get; set; }
        public bool UseWireLowerHolder { get; set; }
    }

    public enum UBVSToolType
    {
        /// <summary>
        /// Undefined is the first member and so has the value 0, which makes it the Type of a
        /// ToolWithMetaData that was never set.
        /// </summary>
        Undefined,
        WIREEDM_TUBULAR_ELECTRODE
    }

    public enum VerifierStockSpindleMode
    {
    }
}

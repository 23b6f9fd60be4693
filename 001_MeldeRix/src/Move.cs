using System;
using System.Collections.Generic;
using MeldeRix.Util;

namespace MeldeRix
{
    public interface IMove
    {
    }

    public class Move : IMove
    {
        public MoveFlags Flags { get; set; }
    }

    /// <summary>
    /// An operation is the sequence of its moves, with the tool it uses.
    /// </summary>
    public interface IOperation<out TMove> : IEnumerable<TMove>
    {
        Optional<ToolWithMetaData> Tool { get; }
    }

    public interface IOperationList<out TOp, out TMove>
    {
    }

    public interface IMoveLengthCalculator<out TOp, out TMove>
    {
        IOperationList<TOp, TMove> OperationList { get; }
    }

    public interface IMachineMoveLengthCalculator
    {
    }

    /// <summary>
    /// Moves the interpolation is asked about by operation and move index.
    /// </summary>
    public interface ISimulationPositionInterpolator
    {
        int GetNumInterpolationSteps(int operationIndex, int moveIndex);
    }

    [Flags]
    public enum MoveFlags
    {
        None = 0,
        InspectionMove = 1
    }

    public class MachineOperation
    {
    }

    public class MachineMove
    {
    }

    [Serializable]
    public class MachineTree
    {
    }

    public class ToolJob
    {
    }

    [Serializable]
    public class StreamInfo
    {
    }

    /// <summary>
    /// Field type of the length calculators, which keep no results here.
    /// </summary>
    public class AsyncResultTable<TKey, TValue>
    {
    }
}

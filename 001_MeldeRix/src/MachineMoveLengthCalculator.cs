/*
 * Part of a calculator that walks machine operations and their moves asynchronously and gathers
 * lengths and durations. This part holds the result tables, which are keyed by an int or an int
 * pair. It also holds the task sources for total and rapid duration, running totals for the
 * current operation, and per-key movement values, and it fixes the order in which disposal
 * releases resources.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;
using MeldeRix.Geometry.Euclidean;
using MeldeRix.Util;

namespace MeldeRix
{
    public partial class MachineMoveLengthCalculator : AsyncOperationWalker<MachineOperation, MachineMove>, IMachineMoveLengthCalculator
    {
        AsyncResultTable<int, double> m_operationLengthResults;
        AsyncResultTable<Tuple<int, int>, double> m_moveLengthResults;

        AsyncResultTable<int, TimeSpan> m_operationDurationResults;
        AsyncResultTable<Tuple<int, int>, TimeSpan> m_moveDurationResults;

        TaskCompletionSource<TimeSpan> m_durationTaskSource;
        TaskCompletionSource<TimeSpan> m_rapidDurationTaskSource;

        private readonly MachineEngine m_engine;


        Dictionary<int, RelevantMovementValues> m_relevantAxisValues;
        List<double> m_currentOperationMoveLengths;
        double m_currentOperationLength;
        TimeSpan m_currentOperationDuration;

        TimeSpan m_duration;
        TimeSpan m_rapidDuration;

        MachineTree m_machineTree;
        bool m_iofFlavour;

        float m_maxMoveLength;
        float m_maxMoveAngle;

        class RelevantMovementValues
        {
            public Point3d<float> TipPosition { get; set; }
            public Optional<float> Angle { get; set; }
            public string ToolName { get; set; }
            public Boolean MovementValuesComputed { get; set; }
            public double LengthUsingTipPosition { get; set; }
            public double LengthUsingAngle { get; set; }
        }

        private void OnDispose()
        {
            Destroy();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            // With disposing true, OnDispose runs, then the base, then m_engine, in nested finally
            // blocks, so the engine is disposed even if either earlier step throws. With disposing
            // false, Destroy runs directly and m_engine is not touched.
            if (disposing)
            {
                try
                {
                    this.OnDispose();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_engine.Dispose();
                    }
                }
            }
            else
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        Boolean IsTheFirstAxisChangeInCurrentOperation(int moveIndexInOperation, int segmentIndexInMove)
        {
            // True only when both indices are zero or below: move 0 with segment 0 gives true,
            // while move 0 with segment 1 gives false.
            return moveIndexInOperation <= 0 && segmentIndexInMove <= 0;
        }

        void ResetToolNames(Dictionary<int, RelevantMovementValues> relevantAxisValues)
        {
            // Clears only the tool names; positions, angles and computed lengths stay in each
            // entry.
            foreach (KeyValuePair<int, RelevantMovementValues> item in relevantAxisValues)
            {
                item.Value.ToolName = null;
            }
        }
    }
}

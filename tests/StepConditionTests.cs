/*
 * Exercises EnrichedSimulationConditions.CheckStep, which compares one simulated step with a set
 * of enabled stop conditions and returns the flags of those the step meets. Helpers build a
 * condition set with fixed targets, a step with a chosen operation number, tool-change state and
 * tool-tip movement, and a position within the step. Each test compares the returned flags
 * exactly, so an extra flag fails as much as a missing one.
 */
using System.Collections.Generic;
using MeldeRix.Util;
using Xunit;
using C = MeldeRix.SimulationConditions;

namespace MeldeRix.Tests
{
    /// <summary>
    /// EnrichedSimulationConditions.CheckStep: which enabled stop conditions a step meets.
    /// </summary>
    public class StepConditionTests
    {
        private static EnrichedSimulationConditions Conditions(C enabled, double zValue = 0)
        {
            // Operation 5 lies in the second range and 3 in neither, which decides OpNoMatch in
            // the theory below.
            var ranges = new List<Range<int>> { new Range<int>(1, 2), new Range<int>(5, 9) };
            return new EnrichedSimulationConditions { Conditions = enabled, StepNumber = 5, ToolNumber = 7, XValue = 10, ZValue = zValue, OperationNumbers = ranges };
        }

        private static SimulationStepResult Step(int opNo, bool? toolChange, Vectorf previous, Vectorf tip)
        {
            var op = new VerifyOperation { OperationInfo = new OperationInfo { OperationNo = opNo } };
            op.Tool = new Optional<ToolWithMetaData>(new ToolWithMetaData { ToolInfo = new ToolInfo { ToolNumber = 7 } });
            // A null toolChange leaves the operation without tool-change info, as the axis-value
            // theory uses.
            if (toolChange.HasValue)
                op.ToolChange = new Optional<ToolChangeInfo>(new ToolChangeInfo { ToolChangeState = toolChange.Value });
            return new SimulationStepResult { Operation = op, Move = new VerifyMove(), PreviousToolTipPosition = new Optional<Vectorf>(previous), ToolTipPosition = new Optional<Vectorf>(tip) };
        }

        private static SimulationPosition Position(int moveIndex, float factor = 1f)
        {
            // Index stays 4 in every case; only the move index and interpolation factor vary.
            return new SimulationPosition { Index = 4, MoveIndex = moveIndex, InterpolationFactor = factor };
        }

        [Fact]
        public void ReturnsExactlyTheEnabledConditionsTheStepMeets()
        {
            // X lands on its target 10, Y crosses its target 0, Z moves away from its target 0.
            var step = Step(5, true, new Vectorf(0, -1, 3), new Vectorf(10, 1, 4));
            step.IsInCollision = true;
            step.Move.Flags = MoveFlags.InspectionMove;

            // 0x3FFFF switches on the low 18 bits; flags the step misses stay out, such as
            // YValueMatch (Y ends at 1, not 0) and ZValueExceeded (Z goes from 3 to 4, away from
            // 0).
            Assert.Equal(C.Collision | C.OperationChange | C.ToolChange | C.ToolInspection | C.XChange | C.YChange | C.ZChange
                | C.XValueMatch | C.XValueExceeded | C.YValueExceeded | C.StepMatch | C.OpNoMatch | C.ToolNoMatch,
                Conditions((C)0x3FFFF).CheckStep(Position(0), step));
            // Within the step (factor below 1) StepMatch does not hold; disabled conditions are left out.
            Assert.Equal(C.Collision | C.YChange, Conditions(C.Collision | C.YChange | C.ProximityAlert | C.StepMatch).CheckStep(Position(0, 0.5f), step));
        }

        /// <summary>
        /// Operation and tool conditions hold only on move index 0; on move 1 nothing is returned.
        /// OpNoMatch needs operation 5 inside a range, and ToolChange and ToolNoMatch appear only
        /// when the tool-change state is true.
        /// </summary>
        [Theory]
        [InlineData(1, true, 5, C.None)]
        [InlineData(0, false, 5, C.OperationChange | C.OpNoMatch)]
        [InlineData(0, true, 3, C.OperationChange | C.ToolChange | C.ToolNoMatch)]
        public void OperationAndToolConditionsHoldOnAnOperationsFirstMove(int moveIndex, bool? toolChange, int opNo, C expected)
        {
            var step = Step(opNo, toolChange, new Vectorf(), new Vectorf());

            Assert.Equal(expected, Conditions(C.OperationChange | C.ToolChange | C.OpNoMatch | C.ToolNoMatch).CheckStep(Position(moveIndex), step));
        }

        /// <summary>
        /// Z going from 11 to 9 passes the target 10 without landing on it, so only Exceeded holds.
        /// Ending at 0.0000005 counts as reaching 0, while 0.000002 does not. Moving away from the
        /// target, or not moving while already on it, gives nothing.
        /// </summary>
        [Theory]
        [InlineData(11f, 9f, 10f, C.ZValueExceeded)]
        [InlineData(1f, 0.0000005f, 0f, C.ZValueMatch | C.ZValueExceeded)]
        [InlineData(1f, 0.000002f, 0f, C.None)]
        [InlineData(10f, 11f, 10f, C.None)]
        [InlineData(10f, 10f, 10f, C.None)]
        public void ValueMatchAndExceededOnAMovedAxis(float previous, float now, float target, C expected)
        {
            var step = Step(5, null, new Vectorf(0, 0, previous), new Vectorf(0, 0, now));

            Assert.Equal(expected, Conditions(C.ZValueMatch | C.ZValueExceeded, target).CheckStep(Position(1), step));
        }
    }
}

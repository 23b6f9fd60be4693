/*
 * Tests one simulation step against a configurable set of conditions and returns the ones that
 * hold. Callers set the enabled conditions through Conditions, and the reference values (step
 * number, operation-number ranges, tool number, X/Y/Z targets) through the other properties. They
 * then call CheckStep for each step with its position and result. CheckStep only reads this state,
 * so one configuration can check steps in any order. Each enabled condition is evaluated on its
 * own and merged into the returned flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MeldeRix.Util;

namespace MeldeRix
{
    public class EnrichedSimulationConditions
    {
        /// <summary>
        /// Bit mask of the conditions CheckStep tests; with the default None every call returns
        /// None.
        /// </summary>
        private SimulationConditions m_simulationConditions = SimulationConditions.None;
        private Int32 m_stepNumber = 0;
        /// <summary>
        /// Ranges tested by OpNoMatch. It stays null until assigned and must be set before
        /// CheckStep runs with OpNoMatch enabled on a first move, because FirstOrDefault throws on
        /// a null source.
        /// </summary>
        private List<Range<int>> m_operationNumbers;
        /// <summary>
        /// Compared by ToolNoMatch against the tool of a newly selected tool change.
        /// </summary>
        private Int32 m_toolNumber = 0;
        /// <summary>
        /// Targets for the X, Y and Z value-match and value-exceeded tests; each is cast to float
        /// before it is compared.
        /// </summary>
        private Double m_xValue = 0.0;
        private Double m_yValue = 0.0;
        private Double m_zValue = 0.0;

        public SimulationConditions Conditions
        {
            get { return m_simulationConditions; }
            set { m_simulationConditions = value; }
        }

        public Int32 StepNumber
        {
            get { return m_stepNumber; }
            set { m_stepNumber = value; }
        }

        public List<Range<int>> OperationNumbers
        {
            get { return m_operationNumbers; }
            set { m_operationNumbers = value; }
        }

        public Int32 ToolNumber
        {
            get { return m_toolNumber; }
            set { m_toolNumber = value; }
        }

        public Double XValue
        {
            get { return m_xValue; }
            set { m_xValue = value; }
        }

        public Double YValue
        {
            get { return m_yValue; }
            set { m_yValue = value; }
        }

        public Double ZValue
        {
            get { return m_zValue; }
            set { m_zValue = value; }
        }

        public SimulationConditions CheckStep(SimulationPosition simulationPosition, SimulationStepResult simulationStepResult)
        {
            // Tolerance for the value-match and value-exceeded tests. For example, a target of 0
            // matches a position of 0.0000008 (difference 8e-7) but not 0.000002.
            const float epsilon = 1e-06f;
            SimulationConditions returnValue = SimulationConditions.None;
            // MoveIndex 0 marks the first move of an operation; OperationChange, OpNoMatch and
            // tool selection only look at that move.
            bool isFirstMoveOfOperation = simulationPosition.MoveIndex == 0;
            // A tool counts as newly selected only on that first move, and only when the operation
            // carries a tool change whose state is true.
            bool newToolNumberIsSelected = isFirstMoveOfOperation
                && simulationStepResult.Operation.ToolChange.HasValue
                && simulationStepResult.Operation.ToolChange.Value.ToolChangeState;
            bool toolTipPositionXChanged = false;
            bool toolTipPositionYChanged = false;
            bool toolTipPositionZChanged = false;

            // Axis changes use exact float inequality and stay false when either position is
            // missing. Every later test gated on a change can therefore read both positions
            // without a HasValue check.
            if (simulationStepResult.PreviousToolTipPosition.HasValue
                && simulationStepResult.ToolTipPosition.HasValue)
            {
                toolTipPositionXChanged = simulationStepResult.ToolTipPosition.Value.X
                    != simulationStepResult.PreviousToolTipPosition.Value.X;
                toolTipPositionYChanged = simulationStepResult.ToolTipPosition.Value.Y
                    != simulationStepResult.PreviousToolTipPosition.Value.Y;
                toolTipPositionZChanged = simulationStepResult.ToolTipPosition.Value.Z
                    != simulationStepResult.PreviousToolTipPosition.Value.Z;
            }

            // Each block below adds its flag only when that condition is enabled in the mask and
            // met by this step, so the result is always a subset of m_simulationConditions.
            if ((m_simulationConditions &
                    SimulationConditions.Collision
                ) == SimulationConditions.Collision
            )
            {
                returnValue |= simulationStepResult.IsInCollision
                    ? SimulationConditions.Collision
                    : SimulationConditions.None
                    ;
            }

            if ((m_simulationConditions & SimulationConditions.ProximityAlert)
                == SimulationConditions.ProximityAlert)
            {
                if (simulationStepResult.IsInProximityAlert)
                {
                    returnValue |= SimulationConditions.ProximityAlert;
                }
            }

            if ((m_simulationConditions & SimulationConditions.AxisOverrun)
                == SimulationConditions.AxisOverrun)
            {
                if (simulationStepResult.IsInAxisOverrun)
                {
                    returnValue |= SimulationConditions.AxisOverrun;
                }
            }

            if ((m_simulationConditions &
                    SimulationConditions.OperationChange
                ) == SimulationConditions.OperationChange
            )
            {
                if (isFirstMoveOfOperation)
                {
                    returnValue |= SimulationConditions.OperationChange;
                }
            }

            if ((m_simulationConditions &
                    SimulationConditions.ToolChange
                ) == SimulationConditions.ToolChange
            )
            {
                if (newToolNumberIsSelected)
                {
                    returnValue |= SimulationConditions.ToolChange;
                }
            }

            if ((m_simulationConditions &
                    SimulationConditions.ToolInspection
                ) == SimulationConditions.ToolInspection
            )
            {
                // ToolInspection is reported for any move whose flags include InspectionMove, not
                // only for first moves.
                if ((simulationStepResult.Move.Flags &
                        MoveFlags.InspectionMove
                    ) == MoveFlags.InspectionMove
                )
                {
                    returnValue |= SimulationConditions.ToolInspection;
                }
            }

            if ((m_simulationConditions &
                    SimulationConditions.XChange
                ) == SimulationConditions.XChange
            )
            {
                if (toolTipPositionXChanged) { returnValue |= SimulationConditions.XChange; }
            }

            if ((m_simulationConditions & SimulationConditions.YChange)
                == SimulationConditions.YChange)
            {
                if (toolTipPositionYChanged) { returnValue |= SimulationConditions.YChange; }
            }

            if ((m_simulationConditions &
                    SimulationConditions.ZChange
                ) == SimulationConditions.ZChange
            )
            {
                if (toolTipPositionZChanged) { returnValue |= SimulationConditions.ZChange; }
            }

            // m_stepNumber is one-based: a step number of 5 matches Index 4. It matches only when
            // InterpolationFactor is exactly 1.0, so positions partway through that step don't
            // match.
            if ((m_simulationConditions
                    & SimulationConditions.StepMatch
                ) == SimulationConditions.StepMatch
                && (m_stepNumber == (simulationPosition.Index + 1))
                && (simulationPosition.InterpolationFactor == 1.0))
            {
                returnValue |= SimulationConditions.StepMatch;
            }

            if ((m_simulationConditions & SimulationConditions.OpNoMatch)
                == SimulationConditions.OpNoMatch)
            {
                if (isFirstMoveOfOperation)
                {
                    // At an operation's first move, its number goes into a predicate from
                    // Range<int>. The flag is set if any range in m_operationNumbers satisfies it;
                    // a non-null FirstOrDefault result means one did.
                    var containsPredicate = Range<int>.GetContainsPredicate(
                        simulationStepResult.Operation.OperationInfo.OperationNo);

                    if (m_operationNumbers.FirstOrDefault(containsPredicate) != null)
                    {
                        returnValue |= SimulationConditions.OpNoMatch;
                    }
                }
            }

            // ToolNoMatch is set when the newly selected tool's number equals m_toolNumber.
            // Nothing is added if there is no tool value or no new selection on this move.
            if (((m_simulationConditions
                    & SimulationConditions.ToolNoMatch)
                == SimulationConditions.ToolNoMatch) && newToolNumberIsSelected)
            {
                if (simulationStepResult.Operation.Tool.HasValue
                    && simulationStepResult.Operation.Tool.Value.ToolInfo.ToolNumber == m_toolNumber)
                {
                    returnValue |= SimulationConditions.ToolNoMatch;
                }
            }

            // Value matches are tested only on steps that moved along that axis. A tool resting at
            // the target reports the match when it arrives, not on later steps that leave X
            // unchanged.
            if ((m_simulationConditions & SimulationConditions.XValueMatch)
                == SimulationConditions.XValueMatch && toolTipPositionXChanged)
            {
                if (Math.Abs(simulationStepResult.ToolTipPosition.Value.X - (float)m_xValue)
                    <= epsilon)
                {
                    returnValue |= SimulationConditions.XValueMatch;
                }
            }

            if ((m_simulationConditions & SimulationConditions.YValueMatch)
                == SimulationConditions.YValueMatch && toolTipPositionYChanged)
            {
                if (Math.Abs(simulationStepResult.ToolTipPosition.Value.Y - (float)m_yValue)
                    <= epsilon)
                {
                    returnValue |= SimulationConditions.YValueMatch;
                }
            }

            if ((m_simulationConditions & SimulationConditions.ZValueMatch)
                == SimulationConditions.ZValueMatch && toolTipPositionZChanged)
            {
                if (Math.Abs(simulationStepResult.ToolTipPosition.Value.Z - (float)m_zValue)
                    <= epsilon)
                {
                    returnValue |= SimulationConditions.ZValueMatch;
                }
            }

            // Exceeded fires when the new coordinate lies within epsilon of the target, or when
            // Module1.XexceedsY returns true for the current, previous and target values with
            // epsilon. The previous position is present here because the change flag required it.
            if ((m_simulationConditions
                    & SimulationConditions.XValueExceeded
                ) == SimulationConditions.XValueExceeded && toolTipPositionXChanged)
            {
                var xValue = simulationStepResult.ToolTipPosition.Value.X;
                var previousXValue = simulationStepResult.PreviousToolTipPosition.Value.X;
                var cmpValue = m_xValue;

                if ((Math.Abs(xValue - (float)cmpValue) <= epsilon)
                    || global::Module1.XexceedsY(xValue, previousXValue, (float)cmpValue, epsilon)
                )
                {
                    returnValue |= SimulationConditions.XValueExceeded;
                }
            }

            if ((m_simulationConditions  &
                    SimulationConditions.YValueExceeded
                ) == SimulationConditions.YValueExceeded && toolTipPositionYChanged)
            {
                var yValue = simulationStepResult.ToolTipPosition.Value.Y;
                var previousYValue = simulationStepResult.PreviousToolTipPosition.Value.Y;
                var cmpValue = m_yValue;

                if ((Math.Abs(yValue - (float)cmpValue) <= epsilon)
                    || global::Module1.XexceedsY(yValue, previousYValue, (float)cmpValue, epsilon)
                )
                {
                    returnValue |= SimulationConditions.YValueExceeded;
                }
            }

            if ((m_simulationConditions
                    & SimulationConditions.ZValueExceeded
                ) == SimulationConditions.ZValueExceeded && toolTipPositionZChanged)
            {
                var zValue = simulationStepResult.ToolTipPosition.Value.Z;
                var previousZValue = simulationStepResult.PreviousToolTipPosition.Value.Z;
                var cmpValue = m_zValue;

                if ((Math.Abs(zValue - (float)cmpValue) <= epsilon)
                    || global::Module1.XexceedsY(zValue, previousZValue, (float)cmpValue, epsilon)
                )
                {
                    returnValue |= SimulationConditions.ZValueExceeded;
                }
            }

            return returnValue;
        }
    }
}

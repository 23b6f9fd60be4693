/*
 * Tells the simulation how many interpolation steps a move is split into, using the operation list
 * and the stream parameters.
 */
using System;

namespace MeldeRix
{
    public class VerifySimulationPositionInterpolator: ISimulationPositionInterpolator
    {
        ISimStreamParameterAdapter m_parameters;
        OperationList<VerifyOperation, VerifyMove> m_operations;

        public VerifySimulationPositionInterpolator(OperationList<VerifyOperation, VerifyMove> operations, ISimStreamParameterAdapter parameters)
        {
            m_parameters = parameters;
            m_operations = operations;
        }

        public int GetNumInterpolationSteps(int operationIndex, int moveIndex)
        {
            // Both indices are checked against the list before any lookup. An out-of-range value
            // throws ArgumentOutOfRangeException naming that parameter.
            if (operationIndex < 0 || operationIndex >= m_operations.Count)
            {
                throw new ArgumentOutOfRangeException("operationIndex");
            }

            if (moveIndex < 0 || moveIndex >= m_operations[operationIndex].Count)
            {
                throw new ArgumentOutOfRangeException("moveIndex");
            }

            // One step is the default. It applies when interpolation is off and to the first move
            // of an operation, which has no earlier move to interpolate from.
            int numSteps = 1;
            if (m_parameters.IsInterpolationEnabled() && moveIndex > 0)
            {
                VerifyOperation operation = m_operations[operationIndex];
                VerifyMove nextMove = operation[moveIndex];

                // Interpolates from the previous move to this one, and the step count is limited
                // by the configured maximum interpolation length.
                VerifyMoveInterpolator interpolator = new VerifyMoveInterpolator(operation[moveIndex - 1], nextMove, false);
                numSteps = interpolator.GetNumInterpolationSteps(m_parameters.GetInterpolationMaxLength(), true);
            }
            return numSteps;
        }

    }
}

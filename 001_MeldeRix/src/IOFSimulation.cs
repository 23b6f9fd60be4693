using System;

namespace MeldeRix
{
    /// <summary>
    /// Simulation of an IOF session, whose combined operations start and end as a whole.
    /// </summary>
    public abstract class IOFSimulation : Simulation
    {
        protected IOFSimulation(SimulationType simType, DataProvider simulationData, IMoveLengthCalculator<IOperation<IMove>, IMove> moveLengthCalculator, ISimStreamParameterAdapter simulationParameters, IExpensiveComputationHandler expComputationHandler)
            : base(simType, simulationData, moveLengthCalculator, simulationParameters, expComputationHandler)
        {
        }

        public event EventHandler CombinedOperationStarting;
        public event EventHandler CombinedOperationEnded;
    }

    /// <summary>
    /// Simulation of the whole machine.
    /// </summary>
    public abstract class MachineSimulation : Simulation
    {
        protected MachineSimulation(SimulationType simType, DataProvider simulationData, IMoveLengthCalculator<IOperation<IMove>, IMove> moveLengthCalculator, ISimStreamParameterAdapter simulationParameters, IExpensiveComputationHandler expComputationHandler)
            : base(simType, simulationData, moveLengthCalculator, simulationParameters, expComputationHandler)
        {
        }
    }
}

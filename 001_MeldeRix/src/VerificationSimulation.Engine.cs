/*
 * Ties VerificationSimulation to a MultiVerifier: the constructor passes its other arguments on to
 * the base class and keeps the verifier, and DestroyEngine drops that reference.
 */
namespace MeldeRix
{
    public partial class VerificationSimulation
    {
        public VerificationSimulation(SimulationType simType, DataProvider simulationData, IMoveLengthCalculator<IOperation<IMove>, IMove> moveLengthCalculator, ISimStreamParameterAdapter simulationParameters, IExpensiveComputationHandler expComputationHandler, MultiVerifier verifier)
            : base(simType, simulationData, moveLengthCalculator, simulationParameters, expComputationHandler)
        {
            m_verifier = verifier;
        }

        private void DestroyEngine()
        {
            m_verifier = null;
        }
    }
}

/*
 * The constructor stores the five collaborators it is given without checking them, and creates
 * empty stock and bookmark maps, two separate locks and an empty stack of captured frame ranges.
 * The two Clear helpers empty the maps in place, so any reference already taken to a map stays
 * valid.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using MeldeRix.Util;

namespace MeldeRix
{
    public abstract partial class Simulation
    {
        protected Simulation(SimulationType simType, DataProvider simulationData, IMoveLengthCalculator<IOperation<IMove>, IMove> moveLengthCalculator, ISimStreamParameterAdapter simulationParameters, IExpensiveComputationHandler expComputationHandler)
        {
            m_simType = simType;
            m_simulationData = simulationData;
            m_moveLengthCalculator = moveLengthCalculator;
            m_simulationParameters = simulationParameters;
            m_expComputationHandler = expComputationHandler;
            m_stocks = new Dictionary<int, Stock>();
            m_bookmarks = new Dictionary<SimulationPosition, Bookmark>();
            m_simulationLock = new CriticalSection();
            m_instanceLock = new CriticalSection();
            // Unlike the two dictionaries, a ConcurrentStack accepts pushes and pops from several
            // threads without either lock.
            m_capturedFrameRanges = new ConcurrentStack<Range<int>>();
        }

        private void ClearStocks()
        {
            m_stocks.Clear();
        }

        private void ClearBookmarks()
        {
            m_bookmarks.Clear();
        }
    }
}

/*
 * Collision-checking simulation: engine creation, bounding boxes, stock setup, reset and stepping.
 * A step or jump records the new simulation position and the machine position of its move, looked
 * up in the verify operations. Tool tip positions come from VerifyMoveUtil in workpiece
 * coordinates. Flush blocks until the collision-check queue reports all jobs finished.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeRix.Util;

namespace MeldeRix
{
	public partial class CollisionCheckingSimulation
	{
		public CollisionCheckingSimulation(SimulationType simType, DataProvider simulationData, IMoveLengthCalculator<IOperation<IMove>, IMove> moveLengthCalculator, ISimStreamParameterAdapter simulationParameters, IExpensiveComputationHandler expComputationHandler)
			: base(simType, simulationData, moveLengthCalculator, simulationParameters, expComputationHandler)
		{
		}

		/// <summary>
		/// Releases the collision checker of the engine.
		/// </summary>
		private void Destroy()
		{
			m_collisionChecker = null;
		}

		/// <summary>
		/// Waits until the queued collision checks have run.
		/// </summary>
		public override void Flush()
		{
			// With no collision-check thread, Flush returns at once without waiting.
			m_collCheckThread?.FinishedAllJobs.WaitOne();
		}

		protected override void InternalRecreateEngine()
		{
			m_collisionChecker = new WelrivikCollisionChecker();
		}

		/// <summary>
		/// The stock box unites the meshes of the stocks, every other box those of all kinematic nodes.
		/// </summary>
		public override BoundingBoxf GetBoundingBox(SimulationBoundingBoxType bboxType)
		{
			BoundingBoxCalculator calculator = new BoundingBoxCalculator();
			if (bboxType == SimulationBoundingBoxType.Stock)
			{
				// Empty stocks are skipped and each stock's mesh is taken at 0f.
				foreach (Stock stock in Stocks.Values.Where(s => !s.IsEmpty))
					calculator.Add(stock.GetMesh(0f).BoundingBox);
			}
			else
			{
				foreach (KinematicNode node in SimulationData.Kinematics.Items)
					calculator.Add(node.Mesh.BoundingBox);
			}
			// Null when no box was added, e.g. when every stock is empty.
			return calculator.BoundingBox;
		}

		/// <summary>
		/// One stock for each stock node of the kinematics, holding its mesh.
		/// </summary>
		protected override List<Stock> InternalInitializeSimulation()
		{
			// One stock per stock node, in the order the Stocks dictionary enumerates its values.
			return SimulationData.Kinematics.Stocks.Values.Select(node => (Stock)new CollisionCheckingSimulationStock { Mesh = node.Mesh }).ToList();
		}

		protected override void InternalResetSimulation()
		{
			m_curCollisionCheckedSimulationPosition = null;
			m_curMachinePosition = null;
			m_curCollCheckedTool = null;
			m_stepNumber = 0;
		}

		protected override void InternalNextStep(SimulationPosition currentPos, SimulationPosition nextPos, out Optional<Vectorf> previousToolTipPos, out Optional<Vectorf> toolTipPos)
		{
			// On the first step there is no current position, so the previous tool tip is empty.
			previousToolTipPos = currentPos != null ? GetToolTipPosition(currentPos) : Optional<Vectorf>.Empty;
			toolTipPos = GetToolTipPosition(nextPos);
			m_stepNumber++;
			// After counting the step, it delegates to InternalJumpTo, so a step and a jump leave
			// the same position state.
			InternalJumpTo(currentPos, nextPos);
		}

		protected override void InternalJumpTo(SimulationPosition curPos, SimulationPosition newPosition)
		{
			m_curCollisionCheckedSimulationPosition = newPosition;
			m_curMachinePosition = VerifyMoveUtil.GetMove(SimulationData.VerifyOperations, newPosition).MachinePosition;
		}

		private Optional<Vectorf> GetToolTipPosition(SimulationPosition position)
		{
			// The operation at position.OperationIndex supplies the frame for the move's tool tip.
			return VerifyMoveUtil.GetPositionInWCS(SimulationData.VerifyOperations[position.OperationIndex], VerifyMoveUtil.GetMove(SimulationData.VerifyOperations, position));
		}
	}
}

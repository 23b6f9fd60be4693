using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using MeldeRix.Util;


namespace MeldeRix
{
	/// <summary>
	/// The COLLISION_CHECKING_SIMULATION provides collision checking during replay.
	/// </summary>
	/// <remarks>
	/// The simulation performs a collision test between the machine and the Workpiece
	/// whenever the CollisionCheck method is invoked. The replay is stopped and a report with an event type
	/// COLLISION is issued if a collision occurs. Note that configuration block "Tool_With_Collision_Check"
	/// is required for the collision check to be performed. Regardless of the settings in sim.ini, the command line
	/// options -collcheck-cutter-tip and collcheck-holders-shank will override this. Note also that volume checking
	/// cannot be turned on/off dynamically between individual collision check simulation steps.
	/// </remarks>
	public partial class CollisionCheckingSimulation : Simulation
	{
		class CollisionCheckerCommand { }
		class ObjectPositionChange
		{
			public readonly string id;
			public readonly TransformationMatrixManaged from;
			public readonly TransformationMatrixManaged to;

			public ObjectPositionChange(string id, TransformationMatrixManaged from, TransformationMatrixManaged to)
			{
				this.id = id;
				this.from = from;
				this.to = to;
			}
		}
		class BufferedObjectChangeCommand : CollisionCheckerCommand
		{
			public readonly List<ObjectPositionChange> commands;
		}

		class CallCollCheck : CollisionCheckerCommand
		{
			public readonly int stepNumber;
			public readonly bool reportCollisions;
		}


		class ToolCollCheckComponent
		{
			public readonly ToolWithMetaData Tool;

			public TransformationMatrixManaged LastToolPosition;
			public TransformationMatrixManaged LastUpperWirePosition;
			public TransformationMatrixManaged LastLowerWirePosition;
			public Dictionary<int, TransformationMatrixManaged> LastDrillPosition;

			public readonly string idTool;
			public readonly string idWireUpperHolder;
			public readonly string idWireLowerHolder;
			public readonly Dictionary<int, string> idBlockDrills;
		}


		private bool m_disposed;

		WelrivikCollisionChecker m_collisionChecker;
		bool m_collisionCheckingEnabled;

		private bool m_reportCollisions;
		private bool m_enableToolAgainstFixture;
		private bool m_enableToolAgainstWorkpiece;
		private bool m_hasWorkpiece;
		private bool m_hasFixture;
		private bool m_betweenMoveChecking;

		#region Backplot Caching
		SimulationPosition m_curCollisionCheckedSimulationPosition;

		Dictionary<LatheComponents, TransformationMatrixManaged> m_curMachinePosition;

		ToolCollCheckComponent m_curCollCheckedTool;

		private Dictionary<ToolWithMetaData, ToolCollCheckComponent> m_toolCompMap;

		private HashSet<LatheComponents> m_collisionCheckingAgainstWorkpieceSet;
		#endregion

		private Dictionary<string, MachinePart> m_partIdMap;

		#region Background thread
		private AsyncJobQueue<CollisionCheckerCommand> m_collCheckThread;
		private ExceptionCache m_collCheckThreadExceptionCache;
		private object m_collCheckLock = new object();
		#endregion

		int m_stepNumber;

		internal bool KeepBackgroundThreadRunning
		{
			get { return m_collCheckThread.KeepBackgroundThreadRunning; }
			set { m_collCheckThread.KeepBackgroundThreadRunning = value; }
		}

		// single id for left/right or right/left setup, allowing to access static fixtures on both sets of coll check model data
		static readonly string idWorkpieceLeft = "Left Workpiece";
		static readonly string idWorkpieceRight = "Right Workpiece";

		/// <summary>
		/// The left stock maps to the left workpiece id, and every other component maps to the
		/// right one.
		/// </summary>
		static string idWorkpiece(LatheComponents comp)
		{
			if (comp == LatheComponents.LEFT_STOCK)
				return idWorkpieceLeft;
			else
				return idWorkpieceRight;
		}

		private void internalDispose()
		{
			// The flag is set before Destroy runs so other code can see the instance is being torn
			// down, and it is set only on explicit disposal.
			m_disposed = true;
			Destroy();
		}

		private void internalDisposeSync()
		{
			Destroy();
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// The base Dispose runs in a finally block so the Simulation locks and collections are
			// still released if Destroy throws.
			if (disposing)
			{
				try
				{
					internalDispose();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					internalDisposeSync();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}

using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;


using MeldeRix.Graphics;
using MeldeRix.Util;

namespace MeldeRix
{
	/// <summary>
	/// Services that provide regen/refine capabilities, combined with jog utility
	/// </summary>
	public abstract partial class Simulation : SimStreamRefineNotifier, IRedrawRequiredNotifier, ISimulation
	{
		private readonly SimulationType m_simType;
		private readonly DataProvider m_simulationData;
		private readonly IMoveLengthCalculator<IOperation<IMove>, IMove> m_moveLengthCalculator;
		private readonly ISimStreamParameterAdapter m_simulationParameters;

		private readonly IExpensiveComputationHandler m_expComputationHandler;

		/// <summary>
		/// The dispatcher object to execute delegates from the UI thread.
		/// </summary>
		private IDispatcher m_uiThreadDispatcher;
		private IDispatcher m_simThreadDispatcher;

		private readonly Dictionary<int, Stock> m_stocks;
		private readonly Dictionary<SimulationPosition, Bookmark> m_bookmarks;

		private CriticalSection m_simulationLock;
		private CriticalSection m_instanceLock;

		private SimulationPosition m_currentPosition;
		private SimulationPosition m_maxSimulatedPosition;

		private volatile ConcurrentStack<Range<int>> m_capturedFrameRanges;

		private bool m_isReplaying;
		private bool m_isPlaying;

		private bool m_wasCollisionReported;
		private bool m_wasProximityAlertReported;
		private bool m_wasAxisOverrunReported;

		private TriangulationFrameCacheMode m_frameCacheMode;
		private bool m_isTriangulationFrameCacheEnabled;

		private bool m_forceStockAndWorkpieceReset;


		#region Events
		public abstract void Flush();

		/// <summary>
		///  The RedrawRequired event occurs when the model needs to be redrawn.
		/// </summary>
		public virtual event EventHandler RedrawRequired;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the RedrawRequired event.
		/// </summary>
		protected virtual void raise_RedrawRequired(object sender, EventArgs e)
		{
			// Copying the delegate to a local first means a handler unsubscribing on another
			// thread between the null check and the call cannot cause a NullReferenceException.
			EventHandler handler = this.RedrawRequired;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		///  The Report event occurs when new information is available for the progress display in UI.
		/// </summary>
		public virtual event EventHandler<ReportEventArgs> Report;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the Report event.
		/// </summary>
		protected virtual void raise_Report(object sender, ReportEventArgs e)
		{
			// The event is read into a local so the null check and the call see the same delegate,
			// even if subscribers change concurrently.
			EventHandler<ReportEventArgs> handler = this.Report;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		///  The ResetReport event occurs when new information reset information is available for the progress display in UI.
		/// </summary>
		public virtual event EventHandler<EventArgs> ResetReport;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the ResetReport event.
		/// </summary>
		protected virtual void raise_ResetReport(object sender, EventArgs e)
		{
			EventHandler<EventArgs> handler = this.ResetReport;
			if (handler != null)
			{
				handler(sender, e);
			}
		}


		/// <summary>
		///  The Initialized event occurs when the initialization completed.
		/// </summary>
		public virtual event EventHandler Initialized;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the Initialized event.
		/// </summary>
		protected virtual void raise_Initialized(object sender, EventArgs e)
		{
			EventHandler handler = this.Initialized;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		///  The event occurs before the reset of the simulation is performed.
		/// </summary>
		public virtual event EventHandler BeforeResetSimulation;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the BeforeResetSimulation event.
		/// </summary>
		protected virtual void raise_BeforeResetSimulation(object sender, EventArgs e)
		{
			EventHandler handler = this.BeforeResetSimulation;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		///  The event occurs after the reset of the simulation is performed.
		/// </summary>
		public virtual event EventHandler AfterResetSimulation;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the AfterResetSimulation event.
		/// </summary>
		protected virtual void raise_AfterResetSimulation(object sender, EventArgs e)
		{
			EventHandler handler = this.AfterResetSimulation;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		/// <summary>
		///  The NodeDisplayAttributesInvalidated event occurs when the model's display attributes
		///  associated to a node have temporarily changed.
		/// </summary>
		public event EventHandler<NodeIdEventArgs> NodeDisplayAttributesInvalidated;

		/// <summary>
		// The callback implements the raise_ method that
		// triggers the NodeDisplayAttributesInvalidated event.
		/// </summary>
		protected void raise_NodeDisplayAttributesInvalidated(object sender, NodeIdEventArgs e)
		{
			EventHandler<NodeIdEventArgs> handler = this.NodeDisplayAttributesInvalidated;
			if (handler != null)
			{
				handler(sender, e);
			}
		}
		#endregion

		protected abstract void InternalRecreateEngine();

		/// <summary>
		/// Gets the IO type of this simulation.
		/// </summary>
		public virtual SimulationType SimType => m_simType;

		/// <summary>
		/// Gets the Data provider associated with the simulation.
		/// </summary>
		public virtual DataProvider SimulationData => m_simulationData;
		/// <summary>
		/// Gets the list of operations associated with simulation.
		/// </summary>
		public virtual IOperationList<IOperation<IMove>, IMove> Operations
			=> MoveLengthCalculator.OperationList;

		public virtual IMoveLengthCalculator<IOperation<IMove>, IMove> MoveLengthCalculator
			=> m_moveLengthCalculator;
		public virtual ISimStreamParameterAdapter SimulationParameters => m_simulationParameters;

		/// <summary>
		///     Gets or sets the current replay position in the simulated tool path.
		/// </summary>
		public virtual SimulationPosition CurrentPosition
		{
			get
			{
				return m_currentPosition;
			}
			private set
			{
				m_currentPosition = value;
			}
		}

		/// <summary>Gets the stocks.</summary>
		/// <value>The stocks.</value>
		public virtual IReadOnlyDictionary<Int32, Stock> Stocks => m_stocks;

		public IReadOnlyDictionary<SimulationPosition, Bookmark> Bookmarks => m_bookmarks;
		
		public IExpensiveComputationHandler ExpensiveComputationHandler => m_expComputationHandler;

		#region MachSimulationPosition
		public virtual bool IsAffectedByChangedSettings(SettingsCategoryFlags changedCategories)
		{
			return false;
		}
		#endregion

		public IDispatcher SimulationThreadDispatcher
		{
			get
			{
				return m_simThreadDispatcher;
			}
			set
			{
				m_simThreadDispatcher = value;
			}
		}


		/// <summary>
		/// Gets the simulation locker object. Can be used to lock the simulation instance from multiple threads (while using the using-construct). Threads
		/// entering the critical section will be locked until all other threads have left the critical section.
		/// </summary>
		public CriticalSection GetCriticalSection()
		{
			// A null lock marks a disposed instance, because internalDisposeSync sets both locks
			// to null, so callers get ObjectDisposedException instead of a null reference.
			if (m_simulationLock == null)
			{
				throw new ObjectDisposedException(GetType().Name);
			}

			return m_simulationLock;
		}

		/// <summary>
		/// Gets the simulation instance locker object. Can be used to lock the simulation instance from multiple threads (while using the using-construct). Threads
		/// entering the critical section will be locked until all other threads have left the critical section.
		/// </summary>
		/// <remarks>
		/// use GetCriticalSection if you need to lock during simulation
		/// </remarks>
		public CriticalSection GetInstanceCriticalSection()
		{
			// Same disposed check as GetCriticalSection, since m_instanceLock is cleared during
			// disposal.
			if (m_instanceLock == null)
			{
				throw new ObjectDisposedException(GetType().Name);
			}

			return m_instanceLock;
		}
		/// <summary>
		/// Gets the bounding box this simulation covers.
		/// </summary>
		/// <param name="bboxType">Type of the box.</param>
		/// <returns>the bounding box</returns>
		public abstract BoundingBoxf GetBoundingBox(SimulationBoundingBoxType bboxType);


		#region Dispose implementation
		#region Sync Methods

		private void internalDispose()
		{
			// Stocks and bookmarks are cleared only on explicit disposal; the locks are released
			// last so nothing else is torn down after they are gone.
			ClearStocks();
			ClearBookmarks();

			internalDisposeSync();
		}

		/// <summary>
		/// This is the only cleanup run from the finalizer path. Each lock is read into a local,
		/// disposed if present and then set to null, so running it twice is harmless.
		/// </summary>
		private void internalDisposeSync()
		{
			CriticalSection simulationLock = m_simulationLock;
			if (simulationLock != null)
			{
				simulationLock.Dispose();
			}
			m_simulationLock = null;

			CriticalSection instanceLock = m_instanceLock;
			if (instanceLock != null)
			{
				instanceLock.Dispose();
			}
			m_instanceLock = null;
		}
		#endregion

		#region Dispose Overrides
		/// <summary>
		///     Dispose the simulation.
		/// </summary>
		/// <param name="disposing">if set to <c>true</c> call dispose explicit.</param>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// On explicit disposal the managed collections are cleared as well, while the
			// finalizer path only releases the locks. The finally block makes sure the base class
			// is disposed even if cleanup throws.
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
		#endregion
		#endregion

		/// <summary>
		/// Gets the quality setting for the current render mode.
		/// </summary>
		/// <remarks>
		/// The triangulation quality setting for the different replay modes:<br/>
		/// - 0: Simulation replay without triangulation<br/>
		/// - 1: Default triangulation quality, suitable for simulation replay/playback<br/>
		/// - 2: Coarse triangulation for faster playback. Must be enabled in configuration (sim.ini)<br/>
		/// - 3-5: Finer triangulation for collision checking, analysis, remote viewer, and tool path verification
		/// </remarks>
		/// <param name="mode"></param>
		/// <returns>The quality setting for the current triangulation mode</returns>
		public int GetTriangulationQuality(TriangulationFrameCacheMode mode)
		{
			var settings = this.SimulationData.Settings.Instance.VerifySettings;
			switch (mode)
			{
				case TriangulationFrameCacheMode.Disabled:
					// Coarse quality 2 is used only while playback is running and fast rendering
					// is on; stepping or jumping keeps the default quality 1.
					if (m_isPlaying && settings.FastRendering)
						return 2;
					return 1;

				case TriangulationFrameCacheMode.Capture:
					// The configured capture quality is clamped to the range 0..5; for example 7
					// becomes 5 and -1 becomes 0.
					return System.Math.Max(0, System.Math.Min(5, settings.ReplayCaptureQuality));

				case TriangulationFrameCacheMode.Replay:
					// Replay draws from captured frames, so no new triangulation is needed and
					// quality 0 is returned.
					return 0;

				default:
					// Any new TriangulationFrameCacheMode value has to get a case here, or this
					// throws at runtime.
					throw new NotImplementedException("Unknown triangulation frame cache mode::");
			}
		}


		public bool IsTriangulationFrameCacheEnabled
		{
			get { return m_isTriangulationFrameCacheEnabled; }
		}

		public bool ForceStockAndWorkpieceReset
		{
			get { return m_forceStockAndWorkpieceReset; }
			set { m_forceStockAndWorkpieceReset = value; }
		}

		/// <summary>
		/// The stack is exposed as a plain IEnumerable, so callers enumerate a snapshot and cannot
		/// push or pop ranges.
		/// </summary>
		public IEnumerable<Range<int>> CapturedFrameRanges
		{
			get { return m_capturedFrameRanges; }
		}

		/// <summary>
		/// Initializes the simulation.
		/// </summary>
		protected abstract List<Stock> InternalInitializeSimulation();

		/// <summary>
		/// Resets the simulation back to the initial state
		/// </summary>
		/// <remarks>
		/// The states of all components in the simulation are set back to the initial state, before
		/// the first step is carried out.
		/// </remarks>
		protected abstract void InternalResetSimulation();
		
		/// <summary>
		/// Advances the simulation by one step
		/// </summary>
		/// <remarks>
		/// The new position is stored as current position
		/// </remarks>
		protected abstract void InternalNextStep(SimulationPosition currentPos, SimulationPosition nextPos, out Optional<Vectorf> previousToolTipPos, out Optional<Vectorf> toolTipPos);
		
		/// <summary>
		/// Jumps to specific position in the simulation.
		/// </summary>
		protected abstract void InternalJumpTo(SimulationPosition curPos, SimulationPosition newPosition);
	}
}

/*
 * Tests the simulation core. For VerificationSimulation it checks triangulation quality per cache
 * mode, its two locks, disposal and the protected raise methods. It also tests the interpolator's
 * step count, the jaw-axis bookkeeping and reset flag in LoopSpecificExtraData, and the text
 * StepContextImpl prints for one position. Private state is set by reflection. A RealProxy stands
 * in for the parameter adapter, so interpolation can be switched on or off while every float
 * parameter reads 3.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using MeldeRix.Util;
using OpenTK;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// The simulation core: a VerificationSimulation, interpolation steps, loop data and the step text.
    /// </summary>
    public class SimulationTests
    {
        // Reaches the protected raise_ methods.
        private class RaisingSimulation : VerificationSimulation
        {
            public RaisingSimulation(DataProvider data)
                : base(SimulationType.Verify, data, null, null, null, null) { }

            /// <summary>
            /// The arguments are raised in array order, one event each, which the subscriber test
            /// compares against.
            /// </summary>
            public void RaiseAll(EventArgs[] a)
            {
                raise_RedrawRequired(this, a[0]);
                raise_Report(this, (ReportEventArgs)a[1]);
                raise_ResetReport(this, a[2]);
                raise_Initialized(this, a[3]);
                raise_BeforeResetSimulation(this, a[4]);
                raise_AfterResetSimulation(this, a[5]);
                raise_NodeDisplayAttributesInvalidated(this, (NodeIdEventArgs)a[6]);
            }
        }

        // Parameters with interpolation on or off; every float is 3.
        private class Parameters : RealProxy
        {
            private readonly bool m_interpolation;

            /// <summary>
            /// The proxy implements ISimStreamParameterAdapter, and every call on its transparent
            /// proxy is routed to Invoke.
            /// </summary>
            private Parameters(bool interpolation) : base(typeof(ISimStreamParameterAdapter)) { m_interpolation = interpolation; }

            public static ISimStreamParameterAdapter Of(bool interpolation) => (ISimStreamParameterAdapter)new Parameters(interpolation).GetTransparentProxy();

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // IsInterpolationEnabled returns the flag and every other member returns a boxed
                // 3f, so any other member called must return float.
                return new ReturnMessage(call.MethodName == "IsInterpolationEnabled" ? (object)m_interpolation : 3f, null, 0, null, call);
            }
        }

        private static DataProvider Data(bool fast = false, int capture = 0)
        {
            var settings = new SimulationSettings { VerifySettings = new VerifySettings { FastRendering = fast, ReplayCaptureQuality = capture } };
            // The two arguments feed VerifySettings, which the triangulation quality rows vary.
            return new DataProvider { Settings = new SimulationSettingsProvider { Instance = settings } };
        }

        private static VerifyMove Move(float x, float y = 0, float z = 0)
        {
            var cnc = new CNCData { Position = new Vectorf(x, y, z), Orientation = Vectorf.UnitZ };
            return new VerifyMove { MoveData = new Optional<VerifyMoveData>(new VerifyMoveData { CNCData = cnc }) };
        }

        private static OperationList<VerifyOperation, VerifyMove> Operations(params VerifyMove[] moves)
        {
            var op = new VerifyOperation();
            foreach (var move in moves)
                op.Add(move);
            // One operation holds all given moves, so move indexes are positions in that single
            // list.
            return new OperationList<VerifyOperation, VerifyMove>(new[] { op });
        }

        private static int Steps(VerifyMove previous, VerifyMove next, int op = 0, int move = 1, bool interpolation = true)
        {
            // With the default move index 1, the count covers the step from the first move to the
            // second.
            return new VerifySimulationPositionInterpolator(Operations(previous, next), Parameters.Of(interpolation)).GetNumInterpolationSteps(op, move);
        }

        /// <summary>
        /// Rows: in mode 0 the quality is 2 only when playing with fast rendering, otherwise 1. In
        /// mode 1 capture 7 gives 5 and capture -1 gives 0. In mode 2 the quality is 0.
        /// </summary>
        [Theory]
        [InlineData(0, false, true, 0, 1)]
        [InlineData(0, true, true, 0, 2)]
        [InlineData(0, true, false, 0, 1)]
        [InlineData(1, false, false, 7, 5)]
        [InlineData(1, false, false, -1, 0)]
        [InlineData(2, true, true, 3, 0)]
        public void TriangulationQualityFollowsTheMode(int mode, bool playing, bool fast, int capture, int expected)
        {
            using (var sim = new RaisingSimulation(Data(fast, capture)))
            {
                // No first-commit line starts playback, so the playing state is set directly.
                typeof(Simulation).GetField("m_isPlaying", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sim, playing);

                Assert.Equal(expected, sim.GetTriangulationQuality((TriangulationFrameCacheMode)mode));
            }
        }

        [Fact]
        public void LocksWorkUntilDisposeClearsStocksAndBookmarks()
        {
            // TryEnter runs on a thread-pool task and the caller blocks on its result, so this
            // tests the lock from another thread; a successful entry is left again at once.
            Func<CriticalSection, bool> enterElsewhere = section => Task.Run(() =>
            {
                bool entered = section.TryEnter();
                if (entered) section.Leave();
                return entered;
            }).Result;
            var sim = new RaisingSimulation(Data());
            Assert.True(sim.GetCriticalSection().TryEnter());
            // The test thread holds the critical section, so another thread cannot enter, while
            // the instance critical section is a separate lock.
            Assert.False(enterElsewhere(sim.GetCriticalSection()));
            Assert.True(enterElsewhere(sim.GetInstanceCriticalSection()));
            sim.GetCriticalSection().Leave();
            Assert.True(enterElsewhere(sim.GetCriticalSection()));
            // Nothing in the first commit fills them, so the test adds to the dictionaries behind them.
            ((IDictionary<int, Stock>)sim.Stocks).Add(1, new Stock());
            ((IDictionary<SimulationPosition, Bookmark>)sim.Bookmarks).Add(new SimulationPosition(), new Bookmark());

            sim.Dispose();

            // Dispose empties both dictionaries, and afterwards both lock getters throw
            // ObjectDisposedException.
            Assert.Empty(sim.Stocks);
            Assert.Empty(sim.Bookmarks);
            Assert.Throws<ObjectDisposedException>(() => sim.GetCriticalSection());
            Assert.Throws<ObjectDisposedException>(() => sim.GetInstanceCriticalSection());
        }

        [Fact]
        public void RaiseMethodsReachTheirSubscribers()
        {
            var args = new[] { new EventArgs(), new ReportEventArgs(0, null), new EventArgs(), new EventArgs(), new EventArgs(), new EventArgs(), new NodeIdEventArgs() };
            var seen = new List<EventArgs>();
            // The generic local method converts to each event's handler type, so one method
            // subscribes to all seven events.
            void Add<T>(object s, T e) where T : EventArgs => seen.Add(e);
            using (var sim = new RaisingSimulation(Data()))
            {
                sim.RedrawRequired += Add;
                sim.Report += Add;
                sim.ResetReport += Add;
                sim.Initialized += Add;
                sim.BeforeResetSimulation += Add;
                sim.AfterResetSimulation += Add;
                sim.NodeDisplayAttributesInvalidated += Add;

                sim.RaiseAll(args);
            }
            // EventArgs compares by reference, so this shows each event passed its own argument
            // through unchanged and in order.
            Assert.Equal(args, seen);
        }

        /// <summary>
        /// The moves run from x 10 to x 10 minus distance with every float parameter at 3. Ten
        /// units need ceil(10/3) = 4 steps, and 3 units fit in one. Move index 0, a zero-length
        /// move, or interpolation off each give a single step.
        /// </summary>
        [Theory]
        [InlineData(1, 10f, true, 4)]
        [InlineData(0, 10f, true, 1)]
        [InlineData(1, 10f, false, 1)]
        [InlineData(1, 0f, true, 1)]
        [InlineData(1, 3f, true, 1)]
        public void InterpolationStepsOfAtMostMaxLengthCoverTheMove(int moveIndex, float distance, bool interpolation, int expected)
        {
            Assert.Equal(expected, Steps(Move(10), Move(10 - distance), 0, moveIndex, interpolation));
        }

        [Theory]
        [InlineData(-1, 0)]
        [InlineData(1, 0)]
        [InlineData(0, -1)]
        [InlineData(0, 2)]
        public void InterpolationStepsOutsideTheListsThrow(int op, int move)
        {
            // The data has one operation of two moves, so operation -1 or 1 and move -1 or 2 fall
            // outside it.
            Assert.Throws<ArgumentOutOfRangeException>(() => Steps(Move(0), Move(1), op, move));
        }

        [Fact]
        public void HeldJawAxesAreStrippedFromSegmentsAndResetFollowsTransferAndForce()
        {
            var data = new LoopSpecificExtraData(new List<string>(), new List<string>(), true, false);
            foreach (string jaw in new[] { "J1", "J1", "J2" })
                data.AddToJawTranslationAxisThatWillNotChangeNextLoop(jaw);
            // J1 was added twice and removed once, yet only J2 is left, so no second J1 survives
            // the single remove.
            data.RemoveFromJawTranslationAxisThatWillNotChangeNextLoop("J1");
            Assert.Equal(new[] { "J2" }, data.JawTranslationAxisThatWillNotChangeNextLoop);
            // Set replaces the held list, so J2 is gone and only J3 and J4 remain.
            data.SetJawTranslationAxisThatWillNotChangeNextLoop(new List<string> { "J3", "J4" });
            // The not-updated list is taken from the held list at this point, so X, added
            // afterwards, is neither stripped nor blocked.
            data.SetListOfJawAxisNotUpdatedWithValuesFromOperation();
            data.AddToJawTranslationAxisThatWillNotChangeNextLoop("X");
            var segment = new MachineMoveSegment { AxisValues = new[] { "X", "J3", "J4", "Z", "J3" }.Select(n => new AxisValue { Name = n }).ToList() };

            data.ApplyLoopSpecificExtraData(segment);

            // Both J3 entries are stripped along with J4, and X and Z keep their order.
            Assert.Equal(new[] { "X", "Z" }, segment.AxisValues.Select(v => v.Name));
            Assert.False(data.ShouldUpdateValueForAxis("J4"));
            Assert.True(data.ShouldUpdateValueForAxis("X"));

            // With a transfer no reset is needed, unless one is forced.
            Assert.False(data.ResetStockAndWorkpiece);
            data.CutOffHappenedInLastLoop = true;
            // Forcing the reset leaves the not-updated list empty and both flags false, including
            // the cut-off flag set just before.
            data.ResetStockAndWorkpiece = true;
            Assert.Empty(data.ListOfJawTranslationAxisNotUpdatedWithValuesFromOperation);
            Assert.False(data.TransferStockHappenedInSimulation || data.CutOffHappenedInLastLoop);
            data.TransferStockHappenedInSimulation = true;
            Assert.True(data.ResetStockAndWorkpiece);
            data.ResetStockAndWorkpiece = false;
            Assert.False(data.ResetStockAndWorkpiece);
            data.TransferStockHappenedInSimulation = false;
            // With the transfer flag cleared, the getter reads true even though the stored value
            // was set to false.
            Assert.True(data.ResetStockAndWorkpiece);
        }

        [Fact]
        public void StepTextListsPropertiesThenFramesThenComponents()
        {
            var components = (LatheComponents[])Enum.GetValues(typeof(LatheComponents));
            var move = Move(1, 2, 3);
            // Only the component with value 0 is shifted to x 1; the rest sit at x 0, and all at y
            // 2, z 3.
            move.MachinePosition = components.ToDictionary(c => c, c => new TransformationMatrixManaged(Matrix4.CreateTranslation(c == 0 ? 1 : 0, 2, 3)));
            var operations = Operations(Move(0), move);
            operations[0].Tool = new Optional<ToolWithMetaData>(new ToolWithMetaData { ToolInfo = new ToolInfo { ToolNumber = 7 } });
            var node = new KinematicNode { Mesh = new Meshf { BoundingBox = new BoundingBoxf(new Vectorf(0, 0, 0), new Vectorf(1, 1, 1)) } };
            // The single node, with a unit box, is the stock only for component 0.
            var kinematics = new Kinematics { Items = new List<KinematicNode> { node }, Stocks = new Dictionary<LatheComponents, KinematicNode> { { 0, node } } };
#pragma warning disable 618
            // Warning 618 is the obsolete-member warning, suppressed only around this call.
            string text = new StepContextImpl(new DataProvider { VerifyOperations = operations, Kinematics = kinematics },
                new SimulationPosition { Index = 4, MoveIndex = 1, InterpolationFactor = 0.5f }).ToString();
#pragma warning restore 618

            var lines = text.Split('\n');
            foreach (var property in typeof(StepContextImpl).GetProperties())
                Assert.Single(lines, l => l.StartsWith(property.Name + ": "));
            Assert.Contains("ToolId: 7", lines);
            Assert.Contains("IsInterpolatedPosition: True", lines);
            int previous = text.IndexOf("\nFeedRate: ");
            foreach (string section in new[] { "Frames[LEFT_STOCK]" }.Concat(components.Select(c => "MachinePos Matrix[" + (int)c + "]")))
                Assert.True(previous < (previous = text.IndexOf("\n" + section + ": ")), section);
            // Component 0's translation (1,2,3) moves the unit box to (1,2,3) through (2,3,4). The
            // [^M]* keeps the match inside one section, and component 1, which has no stock node,
            // prints "No Item".
            Assert.Matches(@"MachinePos Matrix\[0\]: [^M]*Bbox: \(1, 2, 3\) \| \(2, 3, 4\)\nMachinePos Matrix\[1\]: [^M]*No Item", text);
        }
    }
}

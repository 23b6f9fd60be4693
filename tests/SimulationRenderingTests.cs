using System;
using System.Collections.Generic;
using System.Reflection;
using MeldeRix.Util;
using OpenTK;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// The backplot, machine, IOF and verification renderings: their backplotters, boxes,
    /// transforms and disposal.
    /// </summary>
    public class SimulationRenderingTests
    {
        /// <summary>
        /// The box is whatever the test sets, and Dispose records Name in the shared log instead of
        /// releasing anything.
        /// </summary>
        private class LoggingBackPlotter : BackPlotter
        {
            public List<string> Log;
            public string Name;
            public BoundingBoxf Box;
            public override BoundingBoxf GetBoundingBox(bool visibleOnly) => Box;
            public override void Dispose() => Log.Add(Name);
        }

        private class LoggingListener : EngineListener
        {
            public List<string> Log;
            /// <summary>
            /// Logs the fixed name "listener", so a log entry does not say which rendering the
            /// listener came from.
            /// </summary>
            public override void Dispose() => Log.Add("listener");
        }

        private class LoggingViewModel : MachineViewModel
        {
            public List<string> Log;
            /// <summary>
            /// Logs the fixed name "viewModel", so a log entry does not say which rendering the
            /// view model came from.
            /// </summary>
            public override void Dispose() => Log.Add("viewModel");
        }

        /// <summary>
        /// CurrentPosition has no public setter: the simulation's own override stands in for its
        /// stepping.
        /// </summary>
        private class VerifySim : VerificationSimulation
        {
            public SimulationPosition Position;
            public BoundingBoxf Box;
            public VerifySim(DataProvider data) : base(SimulationType.Verify, data, null, null, null, null) { }
            /// <summary>
            /// A null Position stands for a simulation with no current position; the tests use both
            /// cases.
            /// </summary>
            public override SimulationPosition CurrentPosition => Position;
            public override BoundingBoxf GetBoundingBox(SimulationBoundingBoxType bboxType) => Box;
        }

        private class MachineSim : MachineSimulation
        {
            public BoundingBoxf Box;
            public MachineSim(DataProvider data) : base(SimulationType.MachineSimulation, data, null, null, null) { }
            public override BoundingBoxf GetBoundingBox(SimulationBoundingBoxType bboxType) => Box;
            /// <summary>
            /// The stepping hooks do nothing, and InternalNextStep throws a NullReferenceException
            /// through `throw null`, so any test that stepped this simulation would fail.
            /// </summary>
            public override void Flush() { }
            protected override void InternalRecreateEngine() { }
            protected override List<Stock> InternalInitializeSimulation() => null;
            protected override void InternalResetSimulation() { }
            protected override void InternalNextStep(SimulationPosition c, SimulationPosition n, out Optional<Vectorf> p, out Optional<Vectorf> t) => throw null;
            protected override void InternalJumpTo(SimulationPosition c, SimulationPosition n) { }
        }

        private class IofSim : IOFSimulation
        {
            public BoundingBoxf Box;
            public IofSim(DataProvider data) : base(SimulationType.MachineSimulation, data, null, null, null) { }
            public override BoundingBoxf GetBoundingBox(SimulationBoundingBoxType bboxType) => Box;
            public override void Flush() { }
            protected override void InternalRecreateEngine() { }
            protected override List<Stock> InternalInitializeSimulation() => null;
            protected override void InternalResetSimulation() { }
            protected override void InternalNextStep(SimulationPosition c, SimulationPosition n, out Optional<Vectorf> p, out Optional<Vectorf> t) => throw null;
            protected override void InternalJumpTo(SimulationPosition c, SimulationPosition n) { }
        }

        /// <summary>
        /// The IOF rendering leaves GetStockTransform to the base, which has none.
        /// </summary>
        private class IofRendering : IOFSimulationRendering
        {
            /// <summary>
            /// Null until a test sets it; GetStockTransform returns it for every stock id.
            /// </summary>
            public TransformationMatrixManaged Stock;
            /// <summary>
            /// The base receives a single backplotter keyed by a default ArmOrTurretStockPair, plus
            /// a view model and listener that log to the same list as the backplotter.
            /// </summary>
            public IofRendering(IOFSimulation simulation, BackPlotter backplotter, List<string> log)
                : base(simulation, new LoggingViewModel { Log = log }, new LoggingListener { Log = log }, new Dictionary<ArmOrTurretStockPair, BackPlotter> { { new ArmOrTurretStockPair(), backplotter } }) { }
            public override TransformationMatrixManaged GetStockTransform(string stockId) => Stock;
        }

        /// <summary>
        /// xUnit creates a new class instance for each test, so every test starts with an empty
        /// log.
        /// </summary>
        private readonly List<string> m_log = new List<string>();

        /// <summary>
        /// One move standing LEFT_STOCK at (1,2,3) and RIGHT_STOCK at (4,5,6), its tool at
        /// (1,2,3) along Z; the default stock position is at (7,8,9) and the WCS turns 90 degrees
        /// about Z.
        /// </summary>
        private static DataProvider Data()
        {
            VerifyOperation operation = new VerifyOperation();
            operation.Add(new VerifyMove
            {
                MachinePosition = new Dictionary<LatheComponents, TransformationMatrixManaged> { { LatheComponents.LEFT_STOCK, Translation(1, 2, 3) }, { LatheComponents.RIGHT_STOCK, Translation(4, 5, 6) } },
                MoveData = new Optional<VerifyMoveData>(new VerifyMoveData { CNCData = new CNCData { Position = new Vectorf(1, 2, 3), Orientation = Vectorf.UnitZ } }),
            });
            // DefaultStockPosition is the transform the backplot tests expect when there is no
            // current move or the stock id is absent from the move.
            return new DataProvider
            {
                VerifyOperations = new OperationList<VerifyOperation, VerifyMove>(new[] { operation }),
                DefaultStockPosition = new TransformationMatrixManagedD(Matrix4d.CreateTranslation(7, 8, 9)),
                Wcs = new TransformationMatrixManagedD(Matrix4d.CreateRotationZ(Math.PI / 2)),
                Geometries = new List<WireframeGeometry>(),
                Settings = new SimulationSettingsProvider(),
            };
        }

        private static TransformationMatrixManaged Translation(float x, float y, float z)
        {
            // In OpenTK a translation matrix keeps x in M41, which is the element the stock
            // transform test reads.
            return new TransformationMatrixManaged(Matrix4.CreateTranslation(x, y, z));
        }

        private static void AssertPoint(Vectorf p, float x, float y, float z)
        {
            // Four decimal places absorb the float rounding left by the double-precision 90 degree
            // rotation.
            Assert.Equal(x, p.X, 4);
            Assert.Equal(y, p.Y, 4);
            Assert.Equal(z, p.Z, 4);
        }

        /// <summary>
        /// Calls a protected member of SimulationRendering on the rendering's own override.
        /// </summary>
        private static T Call<T>(SimulationRendering rendering, string name, params object[] args)
        {
            // GetMethod looks up the protected member on the base type, and Invoke still
            // dispatches virtually, so the rendering's own override runs.
            return (T)typeof(SimulationRendering).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(rendering, args);
        }

        private static Delegate Handlers(object owner, Type declaring, string eventName)
        {
            // A field-like event keeps its subscribers in a private field of the same name on the
            // declaring type, and that field is null when no handler is attached.
            return (Delegate)declaring.GetField(eventName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private LoggingBackPlotter BackPlotter(string name = "backplotter")
        {
            return new LoggingBackPlotter { Log = m_log, Name = name };
        }

        private MachineSimulationRendering Machine(MachineSimulation simulation, BackPlotter backplotter, TransformationMatrixManaged geometriesTransform, TransformationMatrixManaged toolpathTransform)
        {
            return new MachineSimulationRendering(simulation, new LoggingViewModel { Log = m_log }, new LoggingListener { Log = m_log }, backplotter, geometriesTransform, toolpathTransform);
        }

        [Fact]
        public void EachRenderingListsItsBackPlotters()
        {
            BackPlotter backplotter = BackPlotter();

            // Each rendering exposes the single backplotter it was given as a one-element list.
            Assert.Equal(new[] { backplotter }, new BackplotSimulationRendering(new VerifySim(Data()), backplotter).BackPlotters);
            Assert.Equal(new[] { backplotter }, new VerificationSimulationRendering(new VerifySim(Data()), backplotter).BackPlotters);
            Assert.Equal(new[] { backplotter }, Machine(new MachineSim(Data()), backplotter, null, null).BackPlotters);
            Assert.Equal(new[] { backplotter }, new IofRendering(new IofSim(Data()), backplotter, m_log).BackPlotters);
        }

        [Fact]
        public void SimulationBoundingBoxComesFromTheSimulation()
        {
            BoundingBoxf box = new BoundingBoxf(new Vectorf(0, 0, 0), new Vectorf(1, 1, 1));
            // A null backplotter is enough here because only the simulation's box is read.
            var backplot = new BackplotSimulationRendering(new VerifySim(Data()) { Box = box }, null);
            var machine = Machine(new MachineSim(Data()) { Box = box }, null, null, null);
            var iof = new IofRendering(new IofSim(Data()) { Box = box }, null, m_log);

            foreach (SimulationRendering rendering in new SimulationRendering[] { backplot, machine, iof })
            {
                // Assert.Same shows the box is passed through by reference, not rebuilt.
                Assert.Same(box, Call<BoundingBoxf>(rendering, "GetSimulationBoundingBox", SimulationBoundingBoxType.Stock));
            }
        }

        /// <summary>
        /// Rows: with no position the default stock x of 7 is used. With a position, a null id
        /// gives LEFT_STOCK at x 1 and RIGHT_STOCK gives x 4. LEFT_CHUCK is not in the move's
        /// MachinePosition, so it falls back to the default x of 7.
        /// </summary>
        [Theory]
        [InlineData(false, null, 7f)]
        [InlineData(true, null, 1f)]
        [InlineData(true, "RIGHT_STOCK", 4f)]
        [InlineData(true, "LEFT_CHUCK", 7f)]
        public void BackplotStockTransformIsTheCurrentMovesMachinePosition(bool positioned, string stockId, float expectedX)
        {
            // A default SimulationPosition lands on the data's only move, as the x values 1 and 4
            // in the rows show.
            var simulation = new VerifySim(Data()) { Position = positioned ? new SimulationPosition() : null };

            TransformationMatrixManaged transform = new BackplotSimulationRendering(simulation, null).GetStockTransform(stockId);

            Assert.Equal(expectedX, transform.Matrix.M41);
        }

        [Fact]
        public void BackplotFocusTransformsAreTheWcsTimesTheInverse()
        {
            var simulation = new VerifySim(Data()) { Position = new SimulationPosition() };
            var rendering = new BackplotSimulationRendering(simulation, null);

            // The simulation has a position, but the rendering's SimulationPosition is still
            // unset, so there is no tool focus transform yet.
            Assert.Null(Call<TransformationMatrixManaged>(rendering, "GetToolFocusTransform"));

            rendering.SimulationPosition = simulation.Position;
            // The WCS turns first, then the inverse of the tool (or stock) at (1,2,3) moves back.
            AssertPoint(new Vectorf().TransformedPoint(Call<TransformationMatrixManaged>(rendering, "GetToolFocusTransform")), -1, -2, -3);
            // A null stock id resolves to LEFT_STOCK, also at (1,2,3). Applied to the origin, the
            // rotation changes nothing, so both transforms give (-1,-2,-3).
            AssertPoint(new Vectorf().TransformedPoint(Call<TransformationMatrixManaged>(rendering, "GetStockFocusTransform", new object[] { null })), -1, -2, -3);
        }

        [Fact]
        public void MachineMovesBothCornersOfTheWireframeAndToolpathBoxes()
        {
            DataProvider data = Data();
            WireframeGeometry geometry = new WireframeGeometry();
            geometry.AddRange(new[] { new List<Vectorf> { new Vectorf(0, 0, 0), new Vectorf(1, 2, 3) } });
            data.Geometries.Add(geometry);
            LoggingBackPlotter backplotter = BackPlotter();
            backplotter.Box = new BoundingBoxf(new Vectorf(0, 0, 0), new Vectorf(1, 1, 1));
            // Worked boxes: the wireframe corners (0,0,0) and (1,2,3) shifted by x 10 give
            // (10,0,0) to (11,2,3). The backplotter box (0,0,0) to (1,1,1) shifted by y 5 gives
            // (0,5,0) to (1,6,1).
            var rendering = Machine(new MachineSim(data), backplotter, Translation(10, 0, 0), Translation(0, 5, 0));

            BoundingBoxf wireframe = Call<BoundingBoxf>(rendering, "GetWireframeBoundingBox", true);
            BoundingBoxf toolpath = Call<BoundingBoxf>(rendering, "GetToolpathBoundingBox", true);

            AssertPoint(wireframe.LowerLeft, 10, 0, 0);
            AssertPoint(wireframe.UpperRight, 11, 2, 3);
            AssertPoint(toolpath.LowerLeft, 0, 5, 0);
            AssertPoint(toolpath.UpperRight, 1, 6, 1);
            // Without a transform the wireframes are drawn as they are.
            wireframe = Call<BoundingBoxf>(Machine(new MachineSim(data), null, null, null), "GetWireframeBoundingBox", true);
            AssertPoint(wireframe.UpperRight, 1, 2, 3);
            // A session that sent no geometries has no wireframe box.
            data.Geometries = null;
            // The rendering reads Geometries from the shared DataProvider when it is called, so
            // clearing it after construction still takes effect.
            Assert.Null(Call<BoundingBoxf>(rendering, "GetWireframeBoundingBox", true));
        }

        [Fact]
        public void IOFStockFocusTransformIsTheInverseStockTransform()
        {
            var rendering = new IofRendering(new IofSim(Data()), null, m_log);

            // Without a stock transform there is nothing to invert, so the focus transform is
            // null.
            Assert.Null(Call<TransformationMatrixManaged>(rendering, "GetStockFocusTransform", "LEFT_STOCK"));

            rendering.Stock = Translation(1, 2, 3);
            // The inverse of the translation (1,2,3) moves the origin to (-1,-2,-3).
            AssertPoint(new Vectorf().TransformedPoint(Call<TransformationMatrixManaged>(rendering, "GetStockFocusTransform", "LEFT_STOCK")), -1, -2, -3);
        }

        [Fact]
        public void DisposeReleasesEachPartOnceInOrder()
        {
            var backplot = new BackplotSimulationRendering(new VerifySim(Data()), BackPlotter("backplot"));
            var verificationSimulation = new VerifySim(Data());
            var verification = new VerificationSimulationRendering(verificationSimulation, BackPlotter("verification"));
            var iofSimulation = new IofSim(Data());
            var iof = new IofRendering(iofSimulation, BackPlotter("iof"), m_log);
            // Checking that handlers exist before disposal gives meaning to the null checks after
            // it.
            Assert.NotNull(Handlers(verificationSimulation, typeof(Simulation), "AfterResetSimulation"));
            Assert.NotNull(Handlers(iofSimulation, typeof(IOFSimulation), "CombinedOperationEnded"));

            backplot.Dispose();
            // Disposing twice must not release anything twice; the log below holds each
            // backplotter name once.
            backplot.Dispose();
            verification.Dispose();
            verification.Dispose();
            Machine(new MachineSim(Data()), BackPlotter("machine"), null, null).Dispose();
            iof.Dispose();

            // Machine and IOF renderings release the backplotter, then the listener, then the view
            // model. Backplot and verification renderings log only their backplotter.
            Assert.Equal(new[] { "backplot", "verification", "machine", "listener", "viewModel", "iof", "listener", "viewModel" }, m_log);
            // After disposal the backplotter slot stays in the list but holds null.
            Assert.Equal(new BackPlotter[] { null }, backplot.BackPlotters);
            Assert.Null(Handlers(verificationSimulation, typeof(Simulation), "BeforeResetSimulation"));
            Assert.Null(Handlers(verificationSimulation, typeof(Simulation), "AfterResetSimulation"));
            Assert.Null(Handlers(iofSimulation, typeof(IOFSimulation), "CombinedOperationStarting"));
            Assert.Null(Handlers(iofSimulation, typeof(IOFSimulation), "CombinedOperationEnded"));
            // The IOF rendering also detaches from RedrawRequired on the settings provider, which
            // it reaches through the simulation's data.
            Assert.Null(Handlers(iofSimulation.SimulationData.Settings, typeof(SimulationSettingsProvider), "RedrawRequired"));
        }
    }
}

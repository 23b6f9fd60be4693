/*
 * Tests the OpenGL rendering components through the Module1 lists that glVertex3f, glColor4f and
 * glMultMatrixf fill, the only GL output read here. Rendering fakes both IRendering and
 * ISimStreamParameterAdapter with settable visibilities and fixed colours and alphas, and it
 * records and draws each renderer passed to RenderMeshRenderer. Scene builds a DataProvider with
 * one move and a default stock position, so each placement shows up as element 12 of the recorded
 * matrix. Each case checks what a component draws at once, defers to the transparent list, frees
 * or leaves out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MeldeRix.Graphics.OpenGL;
using MeldeRix.Util;
using OpenTK;
using Xunit;
using CV = MeldeRix.ComponentVisibility;
using Planes = MeldeRix.Util.Pair<MeldeRix.SectionPlaneDefinition, MeldeRix.SectionPlaneDefinition>;

namespace MeldeRix.Tests
{
	/// <summary>
	/// The rendering components: what they draw and what they defer.
	/// </summary>
	public class RenderingTests : IDisposable
	{
		public RenderingTests()
		{
			// The lists are static and xunit makes a new instance for each test, so they are
			// cleared here.
			Module1.Vertices.Clear();
			Module1.Colors.Clear();
			Module1.Matrices.Clear();
		}

		/// <summary>
		/// ShowDebugUi is static, and one test turns it on.
		/// </summary>
		public void Dispose() => UbvsIniParams.ShowDebugUi = false;

		private class Rendering : IRendering, ISimStreamParameterAdapter
		{
			public CV Stock, Initial, Workpiece, Fixture, Toolpath;
			public bool Wireframes, Received;
			public Planes Planes;
			public DataProvider Data = new DataProvider();
			public List<IRenderer> Rendered = new List<IRenderer>();
			public Dictionary<KinematicNode, MeshRenderer> Meshes = new Dictionary<KinematicNode, MeshRenderer>();
			public RenderingOptions m_options { get; } = new RenderingOptions();
			public ISimStreamParameterAdapter m_paramAdapter => this;
			public DataProvider m_dataProvider => Data;
			public RedrawRequiredBroadcaster Broadcaster { get; } = new RedrawRequiredBroadcaster();
			/// <summary>
			/// One MeshRenderer per node, created on first use, so tests can compare Rendered with
			/// the renderer of a given node.
			/// </summary>
			public MeshRenderer GetMeshRenderer(KinematicNode node) => Meshes.TryGetValue(node, out var m) ? m : Meshes[node] = new MeshRenderer();
			public bool UpdatePickingColorIfRequired(object pickingIdentifier) => m_options.IsPicking;
			public void RenderMeshRenderer(IRenderer renderer, object pickingIdentifier, bool isTransparent)
			{
				// The renderer is recorded and then drawn at once, so a Graphics.Renderer's GL
				// calls reach the Module1 lists.
				Rendered.Add(renderer);
				(renderer as Graphics.Renderer)?.DoRendering();
			}
			public float GetLineWidthScale() => 1;
			public Planes GetSectionPlanes(int stockId) => Planes;
			public CV GetToolpathVis() => Toolpath;
			public bool GetShowWireframeGeometries() => Wireframes;
			public bool IsInterpolationEnabled() => false;
			public float GetInterpolationMaxLength() => 0;
			public CV GetStockVis() => Stock;
			public CV GetInitialStockVis() => Initial;
			public CV GetWorkpieceVis() => Workpiece;
			public CV GetFixtureVis() => Fixture;
			public float GetInitialStockAlpha() => .25f;
			public float GetWorkpieceAlpha() => .5f;
			public float GetFixtureAlpha() => .75f;
			public bool ShouldUseReceivedColors() => Received;
			public Color GetInitialStockColor() => Color.Red;
			public Color GetWorkpieceColor() => Color.Lime;
			public Color GetFixtureColor() => Color.Blue;
		}

		private class Parent : RenderingComponent
		{
			private ToolRendering m_child;
			private WireframeRendering m_none = null;
			public Parent(IRendering rendering, ToolRendering child) : base(null, null, rendering) { m_child = child; }
			public override void Draw(List<RenderableItem> transparentItems) { }
			/// <summary>
			/// Exposes the protected RenderItem to the tests.
			/// </summary>
			public void Render(RenderableItem item, List<RenderableItem> transparentItems) => RenderItem(item, transparentItems);
		}

		private class Item : RenderableItem
		{
			public Item(IRendering rendering) : base(rendering) { }
			/// <summary>
			/// A transparent item whose centre (1, 2, 3) is the one vertex drawn when ShowDebugUi
			/// is on.
			/// </summary>
			public override CV GetVisibility() => CV.CV_TRANSPARENT;
			public override Vectorf GetCenterPoint() => new Vectorf(1, 2, 3);
		}

		private class StockSimulation : VerificationSimulation
		{
			public Dictionary<int, Stock> StockMap = new Dictionary<int, Stock>();
			public StockSimulation() : base(SimulationType.Verify, null, null, null, null, null) { }
			public override IReadOnlyDictionary<int, Stock> Stocks => StockMap;
		}

		private class AbstractRenderer : SimStreamAbstractRenderer
		{
			public int Frees;
			public override void FreeResources() => Frees++;
		}

		private class Plotter : BackPlotter
		{
			public bool Result;
			public int Draws;
			/// <summary>
			/// Counts draws; Result is Draw's return value, which decides whether ToolpathRendering
			/// raises RedrawRequired.
			/// </summary>
			public override bool Draw(RenderingOptions options) { Draws++; return Result; }
		}

		/// <summary>
		/// One move, with the first node's component at x 7 and the default stock position at x 3.
		/// </summary>
		private static Rendering Scene(params KinematicNode[] nodes)
		{
			var op = new VerifyOperation();
			// The first node's comp is placed by a translation of 7 on x; GL matrices are
			// column-major, so x sits at index 12 of the recorded matrix.
			op.Add(new VerifyMove { MachinePosition = new Dictionary<LatheComponents, TransformationMatrixManaged> { { nodes[0].comp, new TransformationMatrixManaged(Matrix4.CreateTranslation(7, 0, 0)) } } });
			var r = new Rendering();
			r.Data.VerifyOperations = new OperationList<VerifyOperation, VerifyMove>(new[] { op });
			r.Data.DefaultStockPosition = new TransformationMatrixManagedD(Matrix4d.CreateTranslation(3, 0, 0));
			r.Data.Kinematics = new Kinematics { Items = nodes.ToList() };
			r.Data.RenderingProperties = new RenderingProperties();
			// Yellow is the received colour that ShouldUseReceivedColors selects.
			r.Data.RenderingProperties.AddDisplayInfo(nodes[0].comp, Color.Yellow);
			return r;
		}

		[Theory]
		[InlineData(false, 1, 1)]
		[InlineData(true, 2, 0)]
		public void RenderItemDrawsDefersOrSkips(bool picking, int drawn, int deferred)
		{
			var nodes = new[] { new KinematicNode { IsStock = true }, new KinematicNode { IsWorkpiece = true }, new KinematicNode { IsFixture = true } };
			var r = Scene(nodes);
			// Stock keeps default(CV) and is drawn, the transparent workpiece is deferred and the
			// hidden fixture skipped, giving 1 drawn and 1 deferred. While picking, the workpiece
			// is drawn at once instead, giving 2 drawn and none deferred.
			r.Workpiece = CV.CV_TRANSPARENT;
			r.Fixture = CV.CV_HIDE;
			r.m_options.IsPicking = picking;
			var transparent = new List<RenderableItem>();

			new StockRelatedObjectRendering(r.Data, r, r).Draw(transparent);

			Assert.Equal(nodes.Take(drawn).Select(r.GetMeshRenderer), r.Rendered);
			Assert.Equal(deferred, transparent.Count);
		}

		[Fact]
		public void RenderItemThrowsForOtherVisibility()
		{
			var r = Scene(new KinematicNode { IsWorkpiece = true });
			// A visibility that RenderItem has no case for makes Draw throw
			// InvalidOperationException.
			r.Workpiece = (CV)3;
			Assert.Throws<InvalidOperationException>(() => new StockRelatedObjectRendering(r.Data, r, r).Draw(null));
		}

		[Fact]
		public void DeferredItemCenterPointWithDebugUi()
		{
			UbvsIniParams.ShowDebugUi = true;
			var r = new Rendering();

			// With ShowDebugUi on, rendering the transparent item emits its centre as a single
			// vertex.
			new Parent(r, null).Render(new Item(r), new List<RenderableItem>());

			Assert.Equal(new[] { 1f, 2f, 3f }, Module1.Vertices.Single());
		}

		[Fact]
		public void PositionReachesChildComponents()
		{
			var child = new ToolRendering(null, null, null);
			var position = new SimulationPosition();

			// Rendering is null here; setting the position only has to reach m_child.
			new Parent(null, child).SimulationPosition = position;

			Assert.Same(position, child.SimulationPosition);
		}

		/// <summary>
		/// Stock without a position gives the initial stock's red with alpha .25 at the default
		/// stock position, x 3. Workpiece at a position gives lime .5 at the move's x 7. Fixture
		/// gives blue .75 at x 7, or the received yellow (255, 255, 0) with the same alpha when
		/// Received is set. glColor4f takes 0 to 1, so the bytes are divided by 255.
		/// </summary>
		[Theory]
		[InlineData(0, false, false, 255, 0, 0, .25f, 3)]
		[InlineData(1, true, false, 0, 255, 0, .5f, 7)]
		[InlineData(2, true, false, 0, 0, 255, .75f, 7)]
		[InlineData(2, true, true, 255, 255, 0, .75f, 7)]
		public void KinematicNodeByKind(int kind, bool atPosition, bool received, int red, int green, int blue, float alpha, float x)
		{
			var r = Scene(new KinematicNode { IsStock = kind == 0, IsWorkpiece = kind == 1, IsFixture = kind == 2 });
			r.Received = received;
			var component = new StockRelatedObjectRendering(r.Data, r, r) { SimulationPosition = atPosition ? new SimulationPosition() : null };

			component.Draw(null);

			Assert.Equal(new[] { red / 255f, green / 255f, blue / 255f, alpha }, Module1.Colors.Single());
			Assert.Equal(x, Module1.Matrices.Single()[12]);
		}

		[Fact]
		public void StockRenderingMakesVerifierItemsOnce()
		{
			var renderer = new AbstractRenderer();
			// Only stock 0 exists in the simulation; the RIGHT_STOCK entry holds no verifier and
			// adds no item.
			var verifiers = new Dictionary<LatheComponents, WelrivikVerification> { [0] = new WelrivikVerification { myAbstractRenderer = renderer }, [LatheComponents.RIGHT_STOCK] = null };
			var simulation = new StockSimulation();
			simulation.StockMap[0] = new VerificationSimulationStock();
			var node = new KinematicNode { IsStock = true };
			// The stock node is second, so the move's x 7 translation goes to the first node, not
			// to it.
			var r = Scene(new KinematicNode(), node);
			r.Stock = CV.CV_TRANSPARENT;
			var component = new StockRendering(r.Data, r, r, new MultiVerifier(verifiers), simulation);
			var transparent = new List<RenderableItem>();

			component.Draw(transparent);
			component.Draw(transparent);
			component.FreeResources();

			Assert.IsType<RenderableVerifier>(transparent[0]);
			// Both draws defer the same RenderableVerifier, so it is built once and reused, and
			// FreeResources frees its renderer only once.
			Assert.Equal(new[] { transparent[0], transparent[0] }, transparent);
			Assert.Equal(1, renderer.Frees);
			// Deferred, it is drawn at the default stock position with its stock node's mesh.
			transparent[0].Draw();
			Assert.Equal(3, Module1.Matrices.Single()[12]);
			Assert.Same(r.Meshes[node], r.Rendered.Single());
		}

		/// <summary>
		/// Shown: one draw, and its true result raises one RedrawRequired. Hidden: nothing. Hidden
		/// with ignoreVisibility: drawn, but its false result raises nothing.
		/// </summary>
		[Theory]
		[InlineData(CV.CV_SHOW, false, true, 1, 1)]
		[InlineData(CV.CV_HIDE, false, true, 0, 0)]
		[InlineData(CV.CV_HIDE, true, false, 1, 0)]
		public void ToolpathRenderingDrawsBackplotter(CV visibility, bool ignoreVisibility, bool redraw, int draws, int redraws)
		{
			var r = new Rendering { Toolpath = visibility };
			var plotter = new Plotter { Result = redraw };
			int raised = 0;
			r.Broadcaster.RedrawRequired += (s, e) => raised++;

			new ToolpathRendering(r.Data, r, r, plotter, ignoreVisibility).Draw(null);

			Assert.Equal(new[] { draws, redraws }, new[] { plotter.Draws, raised });
		}

		private static WireframeGeometry Wire(Color color, float width, float x)
		{
			var geometry = new WireframeGeometry { Color = color, Width = width };
			geometry.AddRange(new[] { new List<Vectorf> { new Vectorf(x, 0, 0) } });
			return geometry;
		}

		[Fact]
		public void WireframesMergedOnceComplete()
		{
			var r = new Rendering { Wireframes = true };
			r.Data.VerifyOperations = new OperationList<VerifyOperation, VerifyMove>(new VerifyOperation[0]);
			r.Data.Geometries = new List<WireframeGeometry> { Wire(Color.Red, 1, 1), Wire(Color.Blue, 1, 2), Wire(Color.Red, 1, 3), Wire(Color.Red, 2, 4) };
			var component = new WireframeRendering(r.Data, r, r, false);

			component.Draw(null);
			r.Data.VerifyOperations.IsComplete = true;
			component.Draw(null);
			r.Data.Geometries.Add(Wire(Color.Green, 1, 5));
			component.Draw(null);
			r.Wireframes = false;
			component.Draw(null);

			// Across the four draws the four geometries' vertices appear twice, grouped by colour
			// and width so the red width-1 lines (x 1 and 3) come together; the green line added
			// after completion never appears, and 6 renderers are passed in all.
			Assert.Equal(6, r.Rendered.Count);
			Assert.Equal(new float[] { 1, 3, 2, 4, 1, 3, 2, 4 }, Module1.Vertices.Select(v => v[0]));
		}

		[Theory]
		[InlineData(0, 2, 5)]
		[InlineData(3, 0, -2)]
		public void SectionPlaneQuadOnShiftedPlane(float nx, float nz, float shift)
		{
			// Only the first plane is enabled, and its normal is not of unit length.
			var r = new Rendering { Planes = new Planes(new SectionPlaneDefinition { Enabled = true, NormalDirection = new Vectorf(nx, 0, nz), Shift = shift }, new SectionPlaneDefinition()) };
			r.Data.IOFFlavour = true;
			var simulation = new StockSimulation();
			// The box from the origin to (6, 8, 0) has diagonal √(36 + 64) = 10, so the quad
			// reaches 5 from the plane's point along each other axis.
			simulation.StockMap[0] = new Stock { Mesh = new Meshf { BoundingBox = new BoundingBoxf(new Vectorf(0, 0, 0), new Vectorf(6, 8, 0)) } };

			new SectionPlaneRendering(r.Data, simulation, r, r).Draw(null);

			// A quad and its closed outline, on the shifted plane, half the diagonal 10 off its point.
			Assert.Equal(9, Module1.Vertices.Count);
			// The normal lies on x for (3, 0, 0) and on z for (0, 0, 2). That coordinate of each
			// vertex must equal the shift even with a non-unit normal, and the others must be ±5,
			// to 4 decimals.
			int normal = nx != 0 ? 0 : 2;
			foreach (float[] v in Module1.Vertices)
				for (int i = 0; i < 3; i++)
					Assert.Equal(i == normal ? shift : 5, i == normal ? v[i] : Math.Abs(v[i]), 4);
		}

		[Fact]
		public void SorterOrdersFarToNear()
		{
			var sorter = new ViewdirectionCenterpointSorter(new Vectorf(0, 0, 1));

			// With view direction +z, the centre at z 3 compares below the one at z 1, so it sorts
			// first; a pair that is not two GlData compares equal.
			Assert.True(sorter.Compare(new GlData { center = new Vectorf(0, 0, 3) }, new GlData { center = new Vectorf(0, 0, 1) }) < 0);
			Assert.Equal(0, sorter.Compare(null, new Vectorf(0, 0, 1)));
		}
	}
}

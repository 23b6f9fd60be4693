/*
 * Tests SlicingToolpathRenderer, which turns the data from each assigned creator into one slice
 * renderer in Items, draws the slices into Module1.Vertices and unites their bounds. A single fake
 * class serves every creator interface and the picking colour table, returning a finished,
 * cancelled or never-finished task. Slices appear only after PreprocessObject has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MeldeRix.Util;
using Xunit;

namespace MeldeRix.Tests
{
	/// <summary>
	/// The slicing toolpath renderer: its slices, their drawing and their bounding box.
	/// </summary>
	public class ToolpathRendererTests
	{
		/// <summary>
		/// Module1.Vertices is static, so without this clear, vertices left by earlier tests would
		/// enter the drawn-vertex assertion.
		/// </summary>
		public ToolpathRendererTests() => Module1.Vertices.Clear();

		/// <summary>
		/// Gives the point (X, 0, 0) or the line to (X, Y, 0); its tasks are done (State 0), cancelled (1) or pending (2).
		/// </summary>
		private class Creator : IToolpathLineCreator, IToolpathVectorCreator, IToolpathWireVectorCreator, IQuickVerifyCreator, IPickingColorTable
		{
			public float X, Y;
			public int State;
			public object Picked;
			/// <summary>
			/// State 0 gives a completed one-element list and 1 a cancelled task; any other value
			/// gives a task that never completes, because its completion source is never set.
			/// </summary>
			private Task<IReadOnlyList<T>> Make<T>(T value) => State == 0 ? Task.FromResult<IReadOnlyList<T>>(new[] { value })
				: State == 1 ? Task.FromCanceled<IReadOnlyList<T>>(new CancellationToken(true)) : new TaskCompletionSource<IReadOnlyList<T>>().Task;
			public Task<IReadOnlyList<Optional<IEnumerable<Vectorf>>>> GetPolylinesAsync(int op, int from, int to)
				=> Make(new Optional<IEnumerable<Vectorf>>(new[] { new Vectorf(X, 0, 0), new Vectorf(X, Y, 0) }));
			public Optional<Geometry3d> GetGeometry(int op, int to) => default;
			public Task<IReadOnlyList<Optional<Vectorf>>> GetPointsAsync(int op, int from, int to) => Make(new Optional<Vectorf>(new Vectorf(X, 0, 0)));
			public Task<IReadOnlyList<Optional<Vectorf>>> GetOrientationsAsync(int op, int from, int to) => Make(new Optional<Vectorf>(new Vectorf(0, 0, 1)));
			/// <summary>
			/// Returns Picked for every colour index, so a test decides which slice counts as
			/// picked.
			/// </summary>
			public object GetItem(int colorIndex) => Picked;
		}

		/// <summary>
		/// A renderer of an operation with one move.
		/// </summary>
		private static SlicingToolpathRenderer Renderer(Creator table = null)
		{
			// The operation is given a tool because the constructor refuses one without it.
			var op = new VerifyOperation { Tool = new Optional<ToolWithMetaData>(new ToolWithMetaData()) };
			op.Add(new VerifyMove());
			return new SlicingToolpathRenderer(op, 0, 0, 0, null, table, default) { Options = new RenderingOptions() };
		}

		[Fact]
		public void OperationWithoutToolRefused()
		{
			// A bare VerifyOperation has no tool and is refused.
			Assert.Throws<ArgumentException>(() => new SlicingToolpathRenderer(new VerifyOperation(), 0, 0, 0, null, null, default));
		}

		[Theory]
		[InlineData("LineCreator", 0, typeof(ToolpathSliceLinesRenderer))]
		[InlineData("PointCreator", 0, typeof(ToolpathSlicePointsRenderer))]
		[InlineData("VectorCreator", 0, typeof(ToolpathSliceToolVectorRenderer))]
		[InlineData("WireVectorCreator", 0, typeof(ToolpathSliceWireVectorRenderer))]
		[InlineData("QuickVerifyCreator", 0, typeof(ToolpathSliceQuickVerifyRenderer))]
		[InlineData("LineCreator", 1, null)]
		[InlineData("VectorCreator", 2, null)]
		[InlineData(null, 0, null)]
		public void CreatorAddsSliceWhenDataArrived(string creator, int state, Type slice)
		{
			var renderer = Renderer();
			// Creators are set by property name through reflection, so one theory covers each
			// creator kind.
			if (creator != null)
				typeof(SlicingToolpathRenderer).GetProperty(creator).SetValue(renderer, new Creator { State = state });
			// Pending data is given up on a stop.
			if (state == 2)
				renderer.Dispose();

			// Cancelled data (state 1), pending data given up on disposal (state 2) and an unset
			// creator all leave Items empty.
			renderer.PreprocessObject();
			// A second preparation adds no slice.
			renderer.PreprocessObject();

			Assert.Equal(slice == null ? new Type[0] : new[] { slice }, renderer.Items.Select(s => s.GetType()));
		}

		[Theory]
		[InlineData(false, false, "1,2,3")]
		[InlineData(true, false, "1,2")]
		[InlineData(false, true, "2")]
		public void DrawsAllOrLinesOrPickedLine(bool linesOnly, bool identify, string drawn)
		{
			var table = new Creator();
			var renderer = Renderer(table);
			// Each creator's X marks the vertices it produces, so the first coordinate shows which
			// slice drew.
			renderer.LineCreator = new Creator { X = 1 };
			renderer.UpperWireHolderLineCreator = new Creator { X = 2 };
			renderer.UpperWireHolderPointCreator = new Creator { X = 3 };
			renderer.PreprocessObject();
			// The second slice, built from the upper wire-holder line creator, becomes the picked
			// one.
			table.Picked = renderer.Items.ElementAt(1);
			// With lines only, the point slice (3) is skipped; with position identification and a
			// toolpath line set, only the picked slice (2) is drawn.
			renderer.Options = new RenderingOptions { DrawToolpathLinesOnly = linesOnly, IdentifyToolpathPosition = identify, ToolpathLine = new Optional<int>(7) };

			renderer.DoRendering();

			// Distinct first coordinates in drawing order, for example "1,2,3" when all three
			// slices draw.
			Assert.Equal(drawn, string.Join(",", Module1.Vertices.Select(v => v[0]).Distinct()));
		}

		[Fact]
		public void BoundingBoxUnitesSlicesCachedPerKey()
		{
			var renderer = Renderer();
			renderer.LineCreator = new Creator { X = 1, Y = 2 };
			renderer.PointCreator = new Creator { X = -1 };
			// No box exists before preprocessing.
			Assert.Null(renderer.GetBoundingBox(false));
			renderer.PreprocessObject();

			// With argument false no box is given even after preprocessing; with true, the line
			// from (1,0,0) to (1,2,0) and the point (-1,0,0) unite to (-1,0,0)–(1,2,0).
			Assert.Null(renderer.GetBoundingBox(false));
			BoundingBoxf box = renderer.GetBoundingBox(true);
			Assert.Equal("(-1, 0, 0)(1, 2, 0)", box.LowerLeft.ToString() + box.UpperRight);
			// With PositionToStartFrom at 1 the call returns null, so the box computed for start
			// position 0 is not reused.
			renderer.PositionToStartFrom = 1;
			Assert.Null(renderer.GetBoundingBox(true));
		}
	}
}

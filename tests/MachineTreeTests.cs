/*
 * Checks double dispatch on the machine tree: each node, held as a plain Node, calls the Visit
 * overload for its own type on RecordingVisitor, which logs the kind and Id. The nodes are chained
 * through their first constructor argument, the parent, and the last asserts read back the tail
 * stock's parent, mesh, colour and tool flag.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace MeldeRix.Tests
{
    public class MachineTreeTests
    {
        private class RecordingVisitor : INodeVisitor
        {
            public readonly List<string> Visits = new List<string>();

            public void Visit(AxisNode node) { Visits.Add("Axis " + node.Id); }

            public void Visit(RotationAxisNode node) { Visits.Add("Rotation " + node.Id); }

            public void Visit(TransformationNode node) { Visits.Add("Transformation " + node.Id); }

            public void Visit(TailStockNode node) { Visits.Add("TailStock " + node.Id); }
        }

        [Fact]
        public void EachNodeReachesItsOwnVisitOverload()
        {
            var root = new TransformationNode(null, "base", new TransformationMatrixManaged());
            var x = new AxisNode(root, "X", -10, 10, 0, 1, Vectorf.UnitX);
            var c = new RotationAxisNode(x, "C", 0, 360, 0, 90, Vectorf.UnitZ, new Vectorf());
            var mesh = new Meshf();
            var tailStock = new TailStockNode(c, "tail", mesh, Color.Red);
            var visitor = new RecordingVisitor();

            // The static type here is Node, so each logged kind shows the overload chosen inside
            // AcceptVisitor, not at this call.
            foreach (Node node in new Node[] { root, x, c, tailStock })
                node.AcceptVisitor(visitor);

            Assert.Equal(new[] { "Transformation base", "Axis X", "Rotation C", "TailStock tail" }, visitor.Visits);
            Assert.Null(root.Parent);
            Assert.Same(c, tailStock.Parent);
            Assert.Same(mesh, tailStock.Mesh);
            Assert.Equal(Color.Red, tailStock.Color);
            Assert.False(tailStock.IsTool);
        }
    }
}

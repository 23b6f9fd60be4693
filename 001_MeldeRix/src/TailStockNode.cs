/*
 * A geometry node built from a mesh and a color, passing false as the base flag; visitors receive
 * it by this type.
 */
using System;
using System.Drawing;
namespace MeldeRix
{
    [Serializable]
    public class TailStockNode : GeometryNode
    {
        public TailStockNode(Node parent, string id, Meshf mesh, Color color) :
            base(parent, id, mesh, color, false)
        {
        }

        public override void AcceptVisitor(INodeVisitor nodeVisitor)
        {
            nodeVisitor.Visit(this);
        }
    }
}

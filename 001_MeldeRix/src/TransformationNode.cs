/*
 * Holds a transformation matrix as a node. The constructor stores it in a Serializable wrapper
 * through the wrapper's implicit conversion, and AcceptVisitor dispatches by this type.
 */
using MeldeRix.Util;
using System;
namespace MeldeRix
{
    [Serializable]
    public class TransformationNode : Node
    {

        public Serializable<TransformationMatrixManaged> Matrix;

        public TransformationNode(Node parent, string id, TransformationMatrixManaged matrix)
            : base(parent, id)
        {
            Matrix = matrix;
        }
        public override void AcceptVisitor(INodeVisitor nodeVisitor)
        {
            nodeVisitor.Visit(this);
        }
    }
}

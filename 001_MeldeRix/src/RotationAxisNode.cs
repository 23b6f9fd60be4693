/*
 * Adds a rotation point to the inherited axis range, values and direction. AcceptVisitor is
 * overridden so that visitors receive the rotation-axis type.
 */
using System;
using System.Runtime.CompilerServices;
namespace MeldeRix
{
    [Serializable]
    public class RotationAxisNode : AxisNode
    {

        public Vectorf RotationPoint;

        public RotationAxisNode(Node parent, string id, double minValue, double maxValue, double initialValue, double value, Vectorf direction, Vectorf rotationPoint)
            : base(parent, id, minValue, maxValue, initialValue, value, direction)
        {
            RotationPoint = rotationPoint;
        }

        public override void AcceptVisitor(INodeVisitor nodeVisitor)
        {
            nodeVisitor.Visit(this);
        }
    }
}

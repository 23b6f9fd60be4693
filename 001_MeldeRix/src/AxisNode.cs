/*
 * Holds an axis's value range, its initial and current values and its direction as a node in the
 * node tree, with IsBarFeedTranslationNode starting false. AcceptVisitor hands the node to the
 * visitor's overload for this type.
 */
using System;
namespace MeldeRix
{
    [Serializable]
    public class AxisNode : Node
    {
        public double MinValue;
        public double MaxValue;
        public double InitialValue;
        public double Value;

        public Vectorf Direction;
        public bool IsBarFeedTranslationNode;

        public AxisNode(Node parent, string id, double minValue, double maxValue, double initialValue, double value, Vectorf direction)
            : base(parent, id)
        {
            MinValue = minValue;
            MaxValue = maxValue;
            InitialValue = initialValue;
            Value = value;
            Direction = direction;
            IsBarFeedTranslationNode = false;
        }

        public override void AcceptVisitor(INodeVisitor nodeVisitor)
        {
            nodeVisitor.Visit(this);
        }
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Visits the nodes of the machine tree; each node calls the overload of its own type.
    /// </summary>
    public interface INodeVisitor
    {
        void Visit(AxisNode node);

        void Visit(RotationAxisNode node);

        void Visit(TransformationNode node);

        void Visit(TailStockNode node);
    }
}

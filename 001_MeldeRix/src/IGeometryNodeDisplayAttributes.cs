namespace MeldeRix
{
    /// <summary>
    /// Display attributes of a machine tree node with geometry.
    /// </summary>
    public interface IGeometryNodeDisplayAttributes : INodeDisplayAttributes
    {
    }
}

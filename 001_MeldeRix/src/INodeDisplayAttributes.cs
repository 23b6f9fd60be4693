namespace MeldeRix
{
    /// <summary>
    /// Display attributes of a machine tree node.
    /// </summary>
    public interface INodeDisplayAttributes
    {
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Creates the wire vectors of a wire EDM toolpath.
    /// </summary>
    public interface IToolpathWireVectorCreator
    {
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Creates the toolpath of a simulation.
    /// </summary>
    public interface IToolpathCreator
    {
    }
}

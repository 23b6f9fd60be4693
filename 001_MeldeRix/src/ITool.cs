namespace MeldeRix
{
    /// <summary>
    /// A tool of the toolpath display.
    /// </summary>
    public interface ITool
    {
    }
}

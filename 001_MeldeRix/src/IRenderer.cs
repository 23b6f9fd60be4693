namespace MeldeRix
{
    /// <summary>
    /// Something the main rendering can draw.
    /// </summary>
    public interface IRenderer
    {
    }
}

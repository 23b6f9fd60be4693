namespace MeldeRix
{
    /// <summary>
    /// How the lines of a toolpath slice are displayed.
    /// </summary>
    public class LineDisplayAttributes
    {
    }
}

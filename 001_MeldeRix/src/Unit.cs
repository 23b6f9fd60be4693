namespace MeldeRix
{
    /// <summary>
    /// Length unit of a session.
    /// </summary>
    public enum Unit
    {
        Millimeter,
        Inch
    }
}

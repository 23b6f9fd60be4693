namespace MeldeRix
{
    /// <summary>
    /// A label at a point.
    /// </summary>
    public interface IPointLabel
    {
    }
}

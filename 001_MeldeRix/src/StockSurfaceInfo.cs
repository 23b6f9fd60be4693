namespace MeldeRix
{
    /// <summary>
    /// What is known of the stock surface at a point.
    /// </summary>
    public class StockSurfaceInfo
    {
    }
}

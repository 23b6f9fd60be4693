namespace MeldeRix
{
    /// <summary>
    /// Maps picking colour indices to the objects drawn in them.
    /// </summary>
    public interface IPickingColorTable
    {
        object GetItem(int colorIndex);
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Handles the labels of a view.
    /// </summary>
    public interface ILabelHandler
    {
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Creates the quick verify display of a toolpath.
    /// </summary>
    public interface IQuickVerifyCreator
    {
    }
}

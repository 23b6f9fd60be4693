namespace MeldeRix
{
    /// <summary>
    /// Handles the labels of the machine.
    /// </summary>
    public interface IMachineLabelHandler
    {
    }
}

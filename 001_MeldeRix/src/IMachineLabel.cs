namespace MeldeRix
{
    /// <summary>
    /// A label of the machine.
    /// </summary>
    public interface IMachineLabel
    {
    }
}

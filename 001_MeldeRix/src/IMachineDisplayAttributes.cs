namespace MeldeRix
{
    /// <summary>
    /// Display attributes of the machine.
    /// </summary>
    public interface IMachineDisplayAttributes
    {
    }
}

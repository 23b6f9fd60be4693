namespace MeldeRix
{
    /// <summary>
    /// The verifier's own selection modes.
    /// </summary>
    public enum VerifierSelectionMode
    {
        SelectObject,
        MachineViewport,
        ContainingGroup,
        SelectComponent,
        ContainedObjects,
        MachinevSelectionTree,
        IgnoreGroup
    }
}

/*
 * Converts a WelrivikUbvsSelectionMode into the matching VerifierSelectionMode through a switch,
 * one case per listed mode.
 */
namespace MeldeRix
{
    public class WelrivikUbvsSelectionModeConverter
    {
        public static VerifierSelectionMode ToVerifierSelectionMode(WelrivikUbvsSelectionMode mode)
        {
            switch (mode)
            {
                case WelrivikUbvsSelectionMode.Machine_viewport:
                    return VerifierSelectionMode.MachineViewport;
                case WelrivikUbvsSelectionMode.Containing_group:
                    return VerifierSelectionMode.ContainingGroup;
                case WelrivikUbvsSelectionMode.Select_component:
                    return VerifierSelectionMode.SelectComponent;
                case WelrivikUbvsSelectionMode.Contained_objects:
                    return VerifierSelectionMode.ContainedObjects;
                case WelrivikUbvsSelectionMode.Machine_tree:
                    return VerifierSelectionMode.MachinevSelectionTree;
                case WelrivikUbvsSelectionMode.Ignore_Group:
                    return VerifierSelectionMode.IgnoreGroup;
                // Any mode not listed, including a value cast from an int outside the enum, falls
                // back to SelectObject, so the method never throws for an unknown mode.
                default:
                    return VerifierSelectionMode.SelectObject;
            }
        }
    }
}

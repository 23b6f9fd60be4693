/*
 * Has only a private constructor, so outside code cannot create instances.
 */
namespace MeldeRix
{
    public class ManagedFactory
    {
        private ManagedFactory() { }
    }
}

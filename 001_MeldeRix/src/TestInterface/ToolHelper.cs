/*
 * Declares an empty public class that has only a parameterless constructor.
 */
namespace MeldeRix.TestInterface
{
    public class ToolHelper
    {
        public ToolHelper()
        {
        }
    }
}

/*
 * Declares a public class with no members beyond a parameterless constructor.
 */
namespace MeldeRix
{
    public class ToolWireframeGeometryExtractor
    {
        public ToolWireframeGeometryExtractor()
        {
        }
    }
}

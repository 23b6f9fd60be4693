/*
 * An empty class with only a public parameterless constructor.
 */
using MeldeRix;

namespace MeldeRix
{
    public class MeshHelper
    {
        public MeshHelper()
        {
        }
    }
}

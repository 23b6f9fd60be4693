/*
 * Declares generic point and box classes that have no members.
 */
namespace MeldeRix.Util
{
    public class Point2d<T>
    {
    }

    public class Point3d<T>
    {
    }
}

namespace MeldeRix.Geometry.Euclidean
{
    public class Box3d<T>
    {
    }
}

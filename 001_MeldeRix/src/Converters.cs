/*
 * Copies X, Y and Z from a PointData pointer into a new Vectorf.
 */
namespace MeldeRix
{
    public static class Converters
    {
        public static unsafe Vectorf ConvertVector(PointData* point)
        {
            return new Vectorf(point->X, point->Y, point->Z);
        }
    }
}

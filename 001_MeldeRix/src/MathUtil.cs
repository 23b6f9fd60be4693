namespace MeldeRix.Util
{
    public static class MathUtil
    {
        /// <summary>
        /// The point of the plane through basePoint with the given normal, moved along the normal
        /// by the shift vector's component along it.
        /// </summary>
        public static void pbase_Plane(Vectorf basePoint, Vectorf normal, Vectorf shift, out Vectorf planePoint)
        {
            Vectorf n = normal.Normalized();
            planePoint = basePoint + n * (n * shift);
        }
    }
}

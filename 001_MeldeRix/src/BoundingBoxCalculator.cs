/*
 * Accumulates the union of axis-aligned boxes as the per-axis minimum of lower corners and maximum
 * of upper corners; a null m_lowerLeft means nothing was added. Example: (0,0,0)-(1,1,1) plus
 * (-1,2,0)-(0,3,1) gives (-1,0,0)-(1,3,1).
 */
using System;

namespace MeldeRix.Util
{
    /// <summary>
    /// Unites the boxes added to it; null boxes are skipped.
    /// </summary>
    public class BoundingBoxCalculator
    {
        private Vectorf m_lowerLeft;
        private Vectorf m_upperRight;

        public void Add(BoundingBoxf box)
        {
            if (box == null)
            {
                return;
            }
            Vectorf ll = box.LowerLeft;
            Vectorf ur = box.UpperRight;
            if (m_lowerLeft == null)
            {
                // New vectors are stored instead of the box's own corner objects.
                m_lowerLeft = new Vectorf(ll.X, ll.Y, ll.Z);
                m_upperRight = new Vectorf(ur.X, ur.Y, ur.Z);
            }
            else
            {
                m_lowerLeft = new Vectorf(Math.Min(m_lowerLeft.X, ll.X), Math.Min(m_lowerLeft.Y, ll.Y), Math.Min(m_lowerLeft.Z, ll.Z));
                m_upperRight = new Vectorf(Math.Max(m_upperRight.X, ur.X), Math.Max(m_upperRight.Y, ur.Y), Math.Max(m_upperRight.Z, ur.Z));
            }
        }

        /// <summary>
        /// A new box on every read, null while nothing was added.
        /// </summary>
        public BoundingBoxf BoundingBox
        {
            get
            {
                if (m_lowerLeft == null)
                {
                    return null;
                }
                // Fresh corner vectors on every read, so callers never get the calculator's own
                // fields.
                return new BoundingBoxf(new Vectorf(m_lowerLeft.X, m_lowerLeft.Y, m_lowerLeft.Z), new Vectorf(m_upperRight.X, m_upperRight.Y, m_upperRight.Z));
            }
        }
    }
}

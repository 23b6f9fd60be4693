using System;

namespace MeldeRix
{
    /// <summary>
    /// Axis aligned box given by its lowest and highest corner.
    /// </summary>
    [Serializable]
    public class BoundingBoxf
    {
        private Vectorf m_lowerLeft;
        private Vectorf m_upperRight;

        public BoundingBoxf(Vectorf lowerLeft, Vectorf upperRight)
        {
            m_lowerLeft = lowerLeft;
            m_upperRight = upperRight;
        }

        public Vectorf LowerLeft { get { return m_lowerLeft; } }

        public Vectorf UpperRight { get { return m_upperRight; } }

        /// <summary>
        /// Distance between the two corners.
        /// </summary>
        public float Diagonal
        {
            get
            {
                Vectorf d = m_upperRight + m_lowerLeft * -1f;
                return (float)Math.Sqrt(d * d);
            }
        }
    }

    public class BoundingBoxf2D
    {
    }

    public class BoundingBoxFromOpenGL
    {
    }

    /// <summary>
    /// Triangle mesh of a stock, fixture or workpiece; only its bounding box is read here.
    /// </summary>
    [Serializable]
    public class Meshf
    {
        public BoundingBoxf BoundingBox { get; set; }
    }
}

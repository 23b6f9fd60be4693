using System;
using OpenTK;

namespace MeldeRix
{
    /// <summary>
    /// Single precision 3D vector or point; a reference type, so a missing value is null.
    /// </summary>
    [Serializable]
    public class Vectorf
    {
        private float m_x;
        private float m_y;
        private float m_z;

        public Vectorf()
        {
        }

        public Vectorf(float x, float y, float z)
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        public float X { get { return m_x; } set { m_x = value; } }
        public float Y { get { return m_y; } set { m_y = value; } }
        public float Z { get { return m_z; } set { m_z = value; } }

        public static Vectorf UnitX { get { return new Vectorf(1f, 0f, 0f); } }
        public static Vectorf UnitZ { get { return new Vectorf(0f, 0f, 1f); } }

        /// <summary>
        /// Returns a new vector of length 1 in the same direction.
        /// </summary>
        public Vectorf Normalized()
        {
            return this * (1f / (float)Math.Sqrt(this * this));
        }

        /// <summary>
        /// Moves this point in place by the matrix.
        /// </summary>
        public void TransformPoint(TransformationMatrixManaged matrix)
        {
            Vector3 p = Vector3.TransformPosition(new Vector3(m_x, m_y, m_z), matrix.Matrix);
            m_x = p.X;
            m_y = p.Y;
            m_z = p.Z;
        }

        public Vectorf TransformedPoint(TransformationMatrixManaged matrix)
        {
            Vectorf result = new Vectorf(m_x, m_y, m_z);
            result.TransformPoint(matrix);
            return result;
        }

        /// <summary>
        /// Dot product.
        /// </summary>
        public static float operator *(Vectorf a, Vectorf b)
        {
            return a.m_x * b.m_x + a.m_y * b.m_y + a.m_z * b.m_z;
        }

        public static Vectorf operator *(Vectorf a, float f)
        {
            return new Vectorf(a.m_x * f, a.m_y * f, a.m_z * f);
        }

        /// <summary>
        /// Cross product.
        /// </summary>
        public static Vectorf operator %(Vectorf a, Vectorf b)
        {
            return new Vectorf(a.m_y * b.m_z - a.m_z * b.m_y, a.m_z * b.m_x - a.m_x * b.m_z, a.m_x * b.m_y - a.m_y * b.m_x);
        }

        public static Vectorf operator +(Vectorf a, Vectorf b)
        {
            return new Vectorf(a.m_x + b.m_x, a.m_y + b.m_y, a.m_z + b.m_z);
        }

        public override string ToString()
        {
            return "(" + m_x + ", " + m_y + ", " + m_z + ")";
        }
    }
}

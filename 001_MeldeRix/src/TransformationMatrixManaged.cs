/*
 * Wraps OpenTK matrices: a single precision transform that defaults to the identity and offers
 * inverse and product, a double precision one kept as received, and a converter that narrows the
 * double one to single precision element by element.
 */
using System;
using OpenTK;

namespace MeldeRix
{
    /// <summary>
    /// Single precision 4x4 transformation; points are row vectors, so a * b applies a first, then b.
    /// </summary>
    [Serializable]
    public class TransformationMatrixManaged
    {
        /// <summary>
        /// Matrix4 is a struct, so the constructor stores a copy and Matrix returns a copy; with no
        /// setter, an instance never changes after construction.
        /// </summary>
        private Matrix4 m_matrix;

        /// <summary>
        /// The identity.
        /// </summary>
        public TransformationMatrixManaged() : this(Matrix4.Identity)
        {
        }

        public TransformationMatrixManaged(Matrix4 matrix)
        {
            m_matrix = matrix;
        }

        public Matrix4 Matrix { get { return m_matrix; } }

        public TransformationMatrixManaged Inverted()
        {
            // Matrix4.Invert throws InvalidOperationException for a singular matrix, such as one
            // with a scale of zero.
            return new TransformationMatrixManaged(Matrix4.Invert(m_matrix));
        }

        public static TransformationMatrixManaged operator *(TransformationMatrixManaged a, TransformationMatrixManaged b)
        {
            // Example: a translation by (1,0,0) times a rotation of 90 degrees about Z first moves
            // the origin to (1,0,0) and then turns it to (0,1,0).
            return new TransformationMatrixManaged(a.m_matrix * b.m_matrix);
        }

        public override string ToString()
        {
            return m_matrix.ToString();
        }
    }

    /// <summary>
    /// Double precision 4x4 transformation, as the stream sends it.
    /// </summary>
    [Serializable]
    public class TransformationMatrixManagedD
    {
        private Matrix4d m_matrix;

        public TransformationMatrixManagedD(Matrix4d matrix)
        {
            m_matrix = matrix;
        }

        public Matrix4d Matrix { get { return m_matrix; } }
    }

    public static class ManagedConverters
    {
        public static TransformationMatrixManaged Cast(TransformationMatrixManagedD matrix)
        {
            Matrix4d m = matrix.Matrix;
            // Each double is narrowed to float, keeping about seven significant digits: a
            // translation of 123456.789 is stored as 123456.7890625, and a value beyond the float
            // range becomes infinity.
            return new TransformationMatrixManaged(new Matrix4(
                (float)m.M11, (float)m.M12, (float)m.M13, (float)m.M14,
                (float)m.M21, (float)m.M22, (float)m.M23, (float)m.M24,
                (float)m.M31, (float)m.M32, (float)m.M33, (float)m.M34,
                (float)m.M41, (float)m.M42, (float)m.M43, (float)m.M44));
        }
    }
}

namespace MeldeRix
{
    using System.Collections.Generic;
    using MeldeRix.Graphics.OpenGL;

    /// <summary>
    /// A simple sorting function, that sorts by the distant of the center
    /// points of a RenderableItem to the view direction
    /// </summary>
    public class ViewdirectionCenterpointSorter : IComparer<RenderableItem>, IComparer<GlData>
    {
        readonly Vectorf m_viewDirection;

        /// <summary>
        /// Initializes an instance of ViewdirectionCenterpointSorter. To create an instance, use one of the constructors available.
        /// </summary>
        public ViewdirectionCenterpointSorter(Vectorf viewDir)
        {
            // The view direction is fixed for the sorter's lifetime.
            m_viewDirection = viewDir;
        }

        /// <summary>
        /// Initializes an instance of ViewdirectionCenterpointSorter. To create an instance, use one of the constructors available.
        /// </summary>
        public ViewdirectionCenterpointSorter()
        {
            // Captured once at construction. Later view changes are not seen by this instance.
            m_viewDirection = OpenGLUtilities.GetInstance().GetViewDirection();
        }

        public virtual int Compare(Vectorf aPt, Vectorf bPt)
        {
            // A null point compares equal to anything, so such items keep no defined order.
            if (aPt == null || bPt == null)
                return 0;

            float aZ = aPt * m_viewDirection;
            float bZ = bPt * m_viewDirection;
            // b is compared with a, so larger values sort first. aZ 2 and bZ 5 return positive,
            // putting b before a.
            return bZ.CompareTo(aZ);
        }

        public virtual int Compare(GlData a, GlData b)
        {
            return Compare(a.center, b.center);
        }

        public virtual int Compare(RenderableItem a, RenderableItem b)
        {
            return Compare(a.GetCenterPoint(), b.GetCenterPoint());
        }
    }
}

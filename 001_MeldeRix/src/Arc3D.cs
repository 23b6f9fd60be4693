/*
 * Wraps a native arc in the 3D geometry hierarchy. It keeps the arc pointer, hands it out to
 * internal callers, and on disposal destroys the arc before the base class releases its own native
 * geometry.
 */
using System;
using System.Runtime.ExceptionServices;
using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;


namespace MeldeRix
{
    public class Arc3d : Geometry3d
    {
        unsafe misc.NativeArc* ppArc;

        internal unsafe misc.NativeArc* GetMWArc()
        {
            return ppArc;
        }

        /// <summary>
        /// Destroys the native arc and releases its memory, then clears the pointer so a repeated
        /// call does nothing.
        /// </summary>
        private unsafe void Destroy()
        {
            if (ppArc != null)
            {
                global::Module1.DestroyArc(ppArc);
                global::Module1.delete(ppArc, 16UL);
            }
            ppArc = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(Boolean disposing)
        {
            if (disposing)
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}

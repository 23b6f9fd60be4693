/*
 * Wraps a native line in the 3D geometry hierarchy. Internal callers read its raw pointer, and
 * disposal frees the line before the base class frees its geometry.
 */
using System;
using System.Runtime.ExceptionServices;
using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;

namespace MeldeRix
{
    public class Line3d : Geometry3d
    {
        unsafe misc.NativeLine* ppLine;

        internal unsafe misc.NativeLine* GetMWLine()
        {
            return ppLine;
        }

        /// <summary>
        /// Destroys the native line and frees its memory only if the pointer is set, then nulls it
        /// so a repeated disposal does nothing.
        /// </summary>
        private unsafe void Destroy()
        {
            if (ppLine != null)
            {
                global::Module1.DestroyLine(ppLine);
                global::Module1.delete(ppLine, 16UL);
            }
            ppLine = null;
        }

        /// <summary>
        /// The base disposal runs in finally, even if Destroy throws.
        /// </summary>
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

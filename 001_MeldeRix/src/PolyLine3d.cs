/*
 * Wraps a native polyline in the 3D geometry hierarchy, exposes its raw pointer internally, and on
 * disposal frees it before the base class releases its own native geometry.
 */
using System;
using System.Runtime.ExceptionServices;

using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;

namespace MeldeRix
{
    public class PolyLine3d : Geometry3d
    {
        unsafe misc.NativePolyLine* ppLine;

        internal unsafe misc.NativePolyLine* GetMWPolyLine()
        {
            return ppLine;
        }

        private unsafe void Destroy()
        {
            if (ppLine != null)
            {
                global::Module1.DestroyPolyLine(ppLine);
                global::Module1.delete(ppLine, 16UL);
            }
            ppLine = null;
        }

        /// <summary>
        /// Destroy runs first and the base call sits in finally, so the base geometry is released
        /// even when freeing the polyline throws.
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

/*
 * Wraps a native helix in the 3D geometry hierarchy, gives internal callers its raw pointer, and
 * frees it on disposal before the base class frees its native geometry.
 */
using System;
using System.Runtime.ExceptionServices;

using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;

namespace MeldeRix
{
    public class Helix3d : Geometry3d
    {
        unsafe misc.NativeHelix* ppHelix;

        internal unsafe misc.NativeHelix* GetMWHelix()
        {
            return this.ppHelix;
        }


        private unsafe void Destroy()
        {
            if (ppHelix != null)
            {
                global::Module1.DestroyHelix(ppHelix);
                global::Module1.delete(ppHelix, 16UL);
            }
            ppHelix = null;
        }

        /// <summary>
        /// Both branches free the helix first and call the base in a finally block, so the base
        /// geometry is still released if destroying the helix throws.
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

/*
 * Base for disposable 3D geometry wrappers that own a native geometry pointer. Dispose destroys
 * that native object, frees its memory and nulls the pointer, so a repeated disposal does nothing
 * further. Derived classes chain into it after freeing their own object.
 */
using System;
using System.Runtime.ExceptionServices;
using Box3f = MeldeRix.Geometry.Euclidean.Box3d<float>;

namespace MeldeRix
{
    public abstract class Geometry3d : IDisposable
    {
        unsafe misc.NativeGeometry* m_geometry = null;

        private unsafe void Destroy()
        {
            if(m_geometry != null)
            {
                global::Module1.DestroyGeometry(m_geometry);
                global::Module1.delete(m_geometry, 16UL);
            }
            m_geometry = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(Boolean disposing)
        {
            this.Destroy();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }    }
}

/*
 * NativeHandleHolder owns one native StorageBlock04 pointer. On disposal it releases the pointer
 * through Module1.agjd and then Module1.delete, and it routes AutoPointer writes through
 * Module1.agje. RotationAxisNodeCallbacks holds only a delegate type that takes a native
 * mwRotationAxisNode pointer.
 */
using MeldeRix.Collections;
using MeldeRix.Util;
using OpenTK;
using OpenTK.Graphics;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    public unsafe class NativeHandleHolder : IDisposable
    {
        misc.StorageBlock04* p;

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.agjd(p);
                Module1.delete(p, 16ul);
            }
            // Nulled in every case, so a repeated Dispose skips the release.
            p = null;
        }

        public misc.StorageBlock04* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.agje(p, value);
            }
        }

        public misc.mwAutoCriticalSectionTry* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize an object whose native memory has already been
            // released.
            GC.SuppressFinalize(this);
        }
    }

    internal class RotationAxisNodeCallbacks
    {
        public RotationAxisNodeCallbacks()
        {
        }

        public unsafe delegate void Managed(cncsim.mwRotationAxisNode* node);
    }
}

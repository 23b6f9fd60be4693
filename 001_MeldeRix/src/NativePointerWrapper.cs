/*
 * Owns a pointer to a native storage block and destroys and frees it on Dispose. The setter passes
 * the current and new pointers to a native reset call instead of assigning the field.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    public unsafe class NativePointerWrapper : IDisposable
    {
        private misc.StorageBlock40* pointer;

        private void Release()
        {
            misc.StorageBlock40* current = pointer;
            if (current != null)
            {
                NativeModule.DestroyStorageBlock(current);
                NativeModule.Delete(current, 16ul);
            }
            // Clearing the field makes a later Release skip the native calls, so a second Dispose
            // does not free the block again.
            pointer = null;
        }

        public misc.StorageBlock40* AutoPointer
        {
            get { return pointer; }
            set { NativeModule.ResetPointer(pointer, value); }
        }

        public mwVideo.mwVideoSampleRequest* Reference
        {
            get;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Release runs for both values of disposing, because the block is native memory.
            Release();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/*
 * Owns a native auto-refine layout that is reached through a raw pointer. SetLayout passes that
 * pointer to the verifier. Dispose destroys the layout, frees its memory and clears the pointer.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    internal class RefineLayoutActionHelper : IDisposable
    {
        unsafe public NativeLayouts.AutoRefineLayout* m_layout;
        public WelrivikVerification m_verifier;

        void ReleaseUnmanagedResources()
        {
            _ReleaseUnmanagedResources();
        }

        private unsafe void _ReleaseUnmanagedResources()
        {
            NativeLayouts.AutoRefineLayout* layout = m_layout;
            if (layout != null)
            {
                global::Module1.DestroyAutoRefineLayout(layout);
                // The layout is destroyed first and then its 24-byte block is freed. Nulling the
                // pointer means a second release skips both steps.
                Operators.delete(layout, 24ul);
                m_layout = null;
            }
        }
        
        public unsafe void SetLayout()
        {
            m_verifier.UpdateAutoRefineLayout(m_layout);
            // Keeps this object reachable until the verifier call returns, so it cannot be
            // collected while m_layout is still in use.
            GC.KeepAlive(this);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native layout in the same way, so explicit disposal and
            // finalizer-driven disposal free the same resources.
            if (disposing)
            {
                this.ReleaseUnmanagedResources();
            }
            else
            {
                this.ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

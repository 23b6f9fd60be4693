/*
 * Owns a native handler pointer that is freed on dispose. The selection mode is forwarded to the
 * verifier. The label-text methods return null and the clear methods do nothing in this base
 * class; all of them are virtual, so a subclass can supply the actual texts and clearing. Dispose
 * frees the native block and nulls the pointer, so disposing twice only frees once.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    public partial class SimStreamLabelHandler : IDisposable
    {
        private WelrivikVerification m_verifier;

        private unsafe NativeBlockTwentyFourth* m_nativeHandler;

        void ReleaseUnmanagedResources()
        {
            ReleaseUnmanagedResourcesImpl();
        }

        /// <summary>
        /// Frees the native handler and nulls it, so a second call does nothing.
        /// </summary>
        unsafe void ReleaseUnmanagedResourcesImpl()
        {
            // Frees a 24-byte block. Nulling the field afterwards makes any later release a no-op.
            if (m_nativeHandler != null)
                global::Module1.delete(m_nativeHandler, 24ul);
            m_nativeHandler = null;
        }

        /// <summary>
        /// Reads and writes go straight to m_verifier, so the handler keeps no copy of the mode,
        /// and m_verifier must be set before use.
        /// </summary>
        public virtual VerifierSelectionMode SelectionMode
        {
            get
            {
                return m_verifier.SelectionMode;
            }
            set
            {
                m_verifier.SelectionMode = value;
            }
        }

        /// <summary>
        /// The base versions return null, meaning no label text; overrides supply the text.
        /// </summary>
        public virtual string GetGougeLabelText(Vectorf point, float value, int index, [MarshalAs(UnmanagedType.U1)] bool flag)
        {
            return null;
        }

        public virtual string GetPointLabelText(int index, Vectorf point, int moveIndex, [MarshalAs(UnmanagedType.U1)] bool hasMove, float firstValue, float secondValue, [MarshalAs(UnmanagedType.U1)] bool flag)
        {
            return null;
        }

        public virtual string GetDistanceLabelText(int index, Vectorf firstPoint, Vectorf secondPoint)
        {
            return null;
        }

        /// <summary>
        /// Both clear methods are empty hooks here; overrides define what clearing means.
        /// </summary>
        public virtual void ClearSelectedPointsFct()
        {
        }

        public virtual void ClearSelectedDistancesFct()
        {
        }

        /// <summary>
        /// Returns the raw pointer, which is null once the resources have been released.
        /// </summary>
        private unsafe NativeBlockTwentyFourth* GetNativeHandler()
        {
            return m_nativeHandler;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native handler in the same way.
            if (disposing)
            {
                ReleaseUnmanagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

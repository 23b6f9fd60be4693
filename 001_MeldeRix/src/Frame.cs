/*
 * Wraps a pointer to unmanaged frame data, reads its position as point data, and on Dispose hands
 * the block to Module1.delete while lowering a static counter shared by all frames.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace MeldeRix
{
    public class Frame : IDisposable
    {
        private unsafe FrameData* pFrame;

        public unsafe Vectorf Position
        {
            // The cast reads the position from the start of the frame block.
            get { return Converters.ConvertVector((PointData*)pFrame); }
        }

        public static int totalMemory = 0;

        private unsafe void ReleaseFrame()
        {
            FrameData* pf = pFrame;
            // Clearing the field first means any later call reaches the early return below.
            pFrame = null;

            // A frame already released is neither counted nor freed again.
            if (pf == null)
                return;
            // Takes off the same 28 that is passed to delete.
            totalMemory -= 28;
            Module1.delete(pf, 28);
        }

        internal unsafe FrameData* GetMWFrame()
        {
            return pFrame;
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the frame, so the value of disposing does not change the
            // outcome.
            if (disposing)
            {
                ReleaseFrame();
            }
            else
            {
                ReleaseFrame();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace MeldeRix

{
    public class NativeHandle : IDisposable
    {
        private unsafe misc.NativeHandleBlock* m_handleBlock;

        /// <summary>
        /// Native teardown first, then the 16-byte block is freed; m_handleBlock is cleared afterwards so a
        /// second call does nothing.
        /// </summary>
        private unsafe void Destroy()
        {
            if (m_handleBlock != null)
            {
                global::Module1.DestroyHandleBlock(m_handleBlock);
                global::Module1.delete(m_handleBlock, 16UL);
            }
            m_handleBlock = null;
        }

        // Returns raw pointer to the internal object.
        public unsafe misc.NativeHandleBlock* AutoPointer
        {
            get
            {
                return m_handleBlock;
            }
            // The value is handed to SetHandleBlock on the current block; m_handleBlock itself is not
            // replaced.
            set
            {
                global::Module1.SetHandleBlock(m_handleBlock, value);
            }
        }

        // Returns raw reference to the internal object.
        public unsafe global::VerifierUtil.Measure.Measurement* Reference
        {
            get;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean disposing)
        {
            this.Destroy();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Assigns the passed in raw pointer to the internal AutoPointer.
        [SpecialName]
        public unsafe NativeHandle op_Assign(misc.NativeHandleBlock* ptr)
        {
            global::Module1.AssignHandleBlock(m_handleBlock, ptr);
            return this;
        }

        // Checks if the internal pointer has been set.
        public unsafe bool IsNull()
        {
            return m_handleBlock == null || *((long*)m_handleBlock) == 0L;
        }
    }
}

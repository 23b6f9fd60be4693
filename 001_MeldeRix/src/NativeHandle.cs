using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace MeldeRix

{
    public class NativeHandle : IDisposable
    {
        private unsafe misc.NativeHandleBlock* p;

        /// <summary>
        /// Native teardown first, then the 16-byte block is freed; p is cleared afterwards so a
        /// second call does nothing.
        /// </summary>
        private unsafe void Destroy()
        {
            if (p != null)
            {
                global::Module1.DestroyHandleBlock(p);
                global::Module1.delete((void*)p, 16UL);
            }
            p = null;
        }

        // Returns raw pointer to the internal object.
        public unsafe misc.NativeHandleBlock* AutoPointer
        {
            get
            {
                return p;
            }
            // The value is handed to SetHandleBlock on the current block; p itself is not
            // replaced.
            set
            {
                global::Module1.SetHandleBlock(p, value);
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
            global::Module1.AssignHandleBlock(p, ptr);
            return this;
        }

        // Checks if the internal pointer has been set.
        public unsafe bool IsNull()
        {
            return p == null || *((long*)p) == 0L;
        }
    }
}

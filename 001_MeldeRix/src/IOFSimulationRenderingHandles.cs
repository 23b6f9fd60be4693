/*
 * Six wrapper classes that each own one native pointer p and follow one pattern. DestructorLogic
 * passes a non-null p first to a class-specific Module1 function and then to Module1.delete with
 * 16, and sets p to null afterwards, so a repeated Dispose finds null and skips the release. The
 * public Dispose() runs Dispose(true) and then GC.SuppressFinalize. The AutoPointer getter returns
 * p. Its setter, and any op_Assign or Assign, hand the current p together with the new pointer to
 * a class-specific Module1 function instead of assigning the field in this code.
 */
using MeldeRix.Collections;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    /// <summary>
    /// Has no op_Assign; the pointer is changed only through the AutoPointer setter, which calls
    /// Module1.ahva.
    /// </summary>
    public unsafe class ExceptionHandlerHandle : IDisposable
    {
        misc.StorageBlock09* p;

        void DestructorLogic()
        {
            // The null check skips the release when nothing is held, including on a second
            // Dispose.
            if (p != null)
            {
                Module1.ahuz(p);
                Module1.delete(p, 16ul);
            }
            // Cleared even when already null, so after DestructorLogic the AutoPointer getter
            // returns null.
            p = null;
        }

        public misc.StorageBlock09* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahva(p, value);
            }
        }

        public mwCNCSimUtil.mwIExceptionHandler* Reference
        { get; }

        /// <summary>
        /// The disposing flag is not consulted; both paths run the same DestructorLogic.
        /// </summary>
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

    /// <summary>
    /// Releases through Module1.ahun; rebinding goes through Module1.ahuo in AutoPointer and
    /// Module1.ahww in op_Assign.
    /// </summary>
    public unsafe class InvokeHandlerHandle : IDisposable
    {
        misc.StorageBlock14* p;

        /// <summary>
        /// Returns this so calls can be chained.
        /// </summary>
        public InvokeHandlerHandle op_Assign(misc.StorageBlock14* ptr)
        {
            Module1.ahww(p, ptr);
            return this;
        }

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.ahun(p);
                Module1.delete(p, 16ul);
            }
            p = null;
        }

        public misc.StorageBlock14* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahuo(p, value);
            }
        }

        public mwCNCSimVisualization.crg* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Releases through Module1.ahuf; rebinding goes through Module1.ahug in AutoPointer and
    /// Module1.ahwv in op_Assign.
    /// </summary>
    public unsafe class WindowInvalidatorHandle : IDisposable
    {
        misc.StorageBlock20* p;

        public WindowInvalidatorHandle op_Assign(misc.StorageBlock20* ptr)
        {
            Module1.ahwv(p, ptr);
            return this;
        }

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.ahuf(p);
                Module1.delete(p, 16ul);
            }
            p = null;
        }

        public misc.StorageBlock20* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahug(p, value);
            }
        }

        public mwCNCSimVisualization.mwIWindowInvalidator* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Releases through Module1.ahuj; rebinding goes through Module1.ahuk in AutoPointer and
    /// Module1.ahwu in op_Assign.
    /// </summary>
    public unsafe class TreeSyncCallbackHandle : IDisposable
    {
        misc.StorageBlock15* p;

        public TreeSyncCallbackHandle op_Assign(misc.StorageBlock15* ptr)
        {
            Module1.ahwu(p, ptr);
            return this;
        }

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.ahuj(p);
                Module1.delete(p, 16ul);
            }
            p = null;
        }

        public misc.StorageBlock15* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahuk(p, value);
            }
        }

        public mwCNCSimVisualization.mwIMachineTreeSynchronizationCallback* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Offers two ways to rebind the pointer, Assign and op_Assign, and both call Module1.ahwt with
    /// the same arguments; only op_Assign returns this.
    /// </summary>
    public unsafe class RenderingPipelineAccessHandle : IDisposable
    {
        misc.rq* p;

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.ahua(p);
                Module1.delete(p, 16ul);
            }
            p = null;
        }

        public void Assign(misc.rq* ptr)
        {
            Module1.ahwt(p, ptr);
        }

        public misc.rq* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahub(p, value);
            }
        }

        public mwCNCSimVisualization.mwOpenGLRenderingPipelineAccess* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Same call as Assign, but returns this for chaining.
        /// </summary>
        public RenderingPipelineAccessHandle op_Assign(misc.rq* ptr)
        {
            Module1.ahwt(p, ptr);
            return this;
        }
    }

    /// <summary>
    /// Has no op_Assign; releases through Module1.ahvd and rebinds only through the AutoPointer
    /// setter's Module1.ahve.
    /// </summary>
    public unsafe class OpenGLContextStateHandle : IDisposable
    {
        misc.crj* p;

        void DestructorLogic()
        {
            if (p != null)
            {
                Module1.ahvd(p);
                Module1.delete(p, 16ul);
            }
            p = null;
        }

        public misc.crj* AutoPointer
        {
            get
            {
                return p;
            }
            set
            {
                Module1.ahve(p, value);
            }
        }

        public OpenGLContextState* Reference
        { get; }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            DestructorLogic();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

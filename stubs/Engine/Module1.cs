// Stand-in for the native simulation engine, which is not part of this project: its memory,
// teardown and handle-block helpers do nothing.

static unsafe partial class Module1
{
    /// <summary>
    /// Frees nothing, unlike a C++ sized operator delete, which releases the block; memory passed
    /// here stays allocated.
    /// </summary>
    public static void delete(void* block, ulong size)
    {
    }

    public static void DestroyArc(misc.NativeArc* arc)
    {
    }

    public static void DestroyLine(misc.NativeLine* line)
    {
    }

    public static void DestroyHelix(misc.NativeHelix* helix)
    {
    }

    public static void DestroyPolyLine(misc.NativePolyLine* polyLine)
    {
    }

    public static void DestroyGeometry(misc.NativeGeometry* geometry)
    {
    }

    public static void DestroyHandleBlock(misc.NativeHandleBlock* block)
    {
    }

    public static void DestroyAutoRefineLayout(NativeLayouts.AutoRefineLayout* layout)
    {
    }

    public static void SetHandleBlock(misc.NativeHandleBlock* target, misc.NativeHandleBlock* source)
    {
    }

    public static void AssignHandleBlock(misc.NativeHandleBlock* target, misc.NativeHandleBlock* source)
    {
    }

    public static void afxt(msclr.ckl* block)
    {
    }

    public static void agjd(misc.StorageBlock04* block)
    {
    }

    public static void agje(misc.StorageBlock04* target, misc.StorageBlock04* source)
    {
    }

    public static void ahuz(misc.StorageBlock09* block)
    {
    }

    public static void ahva(misc.StorageBlock09* target, misc.StorageBlock09* source)
    {
    }

    public static void ahun(misc.StorageBlock14* block)
    {
    }

    public static void ahuo(misc.StorageBlock14* target, misc.StorageBlock14* source)
    {
    }

    public static void ahww(misc.StorageBlock14* target, misc.StorageBlock14* source)
    {
    }

    public static void ahuf(misc.StorageBlock20* block)
    {
    }

    public static void ahug(misc.StorageBlock20* target, misc.StorageBlock20* source)
    {
    }

    public static void ahwv(misc.StorageBlock20* target, misc.StorageBlock20* source)
    {
    }

    public static void ahuj(misc.StorageBlock15* block)
    {
    }

    public static void ahuk(misc.StorageBlock15* target, misc.StorageBlock15* source)
    {
    }

    public static void ahwu(misc.StorageBlock15* target, misc.StorageBlock15* source)
    {
    }

    public static void ahua(misc.rq* block)
    {
    }

    public static void ahub(misc.rq* target, misc.rq* source)
    {
    }

    public static void ahwt(misc.rq* target, misc.rq* source)
    {
    }

    public static void ahvd(misc.crj* block)
    {
    }

    public static void ahve(misc.crj* target, misc.crj* source)
    {
    }
}

namespace MeldeRix
{
    /// <summary>
    /// Native storage-block helpers used by NativePointerWrapper.
    /// </summary>
    public static unsafe class NativeModule
    {
        public static void DestroyStorageBlock(misc.StorageBlock40* block)
        {
        }

        /// <summary>
        /// Frees nothing either; the block it is given stays allocated.
        /// </summary>
        public static void Delete(void* block, ulong size)
        {
        }

        public static void ResetPointer(misc.StorageBlock40* target, misc.StorageBlock40* source)
        {
        }
    }

    /// <summary>
    /// Native memory operators.
    /// </summary>
    public static unsafe class Operators
    {
        /// <summary>
        /// Frees nothing, unlike the native sized delete, which releases the block.
        /// </summary>
        public static void delete(void* block, ulong size)
        {
        }
    }
}

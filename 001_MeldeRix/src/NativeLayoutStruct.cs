/*
 * A 16-byte, sequentially laid-out struct marked as a native C++ class; ConvertToNativeHandle
 * passes its pointer to Module1.afxt as msclr.ckl*.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal unsafe struct NativeLayoutStruct
    {
        private long m_storage;

        public static void ConvertToNativeHandle(NativeLayoutStruct* value)
        {
            Module1.afxt((msclr.ckl*)value);
        }
    }
}

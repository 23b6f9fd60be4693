/*
 * Opaque 16-byte managed view of a native C++ class, in which Size pads past its single eight-byte
 * field.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct ManagedStringStream
  {
    private Int64 m_nativeData;
  }
}

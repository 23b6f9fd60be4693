/*
 * Unsafe interface that hands out raw native pointers: a Tool pointer, a bgd pointer produced from
 * another bgd pointer, and a one-byte bool from a stencil callback.
 */
using VerifierUtil.Measure;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using misc;
using NativeLayouts;

namespace MeldeRix
{
  public unsafe interface ISmartMeasureAccess
  {

    Tool* GetTool();

    [return: MarshalAs(UnmanagedType.U1)]
    bool RenderToStencilCallback();

    bgd* GetLocks(bgd* p0);
  }
}

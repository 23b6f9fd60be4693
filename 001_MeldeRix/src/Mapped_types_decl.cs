/*
 * Declares opaque value types marked NativeCppClass that reserve exact byte sizes for native C++
 * objects held from managed code. Each type declares one private long, except
 * OpenGLContextRestorer, which declares one int. Each relies on StructLayout Size to pad out to
 * the full native size, so the field does not describe the data. Because StructLayout Size fixes
 * the managed size of each type, a Size must be changed together with the native object.
 * MyFunctor, NativeMouseControlCallbacks, NativeWindowCallbacks, OpenGLContextState and
 * NativeBlockTwentyFifth are public, and nested types sit inside OpenGLContextState and
 * SimStreamAbstractRendererNativeImpl.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MeldeRix
{

  /// <summary>
  /// NativeBlockFirst through NativeBlockTwentyThird share this shape: 16 bytes and one eight-byte
  /// field, so Size adds eight bytes of padding that managed code never names.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockFirst
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockSecond
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockThird
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockFourth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockFifth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockSixth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockSeventh
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockEighth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockNinth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockEleventh
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTwelfth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockThirteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockFourteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockFifteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockSixteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockSeventeenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockEighteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockNineteenth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTwentieth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTwentyFirst
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTwentySecond
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NativeBlockTwentyThird
  {
    private long m_nativeData;
  }

  /// <summary>
  /// Has the same 16-byte shape as the NativeBlock structs above.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct WelrivikCollisionNotifier
  {
    private long m_nativeData;
  }

  /// <summary>
  /// Size 56 gives seven eight-byte slots, of which managed code declares only the first.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=56)]
  internal struct WelrivikGuardedVerifier
  {
    private long m_nativeData;
  }

  /// <summary>
  /// 32 bytes; MyColoredShaderRendererObject below reserves the same size.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=32)]
  internal struct MultiplexAbstractRenderer
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=32)]
  internal struct MyColoredShaderRendererObject
  {
    private long m_nativeData;
  }

  /// <summary>
  /// 24 bytes, like MyToolBranchVisitor and the last two NativeBlock structs.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=24)]
  internal struct MyDrawCallback
  {
    private long m_nativeData;
  }

  /// <summary>
  /// Public but marked not CLS-compliant; it reserves 64 bytes, the same as NodeHasName.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=64)]
  [CLSCompliant(false)]
  public struct MyFunctor
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=24)]
  internal struct MyToolBranchVisitor
  {
    private long m_nativeData;
  }

  /// <summary>
  /// Public, unlike most structs here, at 16 bytes; NativeWindowCallbacks below reserves 56.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  public struct NativeMouseControlCallbacks
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=56)]
  public struct NativeWindowCallbacks
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=64)]
  internal struct NodeHasName
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct NodePairChecker
  {
    private long m_nativeData;
  }

  /// <summary>
  /// 136 bytes, seventeen eight-byte slots behind one declared long.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=136)]
  internal struct OpenGLBoundingBoxHelper
  {
    private long m_nativeData;
  }

  /// <summary>
  /// Its only field is a four-byte int, so Size 20 adds sixteen bytes of padding; 20 is the only
  /// Size here that is not a multiple of eight.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=20)]
  internal struct OpenGLContextRestorer
  {
    private int m_nativeData;
  }

  /// <summary>
  /// 280 bytes; the nested DeviceContext is a type declaration, not a field, so it adds nothing to
  /// this size.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=280)]
  public struct OpenGLContextState
  {
    private long m_nativeData;

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=16)]
    internal struct DeviceContext
    {
      private long m_nativeData;
    }
  }

  /// <summary>
  /// Eight bytes, exactly the size of its one long, so there is no padding;
  /// ValidateReflectionTexture has the same layout.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=8)]
  internal struct ProfilingScopeInterop
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=32)]
  internal struct ScopedDisableSpindles
  {
    private long m_nativeData;
  }

  /// <summary>
  /// 208 bytes; because it is a struct, each copy by value moves all 208 bytes.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=208)]
  internal struct ScopedEngineState
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=16)]
  internal struct SetColorScheme
  {
    private long m_nativeData;
  }

  /// <summary>
  /// 96 bytes; the three nested public structs (40, 40 and 48 bytes) are type declarations, not
  /// fields, so they do not count toward the 96.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=96)]
  internal struct SimStreamAbstractRendererNativeImpl
  {
    private long m_nativeData;

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=40)]
    [CLSCompliant(false)]
    public struct NativeRendererBufferA
    {
      private long m_nativeData;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=40)]
    [CLSCompliant(false)]
    public struct NativeRendererBufferB
    {
      private long m_nativeData;
    }

    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size=48)]
    [CLSCompliant(false)]
    public struct TriangulationData
    {
      private long m_nativeData;
    }
  }

  /// <summary>
  /// The largest layout here at 2000 bytes; passing it by value copies all 2000 bytes.
  /// </summary>
  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=2000)]
  internal struct SimStreamLabelHandlerNative
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=24)]
  internal struct NativeBlockTwentyFourth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=24)]
  public struct NativeBlockTwentyFifth
  {
    private long m_nativeData;
  }

  [NativeCppClass]
  [StructLayout(LayoutKind.Sequential, Size=8)]
  internal struct ValidateReflectionTexture
  {
    private long m_nativeData;
  }

}

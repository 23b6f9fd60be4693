// Stand-in for the native simulation engine, which is not part of this project: its objects are
// only handled through pointers here, so each is an empty struct.

namespace misc
{
    /// <summary>
    /// Each struct here is empty, so sizeof gives 1 in C#; pointers to these types have no fields
    /// to read and step one byte at a time.
    /// </summary>
    public struct NativeArc
    {
    }

    public struct NativeLine
    {
    }

    public struct NativeHelix
    {
    }

    public struct NativePolyLine
    {
    }

    public struct NativeGeometry
    {
    }

    public struct NativeHandleBlock
    {
    }

    public struct StorageBlock04
    {
    }

    public struct StorageBlock09
    {
    }

    public struct StorageBlock13
    {
    }

    public struct StorageBlock14
    {
    }

    public struct StorageBlock15
    {
    }

    public struct StorageBlock20
    {
    }

    public struct StorageBlock40
    {
    }

    public struct rq
    {
    }

    public struct crj
    {
    }

    public struct mwAutoCriticalSectionTry
    {
    }

    public struct bgd
    {
    }

    public struct Tool
    {
    }
}

namespace mwCNCSimVisualization
{
    public struct mwMachineTreeViewModel
    {
    }

    public struct crg
    {
    }

    public struct mwIWindowInvalidator
    {
    }

    public struct mwIMachineTreeSynchronizationCallback
    {
    }

    public struct mwOpenGLRenderingPipelineAccess
    {
    }
}

namespace mwCNCSimUtil
{
    public struct mwIExceptionHandler
    {
    }
}

namespace msclr
{
    public struct ckl
    {
    }
}

namespace cncsim
{
    public struct mwRotationAxisNode
    {
    }
}

namespace mwVideo
{
    public struct mwVideoSampleRequest
    {
    }
}

namespace NativeLayouts
{
    public struct AutoRefineLayout
    {
    }

    public struct LightCollection
    {
    }
}

namespace VerifierUtil
{
    /// <summary>
    /// Kind of job a verifier progress callback reports on.
    /// </summary>
    public enum mwMachSimVerifierProgressHandlerJobType
    {
    }
}

namespace VerifierUtil.Measure
{
    public struct Measurement
    {
    }
}

namespace VerifierUtil.mwShaderRenderer
{
    public struct ObjectVerifier
    {
    }

    public struct Scene
    {
    }

    public struct View
    {
    }

    public struct MaterialDeferredPass_Common
    {
    }

    public struct AntiAliasing
    {
    }

    public struct Component_EdgeSilhouettes
    {
    }

    public struct Component_ScreenSpaceAmbientOcclusion
    {
    }
}

namespace MeldeRix
{
    public struct FrameData
    {
    }

    /// <summary>
    /// A native point: its three coordinates.
    /// </summary>
    public struct PointData
    {
        public float X;
        public float Y;
        public float Z;
    }
}

namespace MeldeRix.Rendering
{
    public struct CachingAbstractRenderer
    {
    }
}

// Stand-in for the native simulation engine's managed wrappers, which are not part of this
// project: they do nothing, or hold what they were given.

using System;
using System.Collections.Generic;

namespace MeldeRix
{
    /// <summary>
    /// The engine's verification of one stock.
    /// </summary>
    public class WelrivikVerification
    {
        public SimStreamAbstractRenderer myAbstractRenderer;

        public virtual VerifierSelectionMode SelectionMode { get; set; }

        public virtual void RemoveCollisionMesh(int assemblyId)
        {
        }

        public virtual unsafe void UpdateAutoRefineLayout(NativeLayouts.AutoRefineLayout* layout)
        {
        }
    }

    /// <summary>
    /// The verifications of all stocks, by lathe component.
    /// </summary>
    public class MultiVerifier
    {
        private readonly IDictionary<LatheComponents, WelrivikVerification> m_verifiers;

        public MultiVerifier(IDictionary<LatheComponents, WelrivikVerification> verifiers)
        {
            m_verifiers = verifiers;
        }

        public virtual IEnumerable<LatheComponents> AllComponents
        {
            get { return m_verifiers.Keys; }
        }

        /// <summary>
        /// Null for a component without verification.
        /// </summary>
        public virtual WelrivikVerification this[LatheComponents component]
        {
            get
            {
                WelrivikVerification verifier;
                m_verifiers.TryGetValue(component, out verifier);
                return verifier;
            }
        }
    }

    public class WelrivikCollisionChecker
    {
    }

    public class ExceptionCache
    {
    }

    public class MachineEngine : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    /// <summary>
    /// The engine's renderer of a verified stock.
    /// </summary>
    public class SimStreamAbstractRenderer
    {
        public virtual void FreeResources()
        {
        }

        /// <summary>
        /// Null: there is no OpenGL view to measure.
        /// </summary>
        public virtual BoundingBoxFromOpenGL GetZoomBoxFromOpenGL(bool visibleOnly)
        {
            return null;
        }
    }

    public class BackPlotter : IDisposable
    {
        /// <summary>
        /// False: nothing is drawn.
        /// </summary>
        public virtual bool Draw(RenderingOptions options)
        {
            return false;
        }

        /// <summary>
        /// Null: the stand-in holds no toolpath.
        /// </summary>
        public virtual BoundingBoxf GetBoundingBox(bool visibleOnly)
        {
            return null;
        }

        public virtual void FreeResources()
        {
        }

        public virtual void Dispose()
        {
        }
    }

    public class MeshRenderer : IRenderer
    {
    }

    public class EngineListener : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class MachineViewModel : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class RenderableNode : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class CNCSimSmartMeasureAccess : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class StandaloneSmartMeasureAccess
    {
    }

    public class SmartMeasureRenderingComponent : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class NativeAction : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class LabelTable : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class LabelConnector : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }

    public class SceneNode : IDisposable
    {
        public virtual void Dispose()
        {
        }
    }
}

namespace MeldeRix.Rendering
{
    public class MutexWrapper
    {
    }

    public class PickableVerifier
    {
    }

    public class PickableLabelHandler
    {
    }
}

using System.Drawing;

namespace MeldeRix
{
    /// <summary>
    /// A renderable item shown by a mesh renderer; subclasses say where, in which colour and how
    /// transparent.
    /// </summary>
    public abstract class RenderableMesh : RenderableItem
    {
        protected RenderableMesh(IRendering rendering)
            : base(rendering)
        {
        }

        protected abstract float GetAlpha();

        protected abstract Color GetColor();

        protected abstract MeshRenderer GetMeshRenderer();

        protected abstract TransformationMatrixManaged GetPosition();
    }
}

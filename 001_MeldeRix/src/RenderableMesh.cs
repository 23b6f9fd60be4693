using System.Drawing;
using OpenTK;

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

        /// <summary>
        /// Draws the mesh renderer at the item's position, in its colour and alpha.
        /// </summary>
        public override unsafe void Draw()
        {
            Matrix4 position = GetPosition().Matrix;
            Color color = GetColor();
            global::Module1.glPushMatrix();
            global::Module1.glMultMatrixf(&position.Row0.X);
            global::Module1.glColor4f(color.R / 255f, color.G / 255f, color.B / 255f, GetAlpha());
            rendering.RenderMeshRenderer(GetMeshRenderer(), this, GetVisibility() == ComponentVisibility.CV_TRANSPARENT);
            global::Module1.glPopMatrix();
        }

        protected abstract float GetAlpha();

        protected abstract Color GetColor();

        protected abstract MeshRenderer GetMeshRenderer();

        protected abstract TransformationMatrixManaged GetPosition();
    }
}

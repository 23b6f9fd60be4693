/*
 * Draws the verifier's stock at its current machine position. The visibility comes from the
 * parameter adapter's stock setting. The mesh renderer comes from the kinematic stock node whose
 * component matches this verifier's stock component. The position is the default stock position
 * until a simulation position is set. After that it is the stock component's position in the
 * verify move at that simulation position. Draw wraps the render call in a pushed and popped
 * OpenGL matrix, so the stock transform never leaks into the rest of the scene.
 */
namespace MeldeRix
{
    using MeldeRix.Rendering;
    using OpenTK;
    using System.Drawing.Imaging;
    using System.Linq;

    /// <summary>
    /// This class visualizes the verifier in its current state.
    /// </summary>
    public class RenderableVerifier : RenderableItem
    {
        /// <summary>
        /// Chooses both the machine position and the mesh node for this stock. It must match a
        /// stock node's component in the kinematics.
        /// </summary>
        private LatheComponents m_stockComponent;
        private Vectorf centerPoint;
        //the actual verifier
        private WelrivikVerification verifier;
        private bool wasDrawAlreadyCalled;

        SectionPlaneDefinition cachedPrimarySectionPlane = null;
        SectionPlaneDefinition cachedSecondarySectionPlane = null;

        public RenderableVerifier(IRendering rendering, WelrivikVerification verifier, LatheComponents stockComponent, IVerifyLabelHandler labelHandler)
            : base(rendering)
        {
            this.verifier = verifier;
            m_stockComponent = stockComponent;
            m_labelHandler = labelHandler;
        }

        
        /// <summary>
        /// IMPORTNT. OVERWRITTEN!
        /// </summary>
        public override ComponentVisibility GetVisibility()
        {
            return rendering.m_paramAdapter.GetStockVis();
        } // GetVisibility

        /// <summary>
        /// Draws the stock node's mesh renderer at the stock's position.
        /// </summary>
        public override unsafe void Draw()
        {
            // Row0.X is the address of the first of the matrix's 16 contiguous floats, which is
            // what glMultMatrixf reads.
            Matrix4 position = GetPosition().Matrix;
            global::Module1.glPushMatrix();
            global::Module1.glMultMatrixf(&position.Row0.X);
            // The transparent flag is true only when the stock visibility is CV_TRANSPARENT.
            rendering.RenderMeshRenderer(GetFallbackMeshRenderer(), this, GetVisibility() == ComponentVisibility.CV_TRANSPARENT);
            global::Module1.glPopMatrix();
        }

        private TransformationMatrixManaged GetPosition()
        {
            // With no simulation position, the default stock position is used, so the stock shows
            // before any move is chosen.
            if (SimulationPosition == null)
                return ManagedConverters.Cast(dataProvider.DefaultStockPosition);
            else
            {
                return VerifyMoveUtil.GetMove(dataProvider.VerifyOperations, SimulationPosition).MachinePosition[m_stockComponent];
            }
        } // GetPosition

        #region private stuff

        PickableVerifier pickableVerifier;
        private PickableLabelHandler pickingObjectVerifierLabel;

        private IVerifyLabelHandler m_labelHandler;

        #endregion



        /// <summary>
        /// Returns a Mesh Renderer for the stock node that matches the stock component
        /// of this verifier.
        /// </summary>
        MeshRenderer GetFallbackMeshRenderer()
        {
            // Stays null when no stock node matches m_stockComponent. In that case GetMeshRenderer
            // receives null.
            KinematicNode node = null;
            foreach (KinematicNode n in dataProvider.Kinematics.Items)
            {
                // The loop stops at the first match, so if several stock nodes share the
                // component, only the first is used.
                if (n.IsStock && n.comp == m_stockComponent)
                {
                    node = n;
                    break;
                }
            }

            return rendering.GetMeshRenderer(node);
        } // GetFallbackMeshRenderer
    }
}

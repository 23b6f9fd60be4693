using System;
using System.Drawing;
using System.Linq;

namespace MeldeRix
{
    /// <summary>
    /// This class represents a node of a machine's kinematics (i.e. an axis or one single fixture).
    /// Visibility, alpha and color are retrieved from the parameter adapter, the position from the data provider.
    /// </summary>
    internal class RenderableKinematicNode : RenderableMesh
    {
        private KinematicNode node;

        public RenderableKinematicNode(IRendering rendering, KinematicNode node)
            : base(rendering)
        {
            this.node = node;
        }

        /// <summary>
        /// IMPORTNT. OVERWRITTEN!
        /// </summary>
        public override ComponentVisibility GetVisibility()
        {
            // The checks run in order, so a node flagged as more than one kind is treated as the
            // first match. A node that is none of stock, workpiece or fixture throws.
            if (node.IsStock)
                return rendering.m_paramAdapter.GetInitialStockVis();
            else if (node.IsWorkpiece)
                return rendering.m_paramAdapter.GetWorkpieceVis();
            else if (node.IsFixture)
            {
                //Do not show the 'center point' if it is empty
                if (this.node.comp == LatheComponents.CENTER_POINT)
                {
                    // The center point is hidden both when there is no simulation position and
                    // when the current move doesn't use it.
                    if (SimulationPosition != null)
                    {
                        VerifyMove move = VerifyMoveUtil.GetMove(dataProvider.VerifyOperations, SimulationPosition);
                        if (!move.UseCenterPoint)
                            return ComponentVisibility.CV_HIDE;
                    }
                    else
                        return ComponentVisibility.CV_HIDE;
                }
                return rendering.m_paramAdapter.GetFixtureVis();
            }
            else
                throw new InvalidOperationException();
        } // GetVisibility

        /// <summary>
        /// OVERWRITTEN!
        /// </summary>
        protected override float GetAlpha()
        {
            // Same kind order and same exception as GetVisibility.
            if (node.IsStock)
                return rendering.m_paramAdapter.GetInitialStockAlpha();
            else if (node.IsWorkpiece)
                return rendering.m_paramAdapter.GetWorkpieceAlpha();
            else if (node.IsFixture)
                return rendering.m_paramAdapter.GetFixtureAlpha();
            else
                throw new InvalidOperationException();
        } // GetAlpha

        /// <summary>
        /// OVERWRITTEN!
        /// </summary>
        protected override Color GetColor()
        {
            // Received colors override every per-kind color. On this path no kind check is made,
            // so other nodes don't throw here.
            if (rendering.m_paramAdapter.ShouldUseReceivedColors())
            {
                return dataProvider.RenderingProperties.GetDisplayInfo(this.node.comp).Color;
            }

            if (node.IsStock)
                return rendering.m_paramAdapter.GetInitialStockColor();
            else if (node.IsWorkpiece)
                return rendering.m_paramAdapter.GetWorkpieceColor();
            else if (node.IsFixture)
                return rendering.m_paramAdapter.GetFixtureColor();
            else
                throw new InvalidOperationException();
        } // GetColor

        /// <summary>
        /// OVERWRITTEN!
        /// </summary>
        protected override MeshRenderer GetMeshRenderer()
        {
            return rendering.GetMeshRenderer(node);
        } // GetMeshRenderer

        /// <summary>
        /// OVERWRITTEN!
        /// </summary>
        protected override TransformationMatrixManaged GetPosition()
        {
            // With no simulation position, every node, not only stock, is placed at the default
            // stock position. Otherwise the current move's machine position for this component is
            // used.
            if (SimulationPosition == null)
                return ManagedConverters.Cast(dataProvider.DefaultStockPosition);
            else
                return VerifyMoveUtil.GetMove(dataProvider.VerifyOperations, SimulationPosition).MachinePosition[node.comp];
        } // GetPosition
    } // class RenderableKinematicNode
} // namespace MeldeRix

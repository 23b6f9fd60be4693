/*
 * Draws the simulation's wireframe geometries. On the first Draw after operations are complete and
 * geometries exist, geometries with equal colour and width are merged into one. Each merged group
 * gets a renderer registered with the main rendering's broadcaster. Later draws only render those
 * renderers, and only while the show-wireframe parameter is on. FreeResources releases each
 * renderer.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MeldeRix.Graphics;
using MeldeRix.OpenGl;

namespace MeldeRix
{
    public class WireframeRendering : RenderingComponent
    {
        private List<WireframeGeometryRenderer> m_renderers;
        private bool m_isInitialized;
        private bool m_useDynamicStockPosition;

        public WireframeRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender, bool useDynamicStockPosition)
            : base(data, @params, mainRender)
        {
            m_renderers = new List<WireframeGeometryRenderer>();
            m_isInitialized = false;
            m_useDynamicStockPosition = useDynamicStockPosition;
        }

        public override void Draw(List<RenderableItem> transparentItems)
        {
            // This block runs once. While geometries are null or empty or operations are
            // incomplete, it is retried on each Draw. After it has run, later changes to
            // Geometries are not picked up.
            if (SimulationData.Geometries != null && SimulationData.VerifyOperations.IsComplete && SimulationData.Geometries.Count > 0 && !m_isInitialized)
            {
                List<WireframeGeometry> mergedGeometries = new List<WireframeGeometry>();
                foreach (WireframeGeometry geometry in SimulationData.Geometries)
                {
                    WireframeGeometry wireframeGeometry = null;
                    // Linear search for a merged group with the same colour and width. For
                    // example, inputs red/1, blue/1, red/1 yield two groups, and the red group
                    // holds the polylines of the first and third inputs.
                    foreach (WireframeGeometry existing in mergedGeometries)
                    {
                        if (geometry.Color == existing.Color && geometry.Width == existing.Width)
                        {
                            wireframeGeometry = existing;
                            break;
                        }
                    }
                    if (wireframeGeometry == null)
                    {
                        wireframeGeometry = new WireframeGeometry();
                        wireframeGeometry.Color = geometry.Color;
                        wireframeGeometry.Width = geometry.Width;
                        mergedGeometries.Add(wireframeGeometry);
                    }
                    // Polylines are appended in input order, so each group keeps the order of its
                    // sources.
                    wireframeGeometry.AddRange(geometry.PolyLines);
                }
                foreach (WireframeGeometry mergedGeometry in mergedGeometries)
                {
                    WireframeGeometryRenderer wireframeGeometryRenderer = new WireframeGeometryRenderer(mergedGeometry, SimulationParameters);
                    MainRendering.Broadcaster.Register(wireframeGeometryRenderer);
                    m_renderers.Add(wireframeGeometryRenderer);
                }
                m_isInitialized = true;
            }
            if (SimulationParameters.GetShowWireframeGeometries() && m_renderers.Count > 0)
            {
                // The matrix pushed here is restored after all renderers have drawn.
                global::Module1.glPushMatrix();
                foreach (WireframeGeometryRenderer renderer in m_renderers)
                {
                    MainRendering.RenderMeshRenderer(renderer, renderer, false);
                }
                global::Module1.glPopMatrix();
            }
        }

        /// <summary>
        /// The renderers stay in the list and m_isInitialized stays true, so a later Draw reuses
        /// them without rebuilding.
        /// </summary>
        public override void FreeResources()
        {
            foreach (WireframeGeometryRenderer renderer in m_renderers)
            {
                renderer.FreeResources();
            }
        }
    }
}

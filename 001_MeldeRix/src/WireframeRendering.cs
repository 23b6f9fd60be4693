using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MeldeRix.Graphics;
using MeldeRix.OpenGl;

namespace MeldeRix
{
    /// <summary>
    /// Merges the wireframe geometries into one renderer per distinct colour and width, built once.
    /// </summary>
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
            // Renderers are built only after the operations are complete and some geometry exists;
            // after that, geometries added later are not picked up.
            if (SimulationData.Geometries != null && SimulationData.VerifyOperations.IsComplete && SimulationData.Geometries.Count > 0 && !m_isInitialized)
            {
                List<WireframeGeometry> list = new List<WireframeGeometry>();
                foreach (WireframeGeometry current in SimulationData.Geometries)
                {
                    WireframeGeometry wireframeGeometry = null;
                    // Linear search, so polylines with the same colour and width share a single
                    // renderer.
                    foreach (WireframeGeometry item in list)
                    {
                        if (current.Color == item.Color && current.Width == item.Width)
                        {
                            wireframeGeometry = item;
                            break;
                        }
                    }
                    if (wireframeGeometry == null)
                    {
                        wireframeGeometry = new WireframeGeometry();
                        System.Drawing.Color color = current.Color;
                        wireframeGeometry.Color = color;
                        wireframeGeometry.Width = current.Width;
                        list.Add(wireframeGeometry);
                    }
                    wireframeGeometry.AddRange(current.PolyLines);
                }
                foreach (WireframeGeometry item2 in list)
                {
                    WireframeGeometryRenderer wireframeGeometryRenderer = new WireframeGeometryRenderer(item2, SimulationParameters);
                    // Each renderer is registered with the broadcaster before it is drawn.
                    MainRendering.Broadcaster.Register(wireframeGeometryRenderer);
                    m_renderers.Add(wireframeGeometryRenderer);
                }
                m_isInitialized = true;
            }
            // The push and pop keep any matrix changes made by the renderers from reaching the
            // next component.
            if (SimulationParameters.GetShowWireframeGeometries() && m_renderers.Count > 0)
            {
                global::Module1.glPushMatrix();
                foreach (WireframeGeometryRenderer current2 in m_renderers)
                {
                    MainRendering.RenderMeshRenderer(current2, current2, false);
                }
                global::Module1.glPopMatrix();
            }
        }

        public override void FreeResources()
        {
            foreach (WireframeGeometryRenderer current in m_renderers)
            {
                current.FreeResources();
            }
        }
    }
}

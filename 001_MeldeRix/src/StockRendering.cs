/*
 * Draws the verification result of each lathe component that has a verifier. A renderable item is
 * created on a component's first draw and cached, and that verifier's abstract renderer is
 * recorded in the same step. The recorded renderers are released by FreeResources and exposed by
 * GetAbstractRenderers. The visible stock bounding box is read from the renderer of that
 * component's verifier.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MeldeRix.OpenGl;
using OpenTK.Graphics.OpenGL;
using MeldeRix.Graphics;

namespace MeldeRix
{
    public class StockRendering : RenderingComponent
    {
        private MultiVerifier m_verify;
        private Dictionary<LatheComponents, RenderableItem> m_renderableItems;
        private List<SimStreamAbstractRenderer> m_abstractRenderers;
        private Simulation m_simulation;
        public StockRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRender, MultiVerifier verify, Simulation simulation)
            : base(data, @params, mainRender)
        {
            m_verify = verify;
            m_renderableItems = new Dictionary<LatheComponents, RenderableItem>();
            m_abstractRenderers = new List<SimStreamAbstractRenderer>();
            m_simulation = simulation;
        }

        public override void Draw(List<RenderableItem> transparentItems)
        {
            RenderableItem renderableItem;
            // A component whose verifier entry is null is skipped and gets no cached item.
            foreach (LatheComponents component in m_verify.AllComponents)
            {
                WelrivikVerification welrivikVerification = m_verify[component];
                if (welrivikVerification != null)
                {
                    if (!m_renderableItems.TryGetValue(component, out renderableItem))
                    {
                        // The cast throws if the stock stored under the component's integer id is
                        // of another type.
                        IVerifyLabelHandler labelHandler = ((VerificationSimulationStock)m_simulation.Stocks[(int)component]).LabelHandler;
                        renderableItem = RenderableItemFactory.CreateRenderableVerifier(MainRendering, welrivikVerification, component, labelHandler);
                        m_renderableItems.Add(component, renderableItem);
                        // The renderer is added only when the item is first created, so each
                        // component's renderer is listed once.
                        m_abstractRenderers.Add(welrivikVerification.myAbstractRenderer);
                    }
                    RenderItem(renderableItem, transparentItems);
                }
            }
        }

        public override void FreeResources()
        {
            base.FreeResources();
            // Base resources are freed first, then every recorded renderer. Both collections are
            // kept, so the cached items are reused on the next Draw.
            using (var enumerator = m_abstractRenderers.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    enumerator.Current.FreeResources();
                }
            }
        }

        public BoundingBoxFromOpenGL GetVisibleStockBoundingBox(LatheComponents stock)
        {
            return m_verify[stock].myAbstractRenderer.GetZoomBoxFromOpenGL(false);
        }
        public IEnumerable<SimStreamAbstractRenderer> GetAbstractRenderers()
        {
            // Returns the live list, so callers also see renderers added by later draws.
            return m_abstractRenderers;
        }
    }
}

/*
 * A rendering component that hands data, parameters and the main rendering to its base and keeps a
 * multi-verifier. Drawing leaves the transparent item list untouched.
 */
namespace MeldeRix
{
    /// <summary>
    /// Holds only the verifier; its Draw draws nothing.
    /// </summary>
    public class StockCompareStlMeshRendering : RenderingComponent
    {
        private MultiVerifier m_verify;
        private MeshRenderer m_renderer;
        public StockCompareStlMeshRendering(DataProvider data, ISimStreamParameterAdapter @params, IRendering mainRendering, MultiVerifier verify)
            : base(data, @params, mainRendering)
        {
            m_verify = verify;
        }

        public override void Draw(System.Collections.Generic.List<RenderableItem> transparentItems)
        {
        }
    }
}

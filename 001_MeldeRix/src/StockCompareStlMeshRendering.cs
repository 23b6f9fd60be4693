namespace MeldeRix
{
    /// <summary>
    /// Holds only the verifier; it overrides no drawing.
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
    }
}

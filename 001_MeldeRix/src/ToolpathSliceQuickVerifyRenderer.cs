namespace MeldeRix
{
    /// <summary>
    /// The quick verify display of a move range with its tool. It holds the tool only, so it has
    /// nothing to draw.
    /// </summary>
    public class ToolpathSliceQuickVerifyRenderer : ToolpathSliceRenderer
    {
        private readonly ITool m_tool;

        public ToolpathSliceQuickVerifyRenderer(SlicingToolpathRenderer renderer, ITool tool, int firstIndex, int lastIndex)
            : base(renderer, firstIndex, lastIndex, 1u, new Vectorf[0][])
        {
            m_tool = tool;
        }
    }
}

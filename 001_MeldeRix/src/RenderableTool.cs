namespace MeldeRix
{
    /// <summary>
    /// The tool of the current operation. It holds the tool only; there is no tool mesh to draw.
    /// </summary>
    internal class RenderableTool : RenderableItem
    {
        private readonly ToolWithMetaData m_tool;

        public RenderableTool(ToolWithMetaData tool, IRendering rendering)
            : base(rendering)
        {
            m_tool = tool;
        }
    }
}

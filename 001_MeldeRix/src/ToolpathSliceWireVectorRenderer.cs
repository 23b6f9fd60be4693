namespace MeldeRix
{
    /// <summary>
    /// The wire vectors of a move range. It is given no wire data, so it has nothing to draw.
    /// </summary>
    public class ToolpathSliceWireVectorRenderer : ToolpathSliceRenderer
    {
        public ToolpathSliceWireVectorRenderer(SlicingToolpathRenderer renderer, int firstIndex, int lastIndex)
            : base(renderer, firstIndex, lastIndex, 1u, new Vectorf[0][])
        {
        }
    }
}

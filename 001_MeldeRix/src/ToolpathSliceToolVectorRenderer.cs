using System.Collections.Generic;
using System.Linq;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Draws each move's tool vector as a line from the position along the orientation.
    /// </summary>
    public class ToolpathSliceToolVectorRenderer : ToolpathSliceRenderer
    {
        public ToolpathSliceToolVectorRenderer(SlicingToolpathRenderer renderer, IReadOnlyList<Optional<(Vectorf, Vectorf)>> vectors, int firstIndex, int lastIndex)
            : base(renderer, firstIndex, lastIndex, 1u, vectors.Select(v => v.HasValue ? new[] { v.Value.Item1, v.Value.Item1 + v.Value.Item2 } : null).ToList())
        {
        }
    }
}

/*
 * Wraps each move's optional point in a one-element array, or null where it is absent, and draws
 * the list through the base slice with OpenGL mode 0, points.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Draws each move's point as an OpenGL point.
    /// </summary>
    public class ToolpathSlicePointsRenderer : ToolpathSliceRenderer
    {
        /// <summary>
        /// With mode 0 each visible move gets its own glBegin and glEnd pair holding a single
        /// vertex.
        /// </summary>
        public ToolpathSlicePointsRenderer(SlicingToolpathRenderer renderer, IReadOnlyList<Optional<Vectorf>> points, int firstIndex, int lastIndex)
            : base(renderer, firstIndex, lastIndex, 0u, points.Select(p => p.HasValue ? new[] { p.Value } : null).ToList())
        {
        }
    }
}

/*
 * Turns each move's optional polyline into a point sequence, or null where the move has none, and
 * hands the list to the base slice to draw with OpenGL mode 3, a line strip.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Draws each move's polyline as a line strip.
    /// </summary>
    public class ToolpathSliceLinesRenderer : ToolpathSliceRenderer
    {
        private readonly LineDisplayAttributes m_lineDisplayAttributes;

        /// <summary>
        /// ToList copies the outer list once, here; each inner point sequence is kept as given and
        /// enumerated again at every Draw and GetBoundingBox.
        /// </summary>
        public ToolpathSliceLinesRenderer(SlicingToolpathRenderer renderer, IReadOnlyList<Optional<IEnumerable<Vectorf>>> polylines, int firstIndex, int lastIndex, LineDisplayAttributes lineDisplayAttributes)
            : base(renderer, firstIndex, lastIndex, 3u, polylines.Select(p => p.HasValue ? p.Value : null).ToList())
        {
            m_lineDisplayAttributes = lineDisplayAttributes;
        }
    }
}

using System.Collections.Generic;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Draws the moves FirstIndex..LastIndex of its renderer's operation: each move's points, null
    /// for a move without, in one OpenGL primitive of the slice's mode. Only moves whose global
    /// index (the renderer's MoveIdxOffset plus the move index) lies in
    /// PositionToStartFrom..PositionToStopAfter count as visible.
    /// </summary>
    public abstract class ToolpathSliceRenderer
    {
        private readonly SlicingToolpathRenderer m_renderer;
        private readonly uint m_glMode;
        private readonly IReadOnlyList<IEnumerable<Vectorf>> m_moves;

        protected ToolpathSliceRenderer(SlicingToolpathRenderer renderer, int firstIndex, int lastIndex, uint glMode, IReadOnlyList<IEnumerable<Vectorf>> moves)
        {
            m_renderer = renderer;
            FirstIndex = firstIndex;
            LastIndex = lastIndex;
            m_glMode = glMode;
            m_moves = moves;
        }

        public int FirstIndex { get; }

        public int LastIndex { get; }

        /// <summary>
        /// Draws the visible moves.
        /// </summary>
        public void Draw()
        {
            for (int i = 0; i < m_moves.Count; i++)
            {
                if (m_moves[i] != null && IsVisible(i))
                {
                    global::Module1.glBegin(m_glMode);
                    foreach (Vectorf p in m_moves[i])
                    {
                        global::Module1.glVertex3f(p.X, p.Y, p.Z);
                    }
                    global::Module1.glEnd();
                }
            }
        }

        /// <summary>
        /// Releases the OpenGL resources; the slice draws directly and holds none.
        /// </summary>
        public void Release()
        {
        }

        /// <summary>
        /// The box of all points, or of the visible moves' points only; null without points.
        /// </summary>
        public BoundingBoxf GetBoundingBox(bool visibleOnly)
        {
            BoundingBoxCalculator calculator = new BoundingBoxCalculator();
            for (int i = 0; i < m_moves.Count; i++)
            {
                if (m_moves[i] != null && (!visibleOnly || IsVisible(i)))
                {
                    foreach (Vectorf p in m_moves[i])
                    {
                        calculator.Add(new BoundingBoxf(p, p));
                    }
                }
            }
            return calculator.BoundingBox;
        }

        private bool IsVisible(int i)
        {
            int moveIdx = m_renderer.MoveIdxOffset + FirstIndex + i;
            return moveIdx >= m_renderer.PositionToStartFrom && moveIdx <= m_renderer.PositionToStopAfter;
        }
    }
}

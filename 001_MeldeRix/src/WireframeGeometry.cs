using System;
using System.Collections.Generic;
using System.Drawing;

namespace MeldeRix
{
    /// <summary>
    /// Polylines drawn in one colour and width; each polyline is the list of its points.
    /// </summary>
    [Serializable]
    public class WireframeGeometry
    {
        private readonly List<List<Vectorf>> m_polyLines = new List<List<Vectorf>>();

        /// <summary>
        /// Raised after polylines were added.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CollectionChanged;

        public Color Color { get; set; }

        public float Width { get; set; }

        public IEnumerable<List<Vectorf>> PolyLines { get { return m_polyLines; } }

        public void AddRange(IEnumerable<List<Vectorf>> polyLines)
        {
            m_polyLines.AddRange(polyLines);
            CollectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

using System;
using System.Drawing;

namespace MeldeRix
{
    /// <summary>
    /// A machine tree node with a mesh shown in one colour.
    /// </summary>
    [Serializable]
    public abstract class GeometryNode : Node
    {
        protected GeometryNode(Node parent, string id, Meshf mesh, Color color, bool isTool)
            : base(parent, id)
        {
            Mesh = mesh;
            Color = color;
            IsTool = isTool;
        }

        public Meshf Mesh { get; }

        public Color Color { get; }

        public bool IsTool { get; }
    }
}

using System;

namespace MeldeRix
{
    /// <summary>
    /// A node of the machine tree.
    /// </summary>
    [Serializable]
    public abstract class Node
    {
        protected Node(Node parent, string id)
        {
            Parent = parent;
            Id = id;
        }

        public Node Parent { get; }

        public string Id { get; }

        public abstract void AcceptVisitor(INodeVisitor nodeVisitor);
    }
}

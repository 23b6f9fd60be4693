using System.Collections.Generic;

namespace MeldeRix
{
    /// <summary>
    /// The operations of a session in their order; IsComplete is set once the stream sent them all.
    /// </summary>
    public class OperationList<TOp, TMove> : IOperationList<TOp, TMove>
    {
        private readonly List<TOp> m_operations;

        public OperationList(IEnumerable<TOp> operations)
        {
            m_operations = new List<TOp>(operations);
        }

        public int Count { get { return m_operations.Count; } }

        public TOp this[int index] { get { return m_operations[index]; } }

        public bool IsComplete { get; set; }
    }
}

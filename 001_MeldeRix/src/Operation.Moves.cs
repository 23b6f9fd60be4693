/*
 * Move storage of an operation: a list created in the constructor, read by index or enumeration,
 * and grown only through Add, which raises MoveAdded.
 */
using MeldeRix.Util;
using System;
using System.Collections.Generic;

namespace MeldeRix
{
    public partial class Operation<MoveT>
    {
        public Operation()
        {
            m_moves = new List<MoveT>();
        }

        public OperationInfo OperationInfo { get { return m_operationInfo; } set { m_operationInfo = value; } }

        public Optional<ToolWithMetaData> Tool { get { return m_tool; } set { m_tool = value; } }

        public Optional<ToolChangeInfo> ToolChange { get { return m_toolChangeInfo; } set { m_toolChangeInfo = value; } }

        public int Count { get { return m_moves.Count; } }

        /// <summary>
        /// List indexer: an index outside 0 to Count-1 throws ArgumentOutOfRangeException.
        /// </summary>
        public MoveT this[int index] { get { return m_moves[index]; } }

        /// <summary>
        /// Appends a move and raises MoveAdded.
        /// </summary>
        public void Add(MoveT move)
        {
            m_moves.Add(move);
            // Raised after the append, so handlers already see the new move in Count and the
            // indexer.
            OnMoveAdded(this, EventArgs.Empty);
        }

        public IEnumerator<MoveT> GetEnumerator()
        {
            // List enumerator: adding a move while enumerating makes it throw
            // InvalidOperationException.
            return m_moves.GetEnumerator();
        }
    }

    public class VerifyOperation : Operation<VerifyMove>
    {
    }
}

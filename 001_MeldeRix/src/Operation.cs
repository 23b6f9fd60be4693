/*
 * Holds part of a generic operation over moves: a startup duration, a count of moves before it,
 * and a MoveAdded event stored in an explicit delegate field. OnMoveAdded raises that event. The
 * non-generic enumerator forwards to the generic GetEnumerator so that both enumeration paths
 * yield the same moves.
 */
using MeldeRix.Util;
using System;
using System.Collections;
using System.Collections.Generic;

namespace MeldeRix
{
    public partial class Operation<MoveT> : IOperation<MoveT> where MoveT : Move
    {
        private TimeSpan m_startupDuration;
        private int m_numMovesBefore;

        private EventHandler m_moveAdded;
        private List<MoveT> m_moves;
        private OperationInfo m_operationInfo;
        private Optional<ToolWithMetaData> m_tool;
        private Optional<ToolChangeInfo> m_toolChangeInfo;
        private bool m_isComplete;
        public virtual TimeSpan StartupDuration
        {
            get
            {
                return m_startupDuration;
            }
            set
            {
                m_startupDuration = value;
            }
        }
        public virtual int NumMovesBefore
        {
            get
            {
                return m_numMovesBefore;
            }
            set
            {
                m_numMovesBefore = value;
            }
        }

        public event EventHandler MoveAdded
        {
            add
            {
                // Combine and Remove return a new delegate each time, so a copy already taken by
                // OnMoveAdded keeps its old handler list.
                m_moveAdded = (EventHandler)Delegate.Combine(m_moveAdded, value);
            }
            remove
            {
                m_moveAdded = (EventHandler)Delegate.Remove(m_moveAdded, value);
            }
        }

        protected void OnMoveAdded(object sender, EventArgs e)
        {
            // Copying the field first means a handler removed between the null check and the call
            // cannot lead to a call on null.
            EventHandler handler = m_moveAdded;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

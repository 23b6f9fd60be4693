/*
 * Stores an action together with its bool and int arguments, and calls the action with those
 * values each time Execute runs.
 */
using System;

namespace MeldeRix.detail
{
    internal class DeferredAction
    {
        private Action<bool, int> m_f;
        private Tuple<bool, int> m_param;

        public DeferredAction(Action<bool, int> f, bool flag, int value)
        {
            m_f = f;
            m_param = Tuple.Create(flag, value);
        }

        public void Execute()
        {
            Tuple<bool, int> param = m_param;
            m_f(param.Item1, param.Item2);
        }
    }
}

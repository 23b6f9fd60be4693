/*
 * Holds two values fixed at construction, read through First and Second; returns section plane
 * pairs.
 */
namespace MeldeRix.Util
{
    public class Pair<T1, T2>
    {
        private readonly T1 m_first;
        private readonly T2 m_second;

        public Pair(T1 first, T2 second)
        {
            m_first = first;
            m_second = second;
        }

        public T1 First { get { return m_first; } }

        public T2 Second { get { return m_second; } }
    }
}

/*
 * Two predicates compare an int with a stored bound, both strictly. With a bound of 5, 6 passes
 * GreaterThan, 4 passes LessThan, and 5 passes neither.
 */
namespace MeldeRix
{
    internal class GreaterThanChecker
    {
        public int m_value;

        public GreaterThanChecker(int value)
        {
            m_value = value;
        }

        public bool Check(int other)
        {
            return other > m_value;
        }
    }

    internal class LessThanChecker
    {
        public int m_value;

        public LessThanChecker(int value)
        {
            m_value = value;
        }

        public bool Check(int other)
        {
            return other < m_value;
        }
    }
}

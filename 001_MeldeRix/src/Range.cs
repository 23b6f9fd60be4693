using System;
using System.Collections.Generic;

namespace MeldeRix.Util
{
    /// <summary>
    /// Closed range from Min to Max, both included.
    /// </summary>
    public class Range<T>
    {
        private readonly T m_min;
        private readonly T m_max;

        public Range(T min, T max)
        {
            m_min = min;
            m_max = max;
        }

        /// <summary>
        /// Predicate that tells whether a range contains the value.
        /// </summary>
        public static Func<Range<T>, bool> GetContainsPredicate(T value)
        {
            Comparer<T> comparer = Comparer<T>.Default;
            return range => comparer.Compare(range.m_min, value) <= 0 && comparer.Compare(value, range.m_max) <= 0;
        }
    }
}

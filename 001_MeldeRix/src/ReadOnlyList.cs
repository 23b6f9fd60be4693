using System;
using System.Collections.Generic;

namespace MeldeRix.Util
{
    public static class ReadOnlyList
    {
        /// <summary>
        /// Pairs the elements of both lists by index; the result is as long as the shorter list.
        /// </summary>
        public static IReadOnlyList<R> Zip<A, B, R>(IReadOnlyList<A> first, IReadOnlyList<B> second, Func<int, A, B, R> selector)
        {
            int count = Math.Min(first.Count, second.Count);
            List<R> result = new List<R>(count);
            for (int i = 0; i < count; i++)
            {
                result.Add(selector(i, first[i], second[i]));
            }
            return result;
        }
    }
}

using System.Collections.Generic;

namespace MeldeRix.Util
{
    /// <summary>
    /// Keeps one value together with the key it was computed for.
    /// </summary>
    public class ObjectCache<TValue, TKey>
    {
        private bool m_hasValue;
        private TValue m_value;
        private TKey m_key;

        public bool HasValueToKey(TKey key)
        {
            return m_hasValue && EqualityComparer<TKey>.Default.Equals(m_key, key);
        }

        public void Update(TValue value, TKey key)
        {
            m_value = value;
            m_key = key;
            m_hasValue = true;
        }

        /// <summary>
        /// The kept value, or default(TValue) while there is none.
        /// </summary>
        public TValue GetValueOrDefault()
        {
            return m_value;
        }
    }
}

using System;

namespace MeldeRix.Util
{
    /// <summary>
    /// A value that may be missing; the default instance is empty.
    /// </summary>
    [Serializable]
    public struct Optional<T>
    {
        private readonly bool m_hasValue;
        private readonly T m_value;

        public Optional(T value)
        {
            m_hasValue = true;
            m_value = value;
        }

        public static Optional<T> Empty { get { return new Optional<T>(); } }

        public bool HasValue { get { return m_hasValue; } }

        /// <summary>
        /// Throws InvalidOperationException when empty.
        /// </summary>
        public T Value
        {
            get
            {
                if (!m_hasValue)
                    throw new InvalidOperationException("Optional has no value.");
                return m_value;
            }
        }

        /// <summary>
        /// The value, or default(T) when empty.
        /// </summary>
        public T GetValueOrDefault()
        {
            return m_value;
        }
    }
}

using System;

namespace MeldeRix
{
    /// <summary>
    /// Wraps a value so that it travels with the BinaryFormatter.
    /// </summary>
    [Serializable]
    public class Serializable<T>
    {
        private readonly T m_value;

        public Serializable(T value)
        {
            m_value = value;
        }

        public static implicit operator Serializable<T>(T value)
        {
            return new Serializable<T>(value);
        }
    }
}

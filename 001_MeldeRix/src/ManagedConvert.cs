/*
 * Declares two delegate types for callbacks: one takes a bool marshalled as a single byte, the
 * other takes a float.
 */
using System.Runtime.InteropServices;

namespace MeldeRix
{
    internal class BoolCallbackHolder
    {
        public BoolCallbackHolder()
        {
        }

        public delegate void Managed([MarshalAs(UnmanagedType.U1)] bool state);
    }

    internal class FloatCallbackHolder
    {
        public FloatCallbackHolder()
        {
        }

        public delegate void Managed(float value);
    }
}

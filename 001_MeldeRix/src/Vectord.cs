/*
 * Declares Vectord, a serializable class with no members, so it carries no coordinates.
 */
using System;

namespace MeldeRix
{
    [Serializable]
    public class Vectord
    {
    }
}

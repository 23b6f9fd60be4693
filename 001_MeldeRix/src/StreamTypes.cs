using System;
using System.Collections.Generic;

namespace MeldeRix
{
    // Argument types of ISimulationStream calls that the library passes on without reading them.
    // They are serializable, so that they can be recorded in an .apilog.

    [Serializable]
    public class UbvsStartupInfo
    {
    }

    [Serializable]
    public class ProgressInfo
    {
    }

    [Serializable]
    public class ExternalSettings
    {
    }

    public enum MoveType
    {
    }

    [Serializable]
    public class MoveTypeAttributes
    {
    }

    [Serializable]
    public class DisplayColors
    {
    }

    [Serializable]
    public class ManagedTool
    {
    }

    [Serializable]
    public class InteropContour2dF
    {
    }

    [Serializable]
    public class ManagedHolder
    {
    }

    [Serializable]
    public class ColorGradient
    {
    }

    [Serializable]
    public class SpindleAxisGroup
    {
    }

    [Serializable]
    public class ArmOrTurretAxisGroup
    {
    }

    [Serializable]
    public class IOFMoveAttributes
    {
    }

    /// <summary>
    /// One segment of a posted move: the values of the machine axes it moves.
    /// </summary>
    [Serializable]
    public class MachineMoveSegment
    {
        public List<AxisValue> AxisValues { get; set; }
    }

    [Serializable]
    public class AxisValue
    {
        public string Name { get; set; }
    }
}

/*
 * Defines serializable per-move data records with a shallow Clone. TriviallyClonable<T> casts
 * MemberwiseClone to T, so each record class passes itself as T. The records hold CNC position,
 * orientation, feed and flags; arc geometry; rotary angle, axis and base point; and threading
 * pitch and offset. VerifyMoveData combines one CNC record with optional arc, rotary, threading
 * and upper wire-holder CNC data plus a wire-holder axis. Properties store values as given, with
 * no checks or normalization.
 */
using System;
using MeldeRix.Util;

namespace MeldeRix
{
    [Serializable]
    public class TriviallyClonable<T>
    {
        /// <summary>
        /// MemberwiseClone copies each field into a new object of the same runtime type, and
        /// reference fields then point at the same objects. The cast succeeds because every class
        /// here uses itself as T; a class deriving with another T would make it throw
        /// InvalidCastException.
        /// </summary>
        public T Clone()
        {
            return (T)base.MemberwiseClone();
        }
    }

    /// <summary>
    /// Holds the values of one CNC move. Clone gives an independent CNCData whose fields start
    /// equal to this one's.
    /// </summary>
    [Serializable]
    public class CNCData : TriviallyClonable<CNCData>
    {
        private Vectorf m_position;

        private Vectorf m_orientation;

        private float m_feedRate;

        private bool m_isRapid;

        private bool m_forceCollisionCheck;

        public Vectorf Position
        {
            get
            {
                return m_position;
            }
            set
            {
                m_position = value;
            }
        }

        public Vectorf Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
            }
        }

        public float FeedRate
        {
            get
            {
                return m_feedRate;
            }
            set
            {
                m_feedRate = value;
            }
        }

        public bool IsRapid
        {
            get
            {
                return m_isRapid;
            }
            set
            {
                m_isRapid = value;
            }
        }

        public bool ForceCollisionCheck
        {
            get
            {
                return m_forceCollisionCheck;
            }
            set
            {
                m_forceCollisionCheck = value;
            }
        }
    }
    /// <summary>
    /// Holds arc or helix parameters of a move. SweepAngle, HeightChange and RadiusChange accept
    /// any value, including zero or negatives, unchanged.
    /// </summary>
    [Serializable]
    public class ArcData : TriviallyClonable<ArcData>
    {
        private Vectorf m_center;
        private Vectorf m_normal;
        private float m_sweepAngle;
        private float m_heightChange;
        private float m_radiusChange;
        private bool m_isClockwise;
        private bool m_isHelix;

        public Vectorf Center
        {
            get
            {
                return m_center;
            }
            set
            {
                m_center = value;
            }
        }

        public Vectorf Normal
        {
            get
            {
                return m_normal;
            }
            set
            {
                m_normal = value;
            }
        }

        public float SweepAngle
        {
            get
            {
                return m_sweepAngle;
            }
            set
            {
                m_sweepAngle = value;
            }
        }

        public float HeightChange
        {
            get
            {
                return m_heightChange;
            }
            set
            {
                m_heightChange = value;
            }
        }

        public float RadiusChange
        {
            get
            {
                return m_radiusChange;
            }
            set
            {
                m_radiusChange = value;
            }
        }

        public bool IsClockwise
        {
            get
            {
                return m_isClockwise;
            }
            set
            {
                m_isClockwise = value;
            }
        }

        public bool IsHelix
        {
            get
            {
                return m_isHelix;
            }
            set
            {
                m_isHelix = value;
            }
        }
    }
    /// <summary>
    /// Holds rotary-move values. Axis and BasePoint are stored as set, with no normalization of the
    /// axis.
    /// </summary>
    [Serializable]
    public class RotaryData : TriviallyClonable<RotaryData>
    {
        private float m_angle;
        private Vectorf m_axis;
        private Vectorf m_basePoint;
        private bool m_isInsideRotaryMove;

        public float Angle
        {
            get
            {
                return m_angle;
            }
            set
            {
                m_angle = value;
            }
        }

        public Vectorf Axis
        {
            get
            {
                return m_axis;
            }
            set
            {
                m_axis = value;
            }
        }

        public Vectorf BasePoint
        {
            get
            {
                return m_basePoint;
            }
            set
            {
                m_basePoint = value;
            }
        }

        public bool IsInsideRotaryMove
        {
            get
            {
                return m_isInsideRotaryMove;
            }
            set
            {
                m_isInsideRotaryMove = value;
            }
        }
    }
    /// <summary>
    /// Holds threading pitch and offset, both stored exactly as assigned.
    /// </summary>
    [Serializable]
    public class ThreadingData : TriviallyClonable<ThreadingData>
    {
        private float m_pitch;
        private float m_offset;

        public float Pitch
        {
            get
            {
                return m_pitch;
            }
            set
            {
                m_pitch = value;
            }
        }

        public float Offset
        {
            get
            {
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }
    }
    /// <summary>
    /// Combines the data of one verify move. Clone copies only this object, so the CNCData
    /// reference and the optional wrappers are shared with the clone unless replaced.
    /// </summary>
    [Serializable]
    public class VerifyMoveData : TriviallyClonable<VerifyMoveData>
    {
        /// <summary>
        /// Because CNCData is a class, a cloned VerifyMoveData refers to the same CNCData object.
        /// Setting Position through one copy therefore changes it for both.
        /// </summary>
        private CNCData m_cncData;

        /// <summary>
        /// Check HasValue before reading Value, as ToolRendering does for tools.
        /// </summary>
        private Optional<MeldeRix.ArcData> m_arcData;

        private Optional<MeldeRix.RotaryData> m_rotaryData;

        private Optional<MeldeRix.ThreadingData> m_threadingData;

        /// <summary>
        /// A second CNC record of the same type as CNCData, for the upper wire holder, present only
        /// when set.
        /// </summary>
        private Optional<CNCData> m_upperWireHolderCncData;

        /// <summary>
        /// Unlike the other extras this value is not optional, so it is always present.
        /// </summary>
        private Vectorf m_wireHolderAxis;

        public CNCData CNCData
        {
            get
            {
                return m_cncData;
            }
            set
            {
                m_cncData = value;
            }
        }

        public Optional<MeldeRix.ArcData> ArcData
        {
            get
            {
                return m_arcData;
            }
            set
            {
                m_arcData = value;
            }
        }

        public Optional<MeldeRix.RotaryData> RotaryData
        {
            get
            {
                return m_rotaryData;
            }
            set
            {
                m_rotaryData = value;
            }
        }

        public Optional<MeldeRix.ThreadingData> ThreadingData
        {
            get
            {
                return m_threadingData;
            }
            set
            {
                m_threadingData = value;
            }
        }

        public Optional<CNCData> UpperWireHolderCNCData
        {
            get
            {
                return m_upperWireHolderCncData;
            }
            set
            {
                m_upperWireHolderCncData = value;
            }
        }

        public Vectorf WireHolderAxis
        {
            get
            {
                return m_wireHolderAxis;
            }
            set
            {
                m_wireHolderAxis = value;
            }
        }
    }
}

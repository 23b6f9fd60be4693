using System;
using System.Collections.Generic;
using MeldeRix.Util;
using OpenTK;

namespace MeldeRix
{
    /// <summary>
    /// One verified move: its CNC data, and where the machine components stand during it.
    /// </summary>
    public class VerifyMove : Move
    {
        public Dictionary<LatheComponents, TransformationMatrixManaged> MachinePosition { get; set; }
        public bool UseCenterPoint { get; set; }
        public Optional<VerifyMoveData> MoveData { get; set; }
        public TransformationMatrixManaged LatheMatrix { get; set; }
        public Optional<MoveInfo> MoveInfo { get; set; }

        /// <summary>
        /// Tool tip position; with upperWireHolder that of the upper wire holder.
        /// </summary>
        public Vectorf GetPosition(bool upperWireHolder)
        {
            return GetCncData(upperWireHolder).Position;
        }

        public Vectorf GetOrientation(bool upperWireHolder)
        {
            return GetCncData(upperWireHolder).Orientation;
        }

        /// <summary>
        /// The tool's frame: its Z axis along the tool orientation, its origin at the tool tip.
        /// </summary>
        public TransformationMatrixManaged GetToolMatrix()
        {
            return GetFrameAt(false);
        }

        /// <summary>
        /// The tool's frame seen from the component.
        /// </summary>
        public TransformationMatrixManaged GetFrame(LatheComponents component)
        {
            return GetToolMatrix() * MachinePosition[component].Inverted();
        }

        public TransformationMatrixManaged GetWireHolderFrame(LatheComponents component, bool upper)
        {
            return GetFrameAt(upper) * MachinePosition[component].Inverted();
        }

        private CNCData GetCncData(bool upperWireHolder)
        {
            return upperWireHolder ? MoveData.Value.UpperWireHolderCNCData.Value : MoveData.Value.CNCData;
        }

        private TransformationMatrixManaged GetFrameAt(bool upperWireHolder)
        {
            Vectorf p = GetPosition(upperWireHolder);
            Vectorf o = GetOrientation(upperWireHolder).Normalized();
            Vectorf axis = Vectorf.UnitZ % o;
            float angle = (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Vectorf.UnitZ * o)));
            // A tool along Z (or against it) has no rotation axis, so it turns about X.
            Matrix4 rotation = axis * axis < 1e-12f
                ? Matrix4.CreateRotationX(angle)
                : Matrix4.CreateFromAxisAngle(new Vector3(axis.X, axis.Y, axis.Z), angle);
            return new TransformationMatrixManaged(rotation * Matrix4.CreateTranslation(p.X, p.Y, p.Z));
        }
    }

    public static class VerifyMoveUtil
    {
        public static VerifyMove GetMove(OperationList<VerifyOperation, VerifyMove> operations, SimulationPosition position)
        {
            return operations[position.OperationIndex][position.MoveIndex];
        }

        /// <summary>
        /// The tool tip as the stream sent it, which is in the WCS; empty without move data.
        /// </summary>
        public static Optional<Vectorf> GetPositionInWCS(VerifyOperation operation, VerifyMove move)
        {
            return move.MoveData.HasValue ? new Optional<Vectorf>(move.GetPosition(false)) : Optional<Vectorf>.Empty;
        }

        public static Optional<Vectorf> GetOrientationInWCS(VerifyMove move)
        {
            return move.MoveData.HasValue ? new Optional<Vectorf>(move.GetOrientation(false)) : Optional<Vectorf>.Empty;
        }
    }

    /// <summary>
    /// Splits the way from one move's tool position to the next into interpolation steps.
    /// </summary>
    public class VerifyMoveInterpolator
    {
        private readonly VerifyMove m_previous;
        private readonly VerifyMove m_next;
        private readonly bool m_upperWireHolder;

        public VerifyMoveInterpolator(VerifyMove previous, VerifyMove next, bool upperWireHolder)
        {
            m_previous = previous;
            m_next = next;
            m_upperWireHolder = upperWireHolder;
        }

        /// <summary>
        /// How many steps of maxLength cover the distance, rounded up (or down), at least 1.
        /// </summary>
        public int GetNumInterpolationSteps(float maxLength, bool roundUp)
        {
            Vectorf d = m_next.GetPosition(m_upperWireHolder) + m_previous.GetPosition(m_upperWireHolder) * -1f;
            double steps = Math.Sqrt(d * d) / maxLength;
            return Math.Max(1, (int)(roundUp ? Math.Ceiling(steps) : Math.Floor(steps)));
        }
    }
}

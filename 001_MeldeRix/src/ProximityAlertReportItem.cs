/*
 * A report entry for two machine parts that came within a safety distance. The parts are kept in a
 * fixed order, so equality and sorting do not depend on which part was given first.
 */
using MeldeRix.Collections;
using System;

namespace MeldeRix
{
    public class ProximityAlertReportItem : ReportItem, IEquatable<ProximityAlertReportItem>
    {
        (MachinePart PartA, MachinePart PartB) m_collisionPair;
        float m_safetyDistance;

        public ProximityAlertReportItem((MachinePart PartA, MachinePart PartB) collisionPair, float safetyDistance) : base()
        {
            m_collisionPair = collisionPair;
            m_safetyDistance = safetyDistance;

            // Swaps the parts when PartA compares greater, so (B, A) and (A, B) with the same
            // distance produce equal items.
            if (m_collisionPair.PartA > m_collisionPair.PartB)
            {
                var partA = m_collisionPair.PartA;
                m_collisionPair.PartA = m_collisionPair.PartB;
                m_collisionPair.PartB = partA;
            }
        }

        public (MachinePart PartA, MachinePart PartB) CollisionPair
        { get { return m_collisionPair; } }

        /// <summary>
        /// Builds a new Tuple holding the same two ordered parts on every read.
        /// </summary>
        public Tuple<MachinePart, MachinePart> BindableCollisionPair
        { get { return Tuple.Create(m_collisionPair.PartA, m_collisionPair.PartB); } }

        public float SafetyDistance
        { get { return m_safetyDistance; } }

        public virtual bool Equals(ProximityAlertReportItem other)
        {
            if (other == null) return false;

            // Distances are compared with exact float equality, then both parts in their ordered
            // positions.
            return m_safetyDistance == other.m_safetyDistance && m_collisionPair.Equals(other.m_collisionPair);
        }

        public override string ToDebugString()
        {
            return "Proximity Alert: " + CollisionReportItem.MachinePartToDebugString(m_collisionPair.PartA) + " - " + CollisionReportItem.MachinePartToDebugString(m_collisionPair.PartB) + " - " + m_safetyDistance;
        }

        /// <summary>
        /// Orders by safety distance first, then by the ordered pair, which compares PartA and then
        /// PartB. Example: 2.0 sorts before 5.0 whatever the parts; at equal distance, the item
        /// with the lower PartA comes first.
        /// </summary>
        protected override int InheritedCompareTo(ReportItem other)
        {
            var otherProximityAlert = other as ProximityAlertReportItem;
            if (m_safetyDistance != otherProximityAlert.m_safetyDistance)
                return m_safetyDistance.CompareTo(otherProximityAlert.m_safetyDistance);

            return m_collisionPair.CompareTo(otherProximityAlert.m_collisionPair);
        }
    }
}

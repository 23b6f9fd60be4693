using System;

namespace MeldeRix
{
    /// <summary>
    /// An entry of the simulation report. Items sort by their type first, then by what the type
    /// itself compares.
    /// </summary>
    public abstract class ReportItem : IComparable<ReportItem>
    {
        public abstract string ToDebugString();

        /// <summary>
        /// Orders by the type's full name; items of the same type by InheritedCompareTo. A null
        /// item comes first.
        /// </summary>
        public int CompareTo(ReportItem other)
        {
            if (other == null)
            {
                return 1;
            }
            int byType = string.CompareOrdinal(GetType().FullName, other.GetType().FullName);
            return byType != 0 ? byType : InheritedCompareTo(other);
        }

        /// <summary>
        /// Compares with an item of the same type.
        /// </summary>
        protected abstract int InheritedCompareTo(ReportItem other);
    }
}

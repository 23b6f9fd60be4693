namespace MeldeRix.Collections
{
    public class CollisionReportItem
    {
        /// <summary>
        /// The part's name, e.g. "Holder".
        /// </summary>
        public static string MachinePartToDebugString(MachinePart part)
        {
            return part.ToString();
        }
    }
}

namespace MeldeRix
{
    /// <summary>
    /// What a pick on a section plane reports: the stock, which of its two planes, and the plane.
    /// </summary>
    public class PickableSectionPlane
    {
        public int StockId { get; set; }

        public bool IsPrimary { get; set; }

        public SectionPlaneDefinition Definition { get; set; }
    }
}

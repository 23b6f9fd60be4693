namespace MeldeRix
{
    /// <summary>
    /// A section plane: its normal, and its distance from the origin along that normal.
    /// </summary>
    public class SectionPlaneDefinition
    {
        public bool Enabled { get; set; }

        public Vectorf NormalDirection { get; set; }

        public float Shift { get; set; }
    }
}

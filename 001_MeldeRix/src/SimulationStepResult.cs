using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// What one simulation step did: its operation and move, the tool tip before and after, and
    /// what it ran into.
    /// </summary>
    public class SimulationStepResult
    {
        public VerifyOperation Operation { get; set; }
        public VerifyMove Move { get; set; }
        public Optional<Vectorf> ToolTipPosition { get; set; }
        public Optional<Vectorf> PreviousToolTipPosition { get; set; }
        public bool IsInCollision { get; set; }
        public bool IsInProximityAlert { get; set; }
        public bool IsInAxisOverrun { get; set; }
    }
}

namespace MeldeRix
{
    /// <summary>
    /// A replay position: the global step index, the operation and the move in it, and how far
    /// the step is interpolated (1 at its end).
    /// </summary>
    public class SimulationPosition
    {
        public int Index { get; set; }
        public int OperationIndex { get; set; }
        public int MoveIndex { get; set; }
        public float InterpolationFactor { get; set; }
    }
}

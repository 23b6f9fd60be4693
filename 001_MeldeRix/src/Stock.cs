namespace MeldeRix
{
    /// <summary>
    /// A simulated stock; it is empty while it has no mesh.
    /// </summary>
    public class Stock
    {
        public Meshf Mesh { get; set; }

        public bool IsEmpty { get { return Mesh == null; } }

        /// <summary>
        /// The mesh; the tolerance is not needed, since the mesh is held as it was given.
        /// </summary>
        public Meshf GetMesh(float tolerance)
        {
            return Mesh;
        }
    }

    public class CollisionCheckingSimulationStock : Stock
    {
        public IVerifyLabelHandler LabelHandler { get; set; }
    }
}

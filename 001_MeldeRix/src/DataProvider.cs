using System;
using System.Collections.Generic;

namespace MeldeRix
{
    /// <summary>
    /// What a simulation and its renderings read of the session: operations, positions, machine
    /// kinematics, geometries and settings.
    /// </summary>
    public class DataProvider
    {
        public OperationList<VerifyOperation, VerifyMove> VerifyOperations { get; set; }
        public TransformationMatrixManagedD DefaultStockPosition { get; set; }
        public TransformationMatrixManagedD Wcs { get; set; }
        public RenderingProperties RenderingProperties { get; set; }
        public Kinematics Kinematics { get; set; }
        public bool IOFFlavour { get; set; }
        public List<WireframeGeometry> Geometries { get; set; }
        public SimulationSettingsProvider Settings { get; set; }
    }

    /// <summary>
    /// The machine's kinematic nodes, and the stock node of each component.
    /// </summary>
    public class Kinematics
    {
        public List<KinematicNode> Items { get; set; }
        public Dictionary<LatheComponents, KinematicNode> Stocks { get; set; }
    }

    /// <summary>
    /// One node of the machine's kinematics: a stock, workpiece or fixture of a component.
    /// </summary>
    public class KinematicNode
    {
        public bool IsStock;
        public bool IsWorkpiece;
        public bool IsFixture;
        public LatheComponents comp;
        public Meshf Mesh;
    }

    /// <summary>
    /// Holds the current settings; setting new ones requires a redraw.
    /// </summary>
    public class SimulationSettingsProvider
    {
        private SimulationSettings m_instance;

        public event EventHandler RedrawRequired;

        public SimulationSettings Instance
        {
            get { return m_instance; }
            set
            {
                m_instance = value;
                RedrawRequired?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class SimulationSettings
    {
        public VerifySettings VerifySettings { get; set; }
    }

    public class VerifySettings
    {
        /// <summary>
        /// Coarse triangulation while playing.
        /// </summary>
        public bool FastRendering { get; set; }

        /// <summary>
        /// Triangulation quality of captured frames, 0 to 5.
        /// </summary>
        public int ReplayCaptureQuality { get; set; }
    }
}

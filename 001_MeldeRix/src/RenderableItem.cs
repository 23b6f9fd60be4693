namespace MeldeRix
{
    /// <summary>
    /// Something a rendering component draws at a simulation position. The base is shown, draws
    /// nothing and has no center point; subclasses override what they have.
    /// </summary>
    public abstract class RenderableItem
    {
        protected readonly IRendering rendering;
        protected readonly DataProvider dataProvider;

        protected RenderableItem(IRendering rendering)
        {
            this.rendering = rendering;
            dataProvider = rendering.m_dataProvider;
        }

        public SimulationPosition SimulationPosition { get; set; }

        public virtual ComponentVisibility GetVisibility()
        {
            return ComponentVisibility.CV_SHOW;
        }

        public virtual void Draw()
        {
        }

        /// <summary>
        /// Null when the item has no center point.
        /// </summary>
        public virtual Vectorf GetCenterPoint()
        {
            return null;
        }

        /// <summary>
        /// Draws the center point as a single OpenGL point; nothing without a center point.
        /// </summary>
        public void DrawCenterPoint()
        {
            Vectorf center = GetCenterPoint();
            if (center != null)
            {
                global::Module1.glBegin(0u);
                global::Module1.glVertex3f(center.X, center.Y, center.Z);
                global::Module1.glEnd();
            }
        }
    }
}

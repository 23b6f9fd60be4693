using MeldeRix.Graphics;

namespace MeldeRix
{
    /// <summary>
    /// The main rendering as its components and items see it; the m_ names are the ones its
    /// callers use.
    /// </summary>
    public interface IRendering
    {
        RenderingOptions m_options { get; }

        ISimStreamParameterAdapter m_paramAdapter { get; }

        DataProvider m_dataProvider { get; }

        RedrawRequiredBroadcaster Broadcaster { get; }

        MeshRenderer GetMeshRenderer(KinematicNode node);

        /// <summary>
        /// In a picking pass sets the picking colour of the object and returns true; otherwise
        /// returns false and leaves the colour to the caller.
        /// </summary>
        bool UpdatePickingColorIfRequired(object pickingIdentifier);

        /// <summary>
        /// Draws the renderer; the picking identifier is the object a pick on it reports.
        /// </summary>
        void RenderMeshRenderer(IRenderer renderer, object pickingIdentifier, bool isTransparent);
    }
}

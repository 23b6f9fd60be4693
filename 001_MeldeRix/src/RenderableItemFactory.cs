/*
 * Each method passes its arguments straight to the matching constructor and returns the new item
 * typed as RenderableItem, so callers hold only the base type. Every call creates a new instance.
 */
namespace MeldeRix
{
    /// <summary>
    /// Creates the renderable items of the rendering components.
    /// </summary>
    public static class RenderableItemFactory
    {
        public static RenderableItem CreateRenderableKinematicNode(IRendering rendering, KinematicNode node)
        {
            return new RenderableKinematicNode(rendering, node);
        }

        public static RenderableItem CreateRenderableVerifier(IRendering rendering, WelrivikVerification verifier, LatheComponents stockComponent, IVerifyLabelHandler labelHandler)
        {
            return new RenderableVerifier(rendering, verifier, stockComponent, labelHandler);
        }

        /// <summary>
        /// Unlike the other two methods, this one takes the rendering second, which matches the
        /// RenderableTool constructor.
        /// </summary>
        public static RenderableItem CreateRenderableTool(ToolWithMetaData tool, IRendering rendering)
        {
            return new RenderableTool(tool, rendering);
        }
    }
}

using System;

namespace MeldeRix.Graphics
{
    /// <summary>
    /// Base of the renderers. Subclasses fill in the Internal* hooks, which DoRendering,
    /// PreprocessObject, Dispose, FreeResources and TriggerUpdateContext run.
    /// </summary>
    public abstract class Renderer : IRenderer, IDisposable
    {
        /// <summary>
        /// Set by Dispose, so that background preparation stops early.
        /// </summary>
        protected volatile bool stopPreparation;

        /// <summary>
        /// Raised by TriggerUpdateContext after the context was updated.
        /// </summary>
        public event EventHandler RedrawRequired;

        /// <summary>
        /// Whether the renderer may set its own OpenGL state such as its colour; false while the
        /// caller sets it, e.g. in a picking pass.
        /// </summary>
        public bool CanChangeState { get; set; } = true;

        protected abstract void InternalDoRendering();

        protected abstract void InternalFreeResources();

        protected abstract void InternalDispose();

        protected virtual void InternalUpdateContext()
        {
        }

        protected virtual void InternalPreprocessObject()
        {
        }

        /// <summary>
        /// Draws the object; the main rendering calls it.
        /// </summary>
        public void DoRendering()
        {
            InternalDoRendering();
        }

        /// <summary>
        /// Prepares what the object draws; the main rendering calls it before drawing.
        /// </summary>
        public void PreprocessObject()
        {
            InternalPreprocessObject();
        }

        /// <summary>
        /// Releases the OpenGL resources; the renderer stays usable.
        /// </summary>
        public void FreeResources()
        {
            InternalFreeResources();
        }

        protected void TriggerUpdateContext()
        {
            InternalUpdateContext();
            RedrawRequired?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            stopPreparation = true;
            InternalDispose();
            GC.SuppressFinalize(this);
        }
    }
}

using System;
using MeldeRix.Graphics;

namespace MeldeRix
{
    /// <summary>
    /// Raises RedrawRequired when asked to, and whenever a registered renderer requires a redraw.
    /// </summary>
    public class RedrawRequiredBroadcaster
    {
        public event EventHandler RedrawRequired;

        public void Register(Renderer renderer)
        {
            renderer.RedrawRequired += (sender, args) => TriggerRedrawRequired();
        }

        public void TriggerRedrawRequired()
        {
            RedrawRequired?.Invoke(this, EventArgs.Empty);
        }
    }
}

/*
 * Keeps per-tool mesh renderers in four dictionaries, one each for holder, arbor, shaft and flute
 * parts, and empties all four on disposal.
 */
using System;
using System.Collections.Generic;

using MeldeRix.Graphics;

namespace MeldeRix
{
    public partial class ToolMeshRendererContainer : IDisposable
    {
        float m_profileTolerance;
        RedrawRequiredBroadcaster broadcaster;
        Dictionary<ManagedTool, MeshRenderer> holders;
        Dictionary<ManagedTool, MeshRenderer> arbors;
        Dictionary<ManagedTool, MeshRenderer> shafts;
        Dictionary<ManagedTool, MeshRenderer> flutes;

        /// <summary>
        /// Drops the mesh renderers of all tools.
        /// </summary>
        private void UnInit()
        {
            // The null-conditional calls skip any dictionary that was never created; Clear only
            // drops the map entries and does not dispose the renderers.
            holders?.Clear();
            arbors?.Clear();
            shafts?.Clear();
            flutes?.Clear();
        }

        private void releaseManagedResources()
        {
            UnInit();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches end in UnInit, so the dictionaries are cleared whether disposing is
            // true or false.
            if (disposing)
                releaseManagedResources();
            else
                UnInit();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

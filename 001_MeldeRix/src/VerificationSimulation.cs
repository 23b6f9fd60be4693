/*
 * Part of a simulation subclass that holds a MultiVerifier. It exposes the verifier directly and,
 * through an indexer, the WelrivikVerification for each lathe component. On disposal it destroys
 * the engine before base disposal.
 */
using MeldeRix.Util;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    public partial class VerificationSimulation : CollisionCheckingSimulation
    {
        MultiVerifier m_verifier;
        bool m_bufferedMoves;

        ToolWithMetaData m_currentTool;

        public MultiVerifier Verifier 
        { 
            get { return m_verifier; } 
        }

        public WelrivikVerification this[LatheComponents idx] 
        {
            // Forwards to the MultiVerifier indexer for the given component.
            get { return m_verifier[idx]; }
        }

        #region Clean Up
        void Cleanup()
        {
            this.DestroyEngine();
        }

        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // On explicit disposal the engine is destroyed first. The finally block makes base
            // disposal run even if DestroyEngine throws. The finalizer path calls only the base.
            if (disposing)
            {
                try
                {
                    this.DestroyEngine();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}

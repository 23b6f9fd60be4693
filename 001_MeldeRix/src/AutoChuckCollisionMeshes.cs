/*
 * Holds collision meshes keyed by assembly id and, on disposal, asks the verifier to remove each
 * id in the dictionary. Both CollisionMeshes and verifier must be set before Dispose is called.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    internal class AutoChuckCollisionMeshes : IDisposable
    {
        public Dictionary<int, LatheComponents> CollisionMeshes;
        public WelrivikVerification verifier;

        void DisposeCollisionMeshes()
        {
            foreach (int assemblyId in CollisionMeshes.Keys)
            {
                this.verifier.RemoveCollisionMesh(assemblyId);
            }
        }

        /// <summary>
        /// Meshes are removed only when disposing is true. With false, nothing is done.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeCollisionMeshes();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

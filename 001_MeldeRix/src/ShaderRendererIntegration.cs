/*
 * Holds the native objects of the shader-based renderer: caching renderer, scene, view, material
 * passes, lights, anti-aliasing, edge silhouettes and ambient occlusion. Each is held as a raw
 * pointer and freed on dispose, after which the instance reports itself uninitialized. It also
 * decides whether the projection must be updated. A resize always requires an update; otherwise
 * the current OpenGL modelview matrix is compared with m_oldViewMatrix. The matrix queries read
 * the OpenGL context current on the calling thread, so they must run where that context is active.
 */
namespace MeldeRix
{
    using MeldeRix.Rendering;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using System;
    using System.Drawing.Imaging;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class should wrap access to the shader-based renderer to keep tight rendering code ...
    /// </summary>
    public partial class ShaderRendererIntegration : IDisposable
    {
        #region Private Fields
        private int m_lastWidth;
        private int m_lastHeight;
        private bool m_isInitialized;
        private Matrix4 m_oldViewMatrix;
        private unsafe CachingAbstractRenderer* m_cachingAbstractRenderer;
        private WelrivikVerification m_verifier;
        private MutexWrapper m_mutex;
        private unsafe MyColoredShaderRendererObject* m_shaderRendererObject;
        private unsafe VerifierUtil.mwShaderRenderer.ObjectVerifier* m_shaderRendererObjectVerifier;
        private unsafe VerifierUtil.mwShaderRenderer.Scene* m_shaderRendererScene;
        private unsafe VerifierUtil.mwShaderRenderer.View* m_shaderRendererView;
        private unsafe VerifierUtil.mwShaderRenderer.MaterialDeferredPass_Common* m_shaderRendererMaterialDeferredPass;
        private unsafe VerifierUtil.mwShaderRenderer.MaterialDeferredPass_Common* m_pickingShaderRendererMaterialDeferredPass;
        private unsafe MyFunctor* m_myFunctor;
        private unsafe VerifierUtil.mwShaderRenderer.AntiAliasing* m_shaderAntiAliasing;
        private unsafe VerifierUtil.mwShaderRenderer.Component_EdgeSilhouettes* m_edgeSilhouettes;
        private unsafe NativeLayouts.LightCollection* m_lights;
        private unsafe VerifierUtil.mwShaderRenderer.Component_ScreenSpaceAmbientOcclusion* m_rendererComponentScreenSpaceAmbientOcclusion;
        #endregion

        #region Private Methods
        void ReleaseUnmanagedResources()
        {
            ReleaseUnmanagedResourcesImpl();
        }

        /// <summary>
        /// Frees every native object that is set and nulls its pointer, so a second call does
        /// nothing.
        /// </summary>
        unsafe void ReleaseUnmanagedResourcesImpl()
        {
            // Frees the objects in reverse order of field declaration, so the caching renderer,
            // declared first, is released last.
            Free(ref m_rendererComponentScreenSpaceAmbientOcclusion);
            Free(ref m_lights);
            Free(ref m_edgeSilhouettes);
            Free(ref m_shaderAntiAliasing);
            Free(ref m_myFunctor);
            Free(ref m_pickingShaderRendererMaterialDeferredPass);
            Free(ref m_shaderRendererMaterialDeferredPass);
            Free(ref m_shaderRendererView);
            Free(ref m_shaderRendererScene);
            Free(ref m_shaderRendererObjectVerifier);
            Free(ref m_shaderRendererObject);
            Free(ref m_cachingAbstractRenderer);
            // Records that no native objects remain after release.
            m_isInitialized = false;
        }

        /// <summary>
        /// Deletes a block of sizeof(T) bytes and then always nulls the reference, so calling it
        /// again, or on a pointer that was never set, does nothing.
        /// </summary>
        static unsafe void Free<T>(ref T* p) where T : unmanaged
        {
            if (p != null)
                global::Module1.delete(p, (ulong)sizeof(T));
            p = null;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the raw pointer. It is null before anything is created and after release; the
        /// caller must not keep it past Dispose.
        /// </summary>
        public unsafe CachingAbstractRenderer* GetCachingAbstractRenderer()
        {
            return m_cachingAbstractRenderer;
        }

        /// <summary>
        /// Example: with hasResized true, the result is true and OpenGL is never queried. With
        /// false, the result is false only if the current modelview equals m_oldViewMatrix exactly.
        /// </summary>
        bool IsUpdateProjectionRequired(bool hasResized)
        {
            if (!hasResized)
            {
                Matrix4 viewMatrix = GetViewMatrix();
                if (m_oldViewMatrix == viewMatrix)
                    return false;
            }

            return true;
        }

        private Matrix4 GetViewMatrix()
        {
            Matrix4 viewMatrix;
            // Reads the modelview matrix of the current OpenGL context into an OpenTK Matrix4.
            GL.GetFloat(GetPName.ModelviewMatrix, out viewMatrix);
            return viewMatrix;
        }

        Matrix4 GetProjectionMatrix()
        {
            Matrix4 projectionMatrix;
            GL.GetFloat(GetPName.ProjectionMatrix, out projectionMatrix);
            return projectionMatrix;
        }
        #endregion

        #region Dispose Pattern
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches release the native objects in the same way.
            if (disposing)
            {
                ReleaseUnmanagedResources();
            }
            else
            {
                ReleaseUnmanagedResources();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // The native memory is already freed at this point, so finalization is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}

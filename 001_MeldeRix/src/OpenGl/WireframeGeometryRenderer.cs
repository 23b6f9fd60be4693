using System;
using System.Drawing;

namespace MeldeRix.OpenGl
{
    /// <summary>
    /// [INTERNAL] This class provides rendering methods for wireframe geometries. It uses compiled opengl display lists.
    /// </summary>
    public partial class WireframeGeometryRenderer : MeldeRix.Graphics.Renderer
    {
        ISimStreamParameterAdapter paramAdapter;
        // wireframe geometries
        WireframeGeometry geometry;

        // the opengl display list
        int glList = 0;

        /// <summary>
        /// [INTERNAL] Initializes an instance of WireframeGeometryRenderer.
        /// </summary>
        public WireframeGeometryRenderer(WireframeGeometry wireframeGeometries, ISimStreamParameterAdapter paramAdapter)
        {
            this.paramAdapter = paramAdapter;
            this.geometry = wireframeGeometries;
            this.glList = 0;

            // trigger UpdateContext when collection changes
            try
            {
                // A null collection throws here. The partly built renderer is disposed and the
                // exception rethrown, so no caller ever holds it.
                wireframeGeometries.CollectionChanged += OnCollectionChanged;
            }
            catch (Exception)
            {
                this.Dispose();
                throw;
            }
        } // WireframeGeometryRenderer

        #region Update context

        /// <summary>
        /// trigger UpdateContext when the collection changes
        /// </summary>
        void OnCollectionChanged(object sender, EventArgs args)
        {
            TriggerUpdateContext();
        }

        #endregion

        #region Core

        protected override void InternalDoRendering()
        {
            if (geometry != null)
            {
                // Every state change up to the matching pop is undone there, so lighting, color
                // and widths don't leak into later drawing.
                Kernel.glPushAttrib(0x000FFFFF);
			    Kernel.glDisable(0x0B50);//GL_LIGHTING);
			    Kernel.glDisable(0x0B57);//GL_COLOR_MATERIAL);
			    
			    // When state changes are not allowed, the color already current is kept.
			    if (CanChangeState)
			    {
				    Color cl = geometry.Color;
				    Kernel.glColor3ub(cl.R,cl.G,cl.B);
			    }
			    Kernel.BeginLineDrawing();
			    // Points and lines get the same scaled width. Width 2 with scale 1.5 gives 3.
			    Kernel.glPointSize(geometry.Width * paramAdapter.GetLineWidthScale());
                Kernel.glLineWidth(geometry.Width * paramAdapter.GetLineWidthScale());
			    
			    // A compiled display list is replayed when one exists. Otherwise the vertices are
			    // sent immediately on every frame.
			    if (this.glList != 0)
			    {
				    Kernel.glCallList((uint)this.glList);
			    }
			    else
			    {
				    DrawUsingGlVertex();
			    }
			    
			    Kernel.EndLineDrawing();
			    Kernel.glPopAttrib ();
            }
        }

        /// <summary>
        /// draws every polyline as a line strip through its points
        /// </summary>
        void DrawUsingGlVertex()
        {
            foreach (System.Collections.Generic.List<Vectorf> polyLine in geometry.PolyLines)
            {
                global::Module1.glBegin(3u);
                foreach (Vectorf p in polyLine)
                {
                    global::Module1.glVertex3f(p.X, p.Y, p.Z);
                }
                global::Module1.glEnd();
            }
        }

        /// <summary>
        /// nothing to do here
        /// </summary>
        protected override void InternalPreprocessObject()
        {

        }


        protected override void InternalFreeResources()
        {
            if (glList != 0)
            {
                // The list id is zeroed, so a second call does nothing and rendering falls back to
                // immediate drawing.
                Kernel.glDeleteLists((uint)glList, 1);
                glList = 0;
            }
        }

        protected override void InternalDispose()
        {
            // The null check lets this run even when construction failed before a geometry was
            // stored.
            if (geometry != null)
                geometry.CollectionChanged -= OnCollectionChanged;
        }

        #endregion
    }
}

using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace MeldeRix.Graphics.OpenGL
{
    public class OpenGLUtilities
    {
        private static readonly OpenGLUtilities s_instance = new OpenGLUtilities();

        public static OpenGLUtilities GetInstance()
        {
            return s_instance;
        }

        /// <summary>
        /// The current view direction in world coordinates: the eye looks along its -Z axis, which
        /// is minus the third row of the modelview matrix.
        /// </summary>
        public Vectorf GetViewDirection()
        {
            Matrix4 modelView;
            GL.GetFloat(GetPName.ModelviewMatrix, out modelView);
            return new Vectorf(-modelView.M13, -modelView.M23, -modelView.M33);
        }
    }
}

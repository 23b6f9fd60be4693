// Stand-in for OpenGL as the native engine exposes it, which is not part of this project: every
// call does nothing, except that glVertex3f, glColor4f and glMultMatrixf keep what they were given.

static partial class Module1
{
    /// <summary>
    /// What glVertex3f, glColor4f and glMultMatrixf were given, in order, for tests to read and clear.
    /// </summary>
    public static readonly System.Collections.Generic.List<float[]> Vertices = new System.Collections.Generic.List<float[]>();
    public static readonly System.Collections.Generic.List<float[]> Colors = new System.Collections.Generic.List<float[]>();
    public static readonly System.Collections.Generic.List<float[]> Matrices = new System.Collections.Generic.List<float[]>();

    public static void glPushAttrib(uint mask)
    {
    }

    public static void glPopAttrib()
    {
    }

    public static void glColorMaterial(uint face, uint mode)
    {
    }

    public static void glDisable(uint cap)
    {
    }

    public static void glEnable(uint cap)
    {
    }

    public static void glBlendFunc(uint sfactor, uint dfactor)
    {
    }

    public static void glDepthMask(byte flag)
    {
    }

    public static void glColor4f(float red, float green, float blue, float alpha)
    {
        Colors.Add(new[] { red, green, blue, alpha });
    }

    public static void glBegin(uint mode)
    {
    }

    public static void glEnd()
    {
    }

    public static void glNormal3f(float x, float y, float z)
    {
    }

    public static void glVertex3f(float x, float y, float z)
    {
        Vertices.Add(new[] { x, y, z });
    }

    public static void glLineWidth(float width)
    {
    }

    public static void glPushMatrix()
    {
    }

    public static void glPopMatrix()
    {
    }

    public static unsafe void glMultMatrixf(float* m)
    {
        float[] matrix = new float[16];
        for (int i = 0; i < 16; i++)
        {
            matrix[i] = m[i];
        }
        Matrices.Add(matrix);
    }
}

namespace MeldeRix.OpenGl
{
    /// <summary>
    /// OpenGL calls used by the wireframe geometry renderer.
    /// </summary>
    public static class Kernel
    {
        public static void glPushAttrib(int mask)
        {
        }

        public static void glPopAttrib()
        {
        }

        public static void glDisable(int cap)
        {
        }

        public static void glColor3ub(byte red, byte green, byte blue)
        {
        }

        public static void BeginLineDrawing()
        {
        }

        public static void EndLineDrawing()
        {
        }

        public static void glPointSize(float size)
        {
        }

        public static void glLineWidth(float width)
        {
        }

        public static void glCallList(uint list)
        {
        }

        public static void glDeleteLists(uint list, int range)
        {
        }
    }
}

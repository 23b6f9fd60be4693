// Stand-in for OpenGL as the native engine exposes it, which is not part of this project: every
// call does nothing.

static partial class Module1
{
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

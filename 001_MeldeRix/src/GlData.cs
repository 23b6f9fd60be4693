namespace MeldeRix.Graphics.OpenGL
{
    /// <summary>
    /// Data of an OpenGL object; its center is used to sort transparent objects.
    /// </summary>
    public class GlData
    {
        public Vectorf center;
    }
}

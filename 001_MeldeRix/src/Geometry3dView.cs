namespace MeldeRix
{
    /// <summary>
    /// A view of a piece of 3D geometry.
    /// </summary>
    public class Geometry3dView
    {
    }
}

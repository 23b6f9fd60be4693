/// <summary>
/// The library's own part of Module1; the rest stands in for the native engine (stubs/Engine).
/// </summary>
static partial class Module1
{
    /// <summary>
    /// True when the value x has passed the limit y on its way from previousX: it was
    /// below y and is now above, or it was above and is now below, each by more than epsilon.
    /// </summary>
    public static bool XexceedsY(float x, float previousX, float y, float epsilon)
    {
        return (previousX < y - epsilon && x > y + epsilon) || (previousX > y + epsilon && x < y - epsilon);
    }
}

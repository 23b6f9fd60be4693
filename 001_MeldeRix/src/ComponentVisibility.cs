namespace MeldeRix
{
    /// <summary>
    /// How a component is drawn: opaque, transparent or not at all.
    /// </summary>
    public enum ComponentVisibility
    {
        CV_SHOW,
        CV_TRANSPARENT,
        CV_HIDE
    }
}

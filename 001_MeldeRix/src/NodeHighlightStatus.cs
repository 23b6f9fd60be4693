namespace MeldeRix
{
  /// <summary>
  /// The Light states come just before collision A or B; the others are the colors that report it.
  /// </summary>
  public enum NodeHighlightStatus
  {
    None, // Same as normal
    Highlighted, // Selected or highlighted in some other way
    HighlightedAsCollisionPartA, // Color for reporting a collision
    HighlightedAsCollisionPartALight, // Just prior to collision A
    HighlightedAsCollisionPartB, // Color for reporting a collision
    HighlightedAsCollisionPartBLight, // Just prior to collision B
  };
}

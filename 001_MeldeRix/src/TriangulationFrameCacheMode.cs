namespace MeldeRix
{
/// <summary>
/// The caller uses this to decide whether its local triangulation cache is valid.
/// </summary>
public enum TriangulationFrameCacheMode
{
  /// <summary>
  /// No triangulation cache (considered "up to date" but the caller should not use its local cache)
  /// </summary>
  Disabled = 0,
  /// <summary>
  /// The requested frame was not cached and has now been cached
  /// </summary>
  Capture = 1,
  /// <summary>
  /// The requested frame was cached and a raw C# controlled pointer to the cache contents was sent
  /// </summary>
  Replay = 2
};
}

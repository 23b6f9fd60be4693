/*
 * Three ignore commands: start, stop, or ignore the current move only.
 */
namespace MeldeRix
{
  public enum KindOfIgnorance
  {
    StartIgnore,
    StopIgnore,
    IgnoreOnlyForCurrentMove
  }
}

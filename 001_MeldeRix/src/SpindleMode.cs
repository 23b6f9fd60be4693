/*
 * Spindle states: off (0), clockwise (1) and counterclockwise (2).
 */
namespace MeldeRix
{
  public enum SpindleMode
  {
    Off,
    Clockwise,
    CounterClockwise
  }
}

/*
 * Two drawing modes, automatic (0) and manual (1).
 */
namespace MeldeRix
{
  public enum QualityDrawMode
  {
    AUTO,
    MANUAL
  }
}

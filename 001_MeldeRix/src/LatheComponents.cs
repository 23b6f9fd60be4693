/*
 * Explicit lathe component indices 0 to 9, covering left and right stocks, chucks and jaws, the
 * tailstock, the steadyrest, a mill fixture and a center point.
 */
namespace MeldeRix
{
  public enum LatheComponents
  {
    LEFT_STOCK = 0,
    RIGHT_STOCK = 1,
    LEFT_CHUCK = 2,
    RIGHT_CHUCK = 3,
    TAILSTOCK = 4,
    STEADYREST = 5,
    LEFT_CHUCK_JAWS = 6,
    RIGHT_CHUCK_JAWS = 7,
    MILL_FIXTURE = 8,
    CENTER_POINT = 9,
  }
}

/*
 * Bit flags; All is 31, the OR of the other five values (1+2+4+8+16).
 */
namespace MeldeRix
{
  public enum LabelType
  {
    Smart = 1,
    Distance= 2,
    Point=4,
    Angular=8,
    Curve=16,
    All = 31
  };
}

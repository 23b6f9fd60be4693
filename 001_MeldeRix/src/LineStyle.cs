/*
 * Line styles from solid through dash patterns, with implicit values 0 to 4.
 */
namespace MeldeRix
{
  public enum LineStyle
  {
    Solid, Dashed, DashDot, DashDotDot, Jaggged
  };
}

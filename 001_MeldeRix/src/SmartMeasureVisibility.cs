/*
 * Visibility bits; All is 127, the sum of the seven values from 1 through 64.
 */
namespace MeldeRix
{
  public enum SmartMeasureVisibility
  {
    ArcRadiusAndCurvature = 1,
    Thickness = 2,
    Depth = 4,
    Clearance = 8,
    Corner = 16,
    Distance = 32,
    Details = 64,
    All = 127
  }
}

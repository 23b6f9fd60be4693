/*
 * Chooses between endpoint-based and length-based interpolation, with values 0 and 1.
 */
namespace MeldeRix
{
  public enum InterpolationType
  {
    Endpoints,
    LengthBased,
  }
}

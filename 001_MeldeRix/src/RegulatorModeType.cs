/*
 * Serializable regulator modes: NC, time-based or length-based, numbered 0 to 2.
 */
namespace MeldeRix
{
  [System.Serializable]
  public enum RegulatorModeType
  {
    NC,
    TimeBased,
    LengthBased
  }
}

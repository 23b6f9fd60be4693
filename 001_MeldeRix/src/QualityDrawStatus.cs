/*
 * Four drawing states: started, ended, cancelled and running, numbered 0 to 3.
 */
namespace MeldeRix
{
  public enum QualityDrawStatus
  {
    STARTED,
    ENDED,
    CANCELLED,
    RUNNING
  }
}

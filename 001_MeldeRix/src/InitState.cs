/*
 * Initialization stages numbered 0, 1 and 2, with the error state set apart at 1000.
 */
namespace MeldeRix
{
  public enum InitState
  {
    NOT_INITALIZED                = 0,
    MACHINE_INITIALIZED           = 1,
    MOVES_INITIALIZED             = 2,
    ERROR_IN_INITIALIZATION       = 1000
  }
}

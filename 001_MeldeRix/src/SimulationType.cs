/*
 * Serializable single choice numbered 0 to 3 that includes JogMachine, which has no counterpart in
 * SimulationTypes.
 */
namespace MeldeRix
{
  [System.Serializable]
  public enum SimulationType
  {
    Backplot,
    Verify,
    MachineSimulation,
    JogMachine
  }
}

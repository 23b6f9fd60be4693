/*
 * Flags 1, 2 and 4; casting SimulationType.Verify (1) to this type yields Backplot, not Verify.
 */
using System;

namespace MeldeRix
{
  [Flags]
  [System.Serializable]
  public enum SimulationTypes : int
  {
    Backplot = 1,
    Verify = 2,
    MachineSimulation = 4
  }
}

/*
 * Bit flags; FullSimulation is Backplot|CollisionChecking|Verification = 2+4+8 = 14, which leaves
 * Rendering and SimulationProcedure out.
 */
using System;

namespace MeldeRix
{
  [Flags]
  public enum SettingsCategoryFlags
  {
    None = 0,
    Rendering = 1,
    Backplot = 2,
    CollisionChecking = 4,
    Verification = 8,
    FullSimulation = (Backplot | CollisionChecking | Verification),
    SimulationProcedure = 16
  }
}

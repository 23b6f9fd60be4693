/*
 * Bit flags, each a distinct power of two from 1 to 131072, so conditions combine with | and are
 * tested with &; for example, ToolChange|Collision is 2+4 = 6.
 */
using System;

namespace MeldeRix
{
  [Flags]
  public enum SimulationConditions
  {
    None = 0,
    OperationChange = 1,
    ToolChange = 2,
    Collision = 4,
    ProximityAlert = 8,
    AxisOverrun = 16,
    XChange = 32,
    YChange = 64,
    ZChange = 128,
    XValueMatch = 256,
    YValueMatch = 512,
    ZValueMatch = 1024,
    StepMatch = 2048,
    OpNoMatch = 4096,
    ToolNoMatch = 8192,
    ToolInspection = 16384,
    XValueExceeded = 32768,
    YValueExceeded = 65536,
    ZValueExceeded = 131072
  }
}

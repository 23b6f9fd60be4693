namespace MeldeRix
{
  //Can be implemented to have customized simulation settings and where extra unit changes are needed.
  public interface SimulationSettingsProviderHelper
  {
    /// <summary>
    /// Creates default settings for a unit; UpdateUnits adjusts existing settings to a new unit.
    /// </summary>
    SimulationSettings CreateDefaults(Unit unit);
    void UpdateUnits(SimulationSettings settings, Unit unit);
  }
}

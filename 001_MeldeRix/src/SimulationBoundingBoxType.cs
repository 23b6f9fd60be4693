namespace MeldeRix
{
  /// <summary>
  /// Chooses which part of the model the bounding box covers.
  /// </summary>
  public enum SimulationBoundingBoxType
  {
    Complete, // complete simulation model
    Visible, // parts of sim. model that are rendered
    Stock // stock mesh
  }
}

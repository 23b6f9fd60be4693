namespace MeldeRix
{
  //Caution! Int enum must match with TToolpathSegmentSelection c++ enum
  public enum ToolpathSegmentSelection
  {
    /// <summary>
    /// Int values 0 to 2 must match the native enum.
    /// </summary>
    Follow,
    Trace,
    Complete
  }

}

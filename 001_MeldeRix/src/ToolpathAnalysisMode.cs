namespace MeldeRix
{
  /// <summary>
  /// Keep in sync with TMachinePartsAnalyzer::EMode.
  /// </summary>
  public enum ToolpathAnalysisMode
  {
    /// <summary>Default, no analysis, no colors.</summary>
    Default,
    /// <summary>
    /// Order must stay the same as the native enum named in the summary.
    /// </summary>
    OperationNumber,
    ToolNumber,
    FeedRate,
    SegmentLength
  };
}

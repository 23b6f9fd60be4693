/*
 * Selection modes with implicit values 0 to 23 in declaration order. They cover point and distance
 * picks, zoom modes, chunk keep or delete, saving stock, jumping to a move, motion control and
 * rotation, five smart-measure modes, a default and machine-tree modes. Inserting a member shifts
 * every later value.
 */
namespace MeldeRix
{
  public enum WelrivikUbvsSelectionMode
  {
    NoSelection,
    UbvsPointSelection,
    UbvsDistanceSelection,
    VerifierZoomBoxSelection,
    VerifierChunkKeepSelection,
    VerifierChunkDeleteSelection,
    VerifierDynamicZoomSelection,
    UbvsSaveStockSelection,
    UbvsZoomWindow,
    UbvsJumpToMove,
    UbvsMotionController,
    UbvsDynamicRotation,
    SmartMeasureSmart,
    SmartMeasureDistance,
    SmartMeasureCurve,
    SmartMeasurePoint,
    SmartMeasureAngular,
    DefaultSelectionMode,
    Machine_viewport,
    Containing_group,
    Select_component,
    Contained_objects,
    Machine_tree,
    Ignore_Group
  };
}

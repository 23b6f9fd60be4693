/*
 * Declares the disposable contract that a simulation session is fed through. It has members for
 * starting and ending a session (StartSession with units and startup info, EndSession with a log
 * file path) and for adding stock, fixture and workpiece meshes, tools, holders, matrices and
 * operations. Moves arrive either as verification data with move info or as posted lists of
 * machine move segments. A separate IOF-prefixed group carries a machine tree, named stocks and
 * workpieces, mounts, transforms, spindle modes, tools and move groups. Bool parameters and
 * returns marked U1 are marshalled as one byte.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Drawing;

using MeldeRix.Util;

namespace MeldeRix
{
public interface ISimulationStream : IDisposable
{
  void StartSession(Unit units, UbvsStartupInfo startupInfo);

  /// <summary>
  /// Stock and fixture take an int component type, a mesh and a System.Drawing color; AddWorkpiece
  /// takes the same first two arguments but no color.
  /// </summary>
  void AddStock(int compType, Meshf mesh, Color color);

  void AddFixture(int compType, Meshf mesh, Color color);

  void AddWorkpiece(int compType, Meshf mesh);

  void AddGeometries(List<WireframeGeometry> list);

  void SetBlockDrillToolsActive(List<int> list);

  void SimulateCrash(int code);

  void SetProgressInfo(ProgressInfo progressInfo);

  void SelectEngine([MarshalAs(UnmanagedType.U1)] bool useDexelblock);

  void SetUpfrontData([MarshalAs(UnmanagedType.U1)] bool allowAutoAdjustPrecision);

  void SetExternalSettings(ExternalSettings externalSettings);

  void SetToolpathDisplayAttributes(Dictionary<MoveType, MoveTypeAttributes> moveTypeAttrs);

  void DefineDisplayColors(DisplayColors colors);

  // Adds a single cutting move from verification
  void AddMove(VerifyMoveData moveData, MoveInfo moveInfo);

  // Adds a single cutting move from posting
  void AddPostedMove(List<MachineMoveSegment> segments, MoveFlags moveFlags);

  /// <summary>
  /// Overload that takes an int move index instead of MoveFlags, alongside the same segment list.
  /// </summary>
  void AddPostedMove(List<MachineMoveSegment> segments, int originalMoveIdx);

  void SetToolChange(ToolChangeInfo toolChangeInfo);

  /// <summary>
  /// Pairs ToolInfo with a ManagedTool, plus the float toolCenterCompOffset.
  /// </summary>
  void SetTool(ToolInfo toolInfo, ManagedTool tool, float toolCenterCompOffset);

  /// <summary>
  /// Takes the holder in the shape of a tool, a 2D profile, a one-byte bool and two heights as
  /// doubles.
  /// </summary>
  void SetWireHolder(ManagedTool holderAsTool, InteropContour2dF holderProfile, [MarshalAs(UnmanagedType.U1)] bool useWireLowerHolder, double xyHeight, double uvHeight);

  void SetBlockDrillHolder(ManagedHolder holder, InteropContour2dF holderProfile, double toolUpRetractDistance, double blockDrillHolderZOffset, System.Drawing.Color color);

  /// <summary>
  /// Matrices in this group use the Serializable TransformationMatrixManagedD wrapper, while the
  /// IOF members use TransformationMatrixManaged.
  /// </summary>
  void SetLatheMatrix(Serializable<TransformationMatrixManagedD> matrix);

  /// <summary>
  /// The bool result is marshalled as one byte.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  bool AddOperation(OperationInfo operationInfo);
  void ModifyComponentPosition(int compType, Serializable<TransformationMatrixManagedD> rotationMatrix);
  void EndMoveComponentGroup();

  void StockTransferToChuck(int targetCompType);

  void SetClampState(int chuckComp, [MarshalAs(UnmanagedType.U1)] bool isClamping);

  void CheckForLatheCutoff(LatheCutOffKeepPartStock cutoffInfo);

  void SetLatheSpinState([MarshalAs(UnmanagedType.U1)] bool isSpinning);

  void SetCenterPointToolState([MarshalAs(UnmanagedType.U1)] bool isActive);

  void SetStockComplete();

  void SetWCSMatrix(Serializable<TransformationMatrixManagedD> wcsMatrix);

  void SetOperationWCSMatrix(Serializable<TransformationMatrixManagedD> wcsMatrix);

  void PositionStock(Serializable<TransformationMatrixManagedD> stockPosition);

  void SetMachineSimulationOperation(OperationInfo op);

  void SetMachineStockPosition(Serializable<TransformationMatrixManagedD> stockPositionData);
  /// <summary>
  /// Unlike the other end markers, EndOfToolpath returns a one-byte bool.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  bool EndOfToolpath();
  void EndOfWelrivikData();
  void EndOfPostedData();

  void EndSession(string apiLogFile);
  /// <summary>
  /// Takes two float tolerances, a message string and a one-byte launch flag in a single call.
  /// </summary>
  void SetTolerances(float poligonizationTolerance, float meshTolerance, string thirdTabMsg, [MarshalAs(UnmanagedType.U1)] bool isAllowedToLaunch);

  void IgnoreCuttingAndCollisionCheck(int nMoves);

  // Don't send too long moves (i.e. rapids), or send longer moves for cutting (i.e. arcs)
  void SetMaxMoveLength(float value);

  // Don't send too many segments per move (i.e. for four-/five-axis non-planar moves), or send moves with more segments (i.e. rapids)
  void SetMaxMoveAngle(float value);

  void StopForToolInspection();

  void InvalidateCache();

  // Sets the usage mode for the simulation.
  void SetUsageMode(SimulationType startupModel, SimulationTypes allowTabsFlags);

  // Sets the home view relative to the current stock at the time of the call.
  void SetView(Vectorf eye, Vectorf cnt, Vectorf up, ColorGradient background);
  /// <summary>
  /// Overload that adds a float virtualScreenWidth before the background gradient.
  /// </summary>
  void SetView(Vectorf eye, Vectorf cnt, Vectorf up, float virtualScreenWidth, ColorGradient background);

  void SkipCurrentOperation();

  void SkipAllOperations();
  void EnableDebugPlayMode([MarshalAs(UnmanagedType.U1)] bool enable);

  void DebugLog(string msg);

  void SetIOFMachineDefinition(MachineTree machineTree);

  void SetIOFStocks(Dictionary<string, Meshf> stocks);
  /// <summary>
  /// Keyed by ArmOrTurretStockPair, the same key type that IToolpathCreatorProvider.GetIOFTPCreator
  /// takes.
  /// </summary>
  void SetIOFToolpathExportTransforms(Dictionary<ArmOrTurretStockPair, Serializable<TransformationMatrixManaged>> transforms);

  void SetIOFWorkpieces(Dictionary<string, Meshf> workpieces);

  void AddIOFOperation(OperationInfo opInfo);

  void SetIOFMounts(Dictionary<string, string> mounts);

  void SetIOFTransforms(Dictionary<string, Serializable<TransformationMatrixManaged>> transforms);

  void SetIOFSpindleModes(Dictionary<string, SpindleMode> spindleModes);

  void SetIOFMeshReplacements(Dictionary<string, Meshf> meshReplacements);

  /// <summary>
  /// Beyond what SetTool takes, adds a tool node name and a target stock id as strings, and has no
  /// offset.
  /// </summary>
  void SetIOFTool(ToolInfo toolInfo, ManagedTool tool, string toolNode, string targetStockId);

  void SetIOFGlobalTransforms(Dictionary<string, Serializable<TransformationMatrixManaged>> transforms);
  /// <summary>
  /// Takes the same parameter list as SetIOFTool.
  /// </summary>
  void SetIOFGlobalTool(ToolInfo toolInfo, ManagedTool tool, string toolNode, string targetStockId);
  void FinishAddingGlobalTools();

  // Adds a group of segments that are all on the same tool, machine configuration, etc.
  void AddIOFMove(MoveInfo moveInfo, IOFMoveAttributes attributes, List<MachineMoveSegment> segments);

  void SetManualControlAxes(List<string> axisNames);
  void SetJawAxisTranslationNames(List<string> axisNames);
  void SetMachineCollisionPairsDestPath(string path);
  void SetSpindleAxisGroups(List<SpindleAxisGroup> spindleAxisGroups);
  void SetArmOrTurretAxisGroups(List<ArmOrTurretAxisGroup> armOrTurretAxisGroup);

  /// <summary>
  /// Stream infos are keyed by int.
  /// </summary>
  void SetStreamInfos(Dictionary<int, StreamInfo> streamInfos);

}
}

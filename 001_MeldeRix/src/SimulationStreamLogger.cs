/*
 * Turns each stream call into one text line on the writer given at construction. Every virtual
 * method hands Log its own MethodBase from GetCurrentMethod, along with its parameters in
 * declaration order, and Log joins them into a single WriteLine. The writer is the only state and
 * all calls share it, so lines appear in the order the calls arrive. No call checks the session
 * state, so a call made before StartSession or after EndSession is written like any other. The two
 * bool methods write their line first and then answer true.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using MeldeRix.Util;

namespace MeldeRix
{
    /// <summary>
    /// Records a session as text: every ISimulationStream call writes one line with the method's
    /// name and its arguments. Derived loggers choose what each call logs.
    /// </summary>
    public abstract class SimulationStreamLogger : ISimulationStream
    {
        /// <summary>
        /// This writer is held for the logger's whole lifetime, and nothing in this class flushes
        /// or closes it; whoever created it decides when its text is flushed and when it is closed.
        /// </summary>
        private readonly TextWriter m_writer;

        /// <summary>
        /// The writer is stored unchecked, so a null writer only shows up at the first logged call,
        /// when WriteLine is called on it.
        /// </summary>
        protected SimulationStreamLogger(TextWriter writer)
        {
            m_writer = writer;
        }

        /// <summary>
        /// Writes "Name(arg1, arg2, ...)"; a null argument is written as an empty text.
        /// </summary>
        protected void Log(MethodBase method, params object[] args)
        {
            // Each argument becomes text through its ToString. For example, SetClampState(3, true)
            // writes "SetClampState(3, True)". A call with no arguments passes an empty params
            // array and writes the name followed by "()". Floats and doubles are formatted in the
            // current culture.
            m_writer.WriteLine(method.Name + "(" + string.Join<object>(", ", args) + ")");
        }

        /// <summary>
        /// GetCurrentMethod returns this base method even when a derived override calls
        /// base.StartSession, so the logged name is the same either way.
        /// </summary>
        public virtual void StartSession(Unit units, UbvsStartupInfo startupInfo)
        {
            Log(MethodBase.GetCurrentMethod(), units, startupInfo);
        }

        /// <summary>
        /// The Color argument writes through Color.ToString, for example "Color [Red]" for a named
        /// colour or its A, R, G and B values otherwise. The mesh writes whatever Meshf's ToString
        /// returns.
        /// </summary>
        public virtual void AddStock(int compType, Meshf mesh, Color color)
        {
            Log(MethodBase.GetCurrentMethod(), compType, mesh, color);
        }

        public virtual void AddFixture(int compType, Meshf mesh, Color color)
        {
            Log(MethodBase.GetCurrentMethod(), compType, mesh, color);
        }

        public virtual void AddWorkpiece(int compType, Meshf mesh)
        {
            Log(MethodBase.GetCurrentMethod(), compType, mesh);
        }

        /// <summary>
        /// List&lt;T&gt; does not override ToString, so the line shows the list's type name rather
        /// than its geometries. The same holds for every List and Dictionary argument further down.
        /// </summary>
        public virtual void AddGeometries(List<WireframeGeometry> list)
        {
            Log(MethodBase.GetCurrentMethod(), list);
        }

        public virtual void SetBlockDrillToolsActive(List<int> list)
        {
            Log(MethodBase.GetCurrentMethod(), list);
        }

        /// <summary>
        /// Here the code is only written to the log; this base method simulates no crash.
        /// </summary>
        public virtual void SimulateCrash(int code)
        {
            Log(MethodBase.GetCurrentMethod(), code);
        }

        public virtual void SetProgressInfo(ProgressInfo progressInfo)
        {
            Log(MethodBase.GetCurrentMethod(), progressInfo);
        }

        /// <summary>
        /// A bool argument is written as True or False.
        /// </summary>
        public virtual void SelectEngine(bool useDexelblock)
        {
            Log(MethodBase.GetCurrentMethod(), useDexelblock);
        }

        public virtual void SetUpfrontData(bool allowAutoAdjustPrecision)
        {
            Log(MethodBase.GetCurrentMethod(), allowAutoAdjustPrecision);
        }

        public virtual void SetExternalSettings(ExternalSettings externalSettings)
        {
            Log(MethodBase.GetCurrentMethod(), externalSettings);
        }

        public virtual void SetToolpathDisplayAttributes(Dictionary<MoveType, MoveTypeAttributes> moveTypeAttrs)
        {
            Log(MethodBase.GetCurrentMethod(), moveTypeAttrs);
        }

        public virtual void DefineDisplayColors(DisplayColors colors)
        {
            Log(MethodBase.GetCurrentMethod(), colors);
        }

        public virtual void AddMove(VerifyMoveData moveData, MoveInfo moveInfo)
        {
            Log(MethodBase.GetCurrentMethod(), moveData, moveInfo);
        }

        /// <summary>
        /// This overload and the next one are both logged under the name AddPostedMove. Only the
        /// second value tells them apart in the text: an enum name here, a plain number for the
        /// move index.
        /// </summary>
        public virtual void AddPostedMove(List<MachineMoveSegment> segments, MoveFlags moveFlags)
        {
            Log(MethodBase.GetCurrentMethod(), segments, moveFlags);
        }

        public virtual void AddPostedMove(List<MachineMoveSegment> segments, int originalMoveIdx)
        {
            Log(MethodBase.GetCurrentMethod(), segments, originalMoveIdx);
        }

        public virtual void SetToolChange(ToolChangeInfo toolChangeInfo)
        {
            Log(MethodBase.GetCurrentMethod(), toolChangeInfo);
        }

        public virtual void SetTool(ToolInfo toolInfo, ManagedTool tool, float toolCenterCompOffset)
        {
            Log(MethodBase.GetCurrentMethod(), toolInfo, tool, toolCenterCompOffset);
        }

        /// <summary>
        /// The two doubles are written in the current culture, so in some cultures a value such as
        /// 2.5 appears with a decimal comma and looks much like the separator between arguments.
        /// </summary>
        public virtual void SetWireHolder(ManagedTool holderAsTool, InteropContour2dF holderProfile, bool useWireLowerHolder, double xyHeight, double uvHeight)
        {
            Log(MethodBase.GetCurrentMethod(), holderAsTool, holderProfile, useWireLowerHolder, xyHeight, uvHeight);
        }

        public virtual void SetBlockDrillHolder(ManagedHolder holder, InteropContour2dF holderProfile, double toolUpRetractDistance, double blockDrillHolderZOffset, System.Drawing.Color color)
        {
            Log(MethodBase.GetCurrentMethod(), holder, holderProfile, toolUpRetractDistance, blockDrillHolderZOffset, color);
        }

        /// <summary>
        /// Serializable&lt;T&gt; has no ToString of its own, so the line holds the wrapper's
        /// generic type name and not the matrix values. The same applies to every Serializable
        /// argument further down.
        /// </summary>
        public virtual void SetLatheMatrix(Serializable<TransformationMatrixManagedD> matrix)
        {
            Log(MethodBase.GetCurrentMethod(), matrix);
        }

        /// <summary>
        /// A logger takes every operation.
        /// </summary>
        public virtual bool AddOperation(OperationInfo operationInfo)
        {
            Log(MethodBase.GetCurrentMethod(), operationInfo);
            return true;
        }

        public virtual void ModifyComponentPosition(int compType, Serializable<TransformationMatrixManagedD> rotationMatrix)
        {
            Log(MethodBase.GetCurrentMethod(), compType, rotationMatrix);
        }

        /// <summary>
        /// This call takes no arguments, so its line is only the name followed by empty
        /// parentheses.
        /// </summary>
        public virtual void EndMoveComponentGroup()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void StockTransferToChuck(int targetCompType)
        {
            Log(MethodBase.GetCurrentMethod(), targetCompType);
        }

        public virtual void SetClampState(int chuckComp, bool isClamping)
        {
            Log(MethodBase.GetCurrentMethod(), chuckComp, isClamping);
        }

        public virtual void CheckForLatheCutoff(LatheCutOffKeepPartStock cutoffInfo)
        {
            Log(MethodBase.GetCurrentMethod(), cutoffInfo);
        }

        public virtual void SetLatheSpinState(bool isSpinning)
        {
            Log(MethodBase.GetCurrentMethod(), isSpinning);
        }

        public virtual void SetCenterPointToolState(bool isActive)
        {
            Log(MethodBase.GetCurrentMethod(), isActive);
        }

        public virtual void SetStockComplete()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void SetWCSMatrix(Serializable<TransformationMatrixManagedD> wcsMatrix)
        {
            Log(MethodBase.GetCurrentMethod(), wcsMatrix);
        }

        public virtual void SetOperationWCSMatrix(Serializable<TransformationMatrixManagedD> wcsMatrix)
        {
            Log(MethodBase.GetCurrentMethod(), wcsMatrix);
        }

        public virtual void PositionStock(Serializable<TransformationMatrixManagedD> stockPosition)
        {
            Log(MethodBase.GetCurrentMethod(), stockPosition);
        }

        public virtual void SetMachineSimulationOperation(OperationInfo op)
        {
            Log(MethodBase.GetCurrentMethod(), op);
        }

        public virtual void SetMachineStockPosition(Serializable<TransformationMatrixManagedD> stockPositionData)
        {
            Log(MethodBase.GetCurrentMethod(), stockPositionData);
        }

        /// <summary>
        /// A logger keeps nothing back, so its toolpath data has always ended.
        /// </summary>
        public virtual bool EndOfToolpath()
        {
            Log(MethodBase.GetCurrentMethod());
            return true;
        }

        public virtual void EndOfWelrivikData()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void EndOfPostedData()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// A null apiLogFile is joined as empty text, so the line reads "EndSession()", exactly
        /// like a call without arguments.
        /// </summary>
        public virtual void EndSession(string apiLogFile)
        {
            Log(MethodBase.GetCurrentMethod(), apiLogFile);
        }

        /// <summary>
        /// Strings are written as they are, without quotes, so a comma inside thirdTabMsg looks the
        /// same as the separator between arguments.
        /// </summary>
        public virtual void SetTolerances(float poligonizationTolerance, float meshTolerance, string thirdTabMsg, bool isAllowedToLaunch)
        {
            Log(MethodBase.GetCurrentMethod(), poligonizationTolerance, meshTolerance, thirdTabMsg, isAllowedToLaunch);
        }

        public virtual void IgnoreCuttingAndCollisionCheck(int nMoves)
        {
            Log(MethodBase.GetCurrentMethod(), nMoves);
        }

        public virtual void SetMaxMoveLength(float value)
        {
            Log(MethodBase.GetCurrentMethod(), value);
        }

        public virtual void SetMaxMoveAngle(float value)
        {
            Log(MethodBase.GetCurrentMethod(), value);
        }

        public virtual void StopForToolInspection()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void InvalidateCache()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        /// <summary>
        /// Enum arguments write through Enum.ToString, which gives a member name when one matches
        /// the value.
        /// </summary>
        public virtual void SetUsageMode(SimulationType startupModel, SimulationTypes allowTabsFlags)
        {
            Log(MethodBase.GetCurrentMethod(), startupModel, allowTabsFlags);
        }

        /// <summary>
        /// The two SetView overloads share one name; the line from the second overload carries one
        /// more value, virtualScreenWidth, just before the background.
        /// </summary>
        public virtual void SetView(Vectorf eye, Vectorf cnt, Vectorf up, ColorGradient background)
        {
            Log(MethodBase.GetCurrentMethod(), eye, cnt, up, background);
        }

        public virtual void SetView(Vectorf eye, Vectorf cnt, Vectorf up, float virtualScreenWidth, ColorGradient background)
        {
            Log(MethodBase.GetCurrentMethod(), eye, cnt, up, virtualScreenWidth, background);
        }

        public virtual void SkipCurrentOperation()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void SkipAllOperations()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void EnableDebugPlayMode(bool enable)
        {
            Log(MethodBase.GetCurrentMethod(), enable);
        }

        public virtual void DebugLog(string msg)
        {
            Log(MethodBase.GetCurrentMethod(), msg);
        }

        public virtual void SetIOFMachineDefinition(MachineTree machineTree)
        {
            Log(MethodBase.GetCurrentMethod(), machineTree);
        }

        public virtual void SetIOFStocks(Dictionary<string, Meshf> stocks)
        {
            Log(MethodBase.GetCurrentMethod(), stocks);
        }

        public virtual void SetIOFToolpathExportTransforms(Dictionary<ArmOrTurretStockPair, Serializable<TransformationMatrixManaged>> transforms)
        {
            Log(MethodBase.GetCurrentMethod(), transforms);
        }

        public virtual void SetIOFWorkpieces(Dictionary<string, Meshf> workpieces)
        {
            Log(MethodBase.GetCurrentMethod(), workpieces);
        }

        public virtual void AddIOFOperation(OperationInfo opInfo)
        {
            Log(MethodBase.GetCurrentMethod(), opInfo);
        }

        public virtual void SetIOFMounts(Dictionary<string, string> mounts)
        {
            Log(MethodBase.GetCurrentMethod(), mounts);
        }

        public virtual void SetIOFTransforms(Dictionary<string, Serializable<TransformationMatrixManaged>> transforms)
        {
            Log(MethodBase.GetCurrentMethod(), transforms);
        }

        public virtual void SetIOFSpindleModes(Dictionary<string, SpindleMode> spindleModes)
        {
            Log(MethodBase.GetCurrentMethod(), spindleModes);
        }

        public virtual void SetIOFMeshReplacements(Dictionary<string, Meshf> meshReplacements)
        {
            Log(MethodBase.GetCurrentMethod(), meshReplacements);
        }

        /// <summary>
        /// SetIOFTool and SetIOFGlobalTool log identical argument lists, so only the method name
        /// separates their lines.
        /// </summary>
        public virtual void SetIOFTool(ToolInfo toolInfo, ManagedTool tool, string toolNode, string targetStockId)
        {
            Log(MethodBase.GetCurrentMethod(), toolInfo, tool, toolNode, targetStockId);
        }

        public virtual void SetIOFGlobalTransforms(Dictionary<string, Serializable<TransformationMatrixManaged>> transforms)
        {
            Log(MethodBase.GetCurrentMethod(), transforms);
        }

        public virtual void SetIOFGlobalTool(ToolInfo toolInfo, ManagedTool tool, string toolNode, string targetStockId)
        {
            Log(MethodBase.GetCurrentMethod(), toolInfo, tool, toolNode, targetStockId);
        }

        public virtual void FinishAddingGlobalTools()
        {
            Log(MethodBase.GetCurrentMethod());
        }

        public virtual void AddIOFMove(MoveInfo moveInfo, IOFMoveAttributes attributes, List<MachineMoveSegment> segments)
        {
            Log(MethodBase.GetCurrentMethod(), moveInfo, attributes, segments);
        }

        public virtual void SetManualControlAxes(List<string> axisNames)
        {
            Log(MethodBase.GetCurrentMethod(), axisNames);
        }

        public virtual void SetJawAxisTranslationNames(List<string> axisNames)
        {
            Log(MethodBase.GetCurrentMethod(), axisNames);
        }

        public virtual void SetMachineCollisionPairsDestPath(string path)
        {
            Log(MethodBase.GetCurrentMethod(), path);
        }

        public virtual void SetSpindleAxisGroups(List<SpindleAxisGroup> spindleAxisGroups)
        {
            Log(MethodBase.GetCurrentMethod(), spindleAxisGroups);
        }

        public virtual void SetArmOrTurretAxisGroups(List<ArmOrTurretAxisGroup> armOrTurretAxisGroup)
        {
            Log(MethodBase.GetCurrentMethod(), armOrTurretAxisGroup);
        }

        public virtual void SetStreamInfos(Dictionary<int, StreamInfo> streamInfos)
        {
            Log(MethodBase.GetCurrentMethod(), streamInfos);
        }

        /// <summary>
        /// This method is empty here, for a derived logger that holds resources to override. The
        /// writer is not touched, so it stays open after Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// No disposed flag is kept, so every call to Dispose runs Dispose(true) again.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
    }
}

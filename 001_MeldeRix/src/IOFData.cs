/*
 * Holds the data for one machine setup as a bag of settable properties: stock and workpiece
 * meshes, the machine tree, global transforms and tools keyed by string, per-arm-or-turret export
 * transforms, the operation list, stream information and move limits. Each property reads or
 * writes its private field directly, with no validation or copying. Disposal is the only
 * behaviour: the explicit Dispose() path and the finalizer path both end in
 * ReleaseNativeResources().
 */
using System;
using System.Collections.Generic;

namespace MeldeRix
{
    public partial class IOFData : IDisposable
    {
        /// <summary>
        /// Stock meshes keyed by string, stored as given by the setter.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Meshf> m_stocks;
        /// <summary>
        /// Export transforms keyed by an ArmOrTurretStockPair, so one dictionary can hold a
        /// separate matrix for each pairing.
        /// </summary>
        private System.Collections.Generic.Dictionary<ArmOrTurretStockPair, TransformationMatrixManaged> m_toolpathExportTransforms;
        private System.Collections.Generic.Dictionary<string, Meshf> m_workpieces;
        private MachineTree m_machineTree;
        private System.Collections.Generic.Dictionary<string, TransformationMatrixManaged> m_globalTransforms;
        private System.Collections.Generic.Dictionary<string, ToolJob> m_globalTools;
        private OperationList<MachineOperation, MachineMove> m_operations;
        private IMachineMoveLengthCalculator m_machineMoveLengthCalculator;
        private System.Collections.Generic.List<string> m_manualControlAxes;
        private System.Collections.Generic.List<string> m_allJawAxisTranslationNames;
        private System.Collections.Generic.Dictionary<int, StreamInfo> m_streamInfos;
        private float m_maxMoveLength;
        private float m_maxMoveAngle;
        /// <summary>
        /// Marked volatile so a write made on one thread is seen by reads on other threads without
        /// extra locking.
        /// </summary>
        private volatile bool m_isComplete;
        /// <summary>
        /// Every setter in this class replaces the stored reference, so the caller and this object
        /// share one collection instance, and later edits through either are seen by both.
        /// </summary>
        public Dictionary<string, Meshf> Stocks
        {
            get { return this.m_stocks; }
            set { this.m_stocks = value; }
        }

        public Dictionary<ArmOrTurretStockPair, TransformationMatrixManaged> ToolpathExportTransforms
        {
            get { return this.m_toolpathExportTransforms; }
            set { this.m_toolpathExportTransforms = value; }
        }

        public Dictionary<string, Meshf> Workpieces
        {
            get { return this.m_workpieces; }
            set { this.m_workpieces = value; }
        }

        public MachineTree MachineTree
        {
            get { return this.m_machineTree; }
            set { this.m_machineTree = value; }
        }

        public Dictionary<string, TransformationMatrixManaged> GlobalTransforms
        {
            get { return this.m_globalTransforms; }
            set { this.m_globalTransforms = value; }
        }

        public Dictionary<string, ToolJob> GlobalTools
        {
            get { return this.m_globalTools; }
            set { this.m_globalTools = value; }
        }

        public OperationList<MachineOperation, MachineMove> Operations
        {
            get { return this.m_operations; }
            set { this.m_operations = value; }
        }

        /// <summary>
        /// Held only as an interface reference here, so any IMachineMoveLengthCalculator
        /// implementation can be assigned.
        /// </summary>
        public IMachineMoveLengthCalculator MachineMoveLengthCalculator
        {
            get { return this.m_machineMoveLengthCalculator; }
            set { this.m_machineMoveLengthCalculator = value; }
        }

        public List<string> ManualControlAxes
        {
            get { return this.m_manualControlAxes; }
            set { this.m_manualControlAxes = value; }
        }

        public List<string> AllJawAxisTranslationNames
        {
            get { return this.m_allJawAxisTranslationNames; }
            set { this.m_allJawAxisTranslationNames = value; }
        }

        public Dictionary<int, StreamInfo> StreamInfos
        {
            get { return this.m_streamInfos; }
            set { this.m_streamInfos = value; }
        }

        /// <summary>
        /// Stored exactly as set, with no range check, so zero or negative values are kept.
        /// </summary>
        public float MaxMoveLength
        {
            get { return this.m_maxMoveLength; }
            set { this.m_maxMoveLength = value; }
        }

        public float MaxMoveAngle
        {
            get { return this.m_maxMoveAngle; }
            set { this.m_maxMoveAngle = value; }
        }

        /// <summary>
        /// Explicit disposal reaches ReleaseNativeResources() through this method, so it is the one
        /// place for any managed-only cleanup.
        /// </summary>
        private void DisposeManaged()
        {
            this.ReleaseNativeResources();
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // When disposing is false the call comes from finalization, where other managed
            // objects may already be collected, so only ReleaseNativeResources() runs. Both
            // branches therefore release native resources, and the disposing flag only chooses
            // whether DisposeManaged() is the route.
            if (!disposing)
            {
                this.ReleaseNativeResources();
                return;
            }
            this.DisposeManaged();
        }

        public void Dispose()
        {
            // Suppressing finalization after Dispose(true) keeps a finalizer from running
            // ReleaseNativeResources() a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

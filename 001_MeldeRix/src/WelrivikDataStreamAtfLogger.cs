/*
 * Logs simulation session calls to a text writer. Most overrides pass the current method and a
 * chosen subset of their arguments to Log. The debug-play and axis-group overrides do nothing. The
 * writer is closed by Close, by EndSession and by Dispose(true).
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace MeldeRix
{
    public class WelrivikDataStreamAtfLogger : SimulationStreamLogger
    {
        TextWriter writer;
        int moveId;

        public WelrivikDataStreamAtfLogger(TextWriter stream) : base(stream)
        {
            writer = stream;
            moveId = 0;
        }

        protected void Close()
        {
            writer.Close();
        }

        public override void StartSession(Unit localUnit, UbvsStartupInfo startupInfo)
        {
            this.Log(MethodBase.GetCurrentMethod());
        }
        public override void AddStock(int compType, Meshf mesh, Color color)
        {
            // The int component type is cast to LatheComponents so Log receives the enum value
            // rather than a bare number.
            this.Log(MethodBase.GetCurrentMethod(), (LatheComponents)compType, mesh, color);
        }
        public override void AddFixture(int compType, Meshf mesh, Color meshColor)
        {
            // Unlike AddStock, the mesh color is not passed on.
            this.Log(MethodBase.GetCurrentMethod(), (LatheComponents)compType, mesh);
        }
        public override void SetTolerances(float poligonizationTolerance, float meshTolerance, string thirdTabMsg, bool isAllowedToLaunch)
        {
            // Only the two tolerances are logged; the message and launch flag are left out.
            this.Log(MethodBase.GetCurrentMethod(), poligonizationTolerance, meshTolerance);
        }
        public override void AddWorkpiece(int compType, Meshf mesh)
        {
            this.Log(MethodBase.GetCurrentMethod(), (LatheComponents)compType, mesh);
        }
        public override void SetProgressInfo(ProgressInfo prInfo)
        {
            this.Log(MethodBase.GetCurrentMethod());
        }
        public override void EndSession(string apiLogFile)
        {
            this.Log(MethodBase.GetCurrentMethod());

            // Ending the session also closes the writer after the final log entry.
            writer.Close();
        }
        public override void SetView(Vectorf location, Vectorf axis, Vectorf up, ColorGradient colGr)
        {
            this.Log(MethodBase.GetCurrentMethod());
        }
        public override void SetView(Vectorf location, Vectorf axis, Vectorf up, float length, ColorGradient colGr)
        {
            this.Log(MethodBase.GetCurrentMethod());
        }

        public override void EnableDebugPlayMode(bool shouldPlay) { }

        public override void SetSpindleAxisGroups(List<SpindleAxisGroup> spindleGroups) { }
        public override void SetArmOrTurretAxisGroups(List<ArmOrTurretAxisGroup> armOrTurretGroups) { }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // The writer is closed inside try so base disposal still runs if Close throws. The
            // finalizer path leaves the writer alone because it is a managed object.
            if (disposing)
            {
                try
                {
                    writer.Close();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}

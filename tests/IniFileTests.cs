/*
 * Drives IniFileViewModel for the three ini files in a per-test working folder and checks the
 * files it writes. Parameter values live in static properties of UbvsIniParams, mwCNCSimIniParams
 * and VerifierEngineIniParams and in CustomIniParams, so Dispose restores them after every test.
 * The cases cover writing a missing file from defaults, loading and editing an existing file,
 * resetting, and stopping writes once a save fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UBVSTest;
using Xunit;

namespace MeldeRix.Tests
{
    /// <summary>
    /// The ini file editor: IniFileViewModel with its loader, file and properties, each test in a folder of its own.
    /// </summary>
    public class IniFileTests : WorkingFolderTest
    {
        private static readonly Type[] s_paramTypes = { typeof(UbvsIniParams), typeof(mwCNCSimIniParams), typeof(VerifierEngineIniParams) };

        public override void Dispose()
        {
            base.Dispose();
            foreach (var type in s_paramTypes)
            {
                // Resetting through a loader with no path and clearing the custom entries restores
                // static state that would otherwise carry into the next test.
                new IniFileLoader(type, null).Reset();
                CustomIniParams.GetCustomParams(type).Clear();
            }
        }

        [Theory]
        [InlineData(IniFileType.UBVS, "UBVS.ini", "ShowDebugUi=0")]
        [InlineData(IniFileType.CNCSIM, "mwCNCSim.ini", "CncLogEnabled=0 FlushCncLog=0")]
        [InlineData(IniFileType.VERIFIER, "VerifierEngine.ini", "CsbLogEnabled=0 FlushCsbLog=0 ShowDebugMessages=0")]
        public void MissingFileIsWrittenFromTheDefaults(IniFileType type, string fileName, string entries)
        {
            // Every flag is set to true first, so all-false properties below show that the
            // defaults were written and loaded rather than the current values.
            foreach (var property in s_paramTypes.SelectMany(t => t.GetProperties()))
            {
                property.SetValue(null, true);
            }

            var viewModel = new IniFileViewModel(type);

            Assert.Equal(new[] { "[DebugEngine]" }.Concat(entries.Split(' ')), File.ReadAllLines(fileName));
            Assert.All(viewModel.Properties, p => Assert.Equal(false, p.Value));
        }

        [Fact]
        public void ExistingFileIsLoadedAndEachEditWrittenAtOnce()
        {
            // The comment line and the unknown Extra key must survive loading; Extra becomes a
            // string property holding abc.
            File.WriteAllLines("VerifierEngine.ini", new[] { "; kept", "[DebugEngine]", "FlushCsbLog=1", "Extra=abc" });

            var viewModel = new IniFileViewModel(IniFileType.VERIFIER);
            var extra = viewModel.Properties.Single(p => p.Name == "Extra");

            Assert.True(VerifierEngineIniParams.FlushCsbLog);
            // A key absent from the file reads as false.
            Assert.False(new IniFile("VerifierEngine.ini").GetBool("DebugEngine", "Missing"));
            Assert.Equal(typeof(string), extra.Type);
            Assert.Equal("abc", extra.Value);

            extra.Value = "xyz";
            viewModel.Properties.Single(p => p.Name == "CsbLogEnabled").Value = true;

            // Each edit rewrites the file at once: Extra changes in place, and known keys missing
            // from the file are appended after the existing lines.
            Assert.Equal(new[] { "; kept", "[DebugEngine]", "FlushCsbLog=1", "Extra=xyz", "CsbLogEnabled=1", "ShowDebugMessages=0" },
                File.ReadAllLines("VerifierEngine.ini"));

            // What Reset runs after its message box.
            var changed = new List<string>();
            foreach (var property in viewModel.Properties)
            {
                property.PropertyChanged += (s, e) => changed.Add(((IniFileProperty)s).Name + "." + e.PropertyName);
            }
            // Reset restores the defaults, WriteToFile saves them, and Refresh pushes them into
            // the existing properties, raising their Value changes; Extra is left out of the
            // check.
            var loader = new IniFileLoader(typeof(VerifierEngineIniParams), "VerifierEngine.ini");
            loader.Reset();
            loader.WriteToFile();
            IniFilePropertyFactory.Refresh(viewModel.Properties, typeof(VerifierEngineIniParams));

            Assert.Contains("CsbLogEnabled.Value", changed);
            Assert.Contains("FlushCsbLog.Value", changed);
            Assert.All(viewModel.Properties.Where(p => p.Name != "Extra"), p => Assert.Equal(false, p.Value));
        }

        [Fact]
        public void FileThatCannotBeWrittenStopsFurtherWrites()
        {
            var viewModel = new IniFileViewModel(IniFileType.UBVS);
            var reset = viewModel.ReloadDefaultsCommand;
            var canExecuteChanged = 0;
            reset.CanExecuteChanged += (s, e) => canExecuteChanged++;

            Assert.True(reset.CanExecute(null));

            File.Delete("UBVS.ini");
            // A directory with the file's name makes the next save fail.
            Directory.CreateDirectory("UBVS.ini");
            // UBVS.ini has a single property, so Single() picks it.
            viewModel.Properties.Single().Value = true;

            Assert.True(viewModel.HasWriteError);
            // The failed save raises CanExecuteChanged once and disables ReloadDefaultsCommand.
            Assert.Equal(1, canExecuteChanged);
            Assert.False(reset.CanExecute(null));
            Assert.StartsWith("Saving the .ini file failed.", viewModel.WriteFileError);

            Directory.Delete("UBVS.ini");
            // Even with the directory gone, this edit writes nothing, because no file is written
            // after a failed save.
            viewModel.Properties.Single().Value = false;

            Assert.False(File.Exists("UBVS.ini"));
        }
    }
}

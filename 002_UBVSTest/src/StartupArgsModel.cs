/*
 * Reads command-line arguments by file extension and by one keyword, and rejects combinations that
 * can't run. Every argument is lowercased before matching, so the stored paths are lowercased too.
 * For each extension, the first match wins.
 */
using System;
using System.Linq;

namespace UBVSTest
{
    public class StartupArgsModel
    {
        public StartupArgsModel(string[] args)
        {
            var lower = args.Select(x => x.ToLower());
            StartupApilog = lower.FirstOrDefault(x => x.EndsWith(".apilog"));
            HideWindow = lower.Contains("hidewindow");
            PathToSettingsXml = lower.FirstOrDefault(x => x.EndsWith(".xml"));
            PathToUbvsResourcesDll = lower.FirstOrDefault(x => x.EndsWith(".dll"));
            // External post mode means an .apilog file plus hidewindow, and it then also needs a
            // settings .xml and a .dll. For example, "run.apilog hidewindow" alone throws
            // ArgumentNullException.
            if (DetectedExternalPostMode)
            {
                if (PathToSettingsXml == null) throw new ArgumentNullException(nameof(args), "You need to provide a path a settings XML when launching in external post mode.");
                if (PathToUbvsResourcesDll == null) throw new ArgumentNullException(nameof(args), "You need to provide a path to UbvsResources.dll when launching in external post mode.");
            }
            if (HideWindow && StartupApilog == null)
                throw new ArgumentException("You need to provide a path to an .apilog-file when launching with window hidden.");
        }

        public bool HideWindow { get; private set; } = false;
        public string StartupApilog { get; private set; } = null;
        public string PathToSettingsXml { get; private set; } = null;
        public string PathToUbvsResourcesDll { get; private set; } = null;
        public bool DetectedExternalPostMode => StartupApilog != null && HideWindow;
    }
}

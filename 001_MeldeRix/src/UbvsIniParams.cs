using System.ComponentModel;

namespace MeldeRix
{
    /// <summary>
    /// Process-wide flags of UBVS.ini.
    /// </summary>
    public static class UbvsIniParams
    {
        [DefaultValue(false)]
        public static bool ShowDebugUi { get; set; } = false;
    }
}

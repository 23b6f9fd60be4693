/*
 * Holds process-wide logging and debug switches as static, settable boolean properties in two
 * classes, plus an enum naming three kinds of ini file.
 */
namespace UBVSTest
{
    public enum IniFileType
    {
        CNCSIM,
        VERIFIER,
        UBVS
    }

    public static class VerifierEngineIniParams
    {
        /// <summary>
        /// Each flag starts false from its initializer. The DefaultValue attribute only records
        /// that default for tools and sets nothing itself.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public static bool CsbLogEnabled { get; set; } = false;

        [System.ComponentModel.DefaultValue(false)]
        public static bool FlushCsbLog { get; set; } = false;

        [System.ComponentModel.DefaultValue(false)]
        public static bool ShowDebugMessages { get; set; } = false;
    }
    public static class mwCNCSimIniParams
    {
        [System.ComponentModel.DefaultValue(false)]
        public static bool CncLogEnabled { get; set; } = false;

        [System.ComponentModel.DefaultValue(false)]
        public static bool FlushCncLog { get; set; } = false;
    }
}

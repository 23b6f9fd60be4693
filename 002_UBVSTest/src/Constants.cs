/*
 * Holds the names of the three INI files, which are resolved against the working directory, and
 * the one section that IniFileLoader reads and writes.
 */
namespace UBVSTest
{
    public static class Constants
    {
        public static readonly string UBVS_INIFILENAME = "UBVS.ini";
        public static readonly string CNCSIM_INIFILENAME = "mwCNCSim.ini";
        public static readonly string VERIFIER_INIFILENAME = "VerifierEngine.ini";
        public static readonly string INI_SECTION = "DebugEngine";
    }
}

/*
 * Serializable int enum for what a cutoff keeps: part (0), stock (1) or both (2).
 */
namespace MeldeRix
{
  [System.Serializable]
  public enum LatheCutOffKeepPartStock : int
  {
    LATHE_CUT_OFF_KEEP_PART,
    LATHE_CUT_OFF_KEEP_STOCK,
    LATHE_CUT_OFF_KEEP_BOTH,
  }
}

using MeldeRix.Util;

namespace MeldeRix
{
  /// <summary>
  /// Move length calculator for verify operations and moves.
  /// </summary>
  public interface IVerifyMoveLengthCalculator : IMoveLengthCalculator<VerifyOperation,VerifyMove>
  {
    /// <summary>
    /// Has to be called before any lengths are read, because it prepares them.
    /// </summary>
    void Start(); //must prepare the lengths
  }
}

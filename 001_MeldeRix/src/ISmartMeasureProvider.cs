/*
 * Gives callers a get-only ISmartMeasureLabelHandler.
 */
namespace MeldeRix
{
  public interface ISmartMeasureProvider
  {
    ISmartMeasureLabelHandler SmartMeasureLabelHandler { get; }
  }
}

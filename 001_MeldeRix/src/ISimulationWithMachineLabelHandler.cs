/*
 * Gives callers an IMachineLabelHandler through a get-only property.
 */
namespace MeldeRix
{
  public interface ISimulationWithMachineLabelHandler
  {

    IMachineLabelHandler LabelHandler { get; }
  }
}

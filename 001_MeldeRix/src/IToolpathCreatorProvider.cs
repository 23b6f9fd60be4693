/*
 * Hands out IToolpathCreator instances; only the IOF one is chosen by an ArmOrTurretStockPair key.
 */
namespace MeldeRix
{
  public interface IToolpathCreatorProvider
  {
    IToolpathCreator GetVerifyTPCreator();
    IToolpathCreator GetVerifyWireTPCreator();
    IToolpathCreator GetMachineTPCreator();
    IToolpathCreator GetIOFTPCreator(ArmOrTurretStockPair key);
  }
}

// Stands in for the simulator application, which is not part of this project.
namespace UBVS.App
{
    public class StandardUbvsFacade
    {
        public UbvsLauncher GetLauncher()
        {
            return UbvsLauncher.Instance;
        }
    }
}

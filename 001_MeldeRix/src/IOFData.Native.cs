namespace MeldeRix
{
    public partial class IOFData
    {
        /// <summary>
        /// Releases the native part of the data; this class holds none, so nothing is done.
        /// </summary>
        private void ReleaseNativeResources()
        {
        }
    }
}

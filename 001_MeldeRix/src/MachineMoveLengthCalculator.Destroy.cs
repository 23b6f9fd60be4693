namespace MeldeRix
{
    public partial class MachineMoveLengthCalculator
    {
        /// <summary>
        /// Cancels the duration tasks that are still waiting for the walk.
        /// </summary>
        private void Destroy()
        {
            m_durationTaskSource?.TrySetCanceled();
            m_rapidDurationTaskSource?.TrySetCanceled();
        }
    }
}

namespace MeldeRix
{
    public partial class VerifyMoveLengthCalculator
    {
        private readonly OperationList<VerifyOperation, VerifyMove> m_operations;

        public VerifyMoveLengthCalculator(OperationList<VerifyOperation, VerifyMove> operations)
        {
            m_operations = operations;
        }

        public IOperationList<VerifyOperation, VerifyMove> OperationList { get { return m_operations; } }

        /// <summary>
        /// No length is read through this class, so there is nothing to prepare.
        /// </summary>
        public void Start()
        {
        }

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

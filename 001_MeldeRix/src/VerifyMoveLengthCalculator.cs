/*
 * Part of a calculator that walks verify operations and moves asynchronously. It keeps result
 * tables for lengths and durations keyed by an int or an int pair, task sources for total and
 * rapid duration, and running totals for the current operation.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;

namespace MeldeRix
{
    public partial class VerifyMoveLengthCalculator : AsyncOperationWalker<VerifyOperation, VerifyMove>, IVerifyMoveLengthCalculator
    {
        AsyncResultTable<int, double> m_operationLengthResults;
        AsyncResultTable<Tuple<int, int>, double> m_moveLengthResults;

        AsyncResultTable<int, TimeSpan> m_operationDurationResults;
        AsyncResultTable<Tuple<int, int>, TimeSpan> m_moveDurationResults;

        TaskCompletionSource<TimeSpan> m_durationTaskSource;
        TaskCompletionSource<TimeSpan> m_rapidDurationTaskSource;

        double m_currentOperationLength;
        TimeSpan m_currentOperationDuration;

        TimeSpan m_duration;
        TimeSpan m_rapidDuration;

        private void OnDispose()
        {
            Destroy();
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(Boolean disposing)
        {
            // Both branches run Destroy, the disposing branch through OnDispose. Each calls the
            // base in finally, so the base is disposed even if Destroy throws.
            if (disposing)
            {
                try
                {
                    this.OnDispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    this.Destroy();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}

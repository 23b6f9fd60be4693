using System;
using System.Runtime.ExceptionServices;

namespace MeldeRix
{
    //! an raii object for controling the end of an expensive area by notifying an observer
    /*!
     * When the object runs out of scope the observer will be notified. This required
     * that an object is created when an expensive area are entered and the observer should 
     * be notified instantly when leaving the expensive area.
     */
    public abstract class ExpensiveAreaLeaveNotifier : IDisposable
    {
        bool m_areaLeft;
        
        //! called if the expensive area is left
        /*!
         * Must be implemented in the inheriting class.
         */
        protected abstract void DoLeaveExpensiveArea();

  
        public ExpensiveAreaLeaveNotifier() : base()
        {
            m_areaLeft = false;
        }

        //! Calls DoLeaveExpensiveArea and notify the observer.
        /*!
         * Does nothing if the leave has already been called once.
         */
        public void LeaveExpensiveArea()
        {
            // The flag is set only after DoLeaveExpensiveArea returns; if it throws, a later call
            // tries again.
            if (m_areaLeft == false)
            {
                DoLeaveExpensiveArea();
                m_areaLeft = true;
            }
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(Boolean disposing)
        {
            this.LeaveExpensiveArea();
        }
        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

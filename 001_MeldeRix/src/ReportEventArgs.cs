/*
 * Event data holding a report item and the id of the move it belongs to. Both values can be
 * replaced after construction.
 */
using System;

namespace MeldeRix
{
    public class ReportEventArgs : EventArgs
    {
        private ReportItem reportItem;
        public ReportItem ReportItem
        {
            get { return reportItem; }
            set { reportItem = value; }
        }

        private int moveId;
        public int MoveId
        {
            get { return moveId; }
            set { moveId = value; }
        }

        /// <summary>
        /// The move id comes first here, while the properties are assigned in the opposite order.
        /// </summary>
        public ReportEventArgs(int moveId, ReportItem reportItem)
        {
            this.ReportItem = reportItem;
            this.MoveId = moveId;
        }
    }

}

/*
 * Carries per-loop state about jaw translation axes and whether a stock transfer or cut-off took
 * place. Names queued for the next loop are copied by
 * SetListOfJawAxisNotUpdatedWithValuesFromOperation into the not-updated list.
 * ShouldUpdateValueForAxis consults that list, and ApplyLoopSpecificExtraData uses it to strip
 * matching axis values from a move segment. Setting ResetStockAndWorkpiece to true empties the
 * not-updated list and clears both event flags.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace MeldeRix
{
    class LoopSpecificExtraData
    {
        List<string> jawTranslationAxisThatWillNotChangeNextLoop;
        List<string> listOfJawTranslationAxisNotUpdatedWithValuesFromOperation;
        bool transferHappenedInSimulation;
        bool cutOffHappenedInLastLoop;
        /// <summary>
        /// Makes ResetStockAndWorkpiece read true even after a transfer; written by the property
        /// setter or directly, since the field is public.
        /// </summary>
        public bool m_forceReset;

        /// <summary>
        /// Reads true when no transfer happened or a reset is forced. Writing true gives the
        /// not-updated list a new empty instance, so a caller still holding the old list keeps its
        /// names, and it also clears the transfer and cut-off flags. Writing false only clears
        /// m_forceReset.
        /// </summary>
        public bool ResetStockAndWorkpiece
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return !transferHappenedInSimulation || m_forceReset;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                if (value)
                {
                    listOfJawTranslationAxisNotUpdatedWithValuesFromOperation = new List<string>();
                    transferHappenedInSimulation = false;
                    cutOffHappenedInLastLoop = false;
                }

                m_forceReset = value;
            }
        }


        /// <summary>
        /// Stores both lists by reference, so the caller's lists are the ones later cleared and
        /// filled. Setting ResetStockAndWorkpiece to false only clears m_forceReset, so a new
        /// instance reports a reset exactly when hasTransfer is false.
        /// </summary>
        public LoopSpecificExtraData(List<string> translationJawAxisThatWillNotChangeNextLoop, List<string> listOfJawTranslationAxisNotUpdatedWithValuesFromOperation,
                         [MarshalAs(UnmanagedType.U1)] bool hasTransfer, [MarshalAs(UnmanagedType.U1)] bool hasCutOff)
        {
            jawTranslationAxisThatWillNotChangeNextLoop = translationJawAxisThatWillNotChangeNextLoop;
            this.listOfJawTranslationAxisNotUpdatedWithValuesFromOperation = listOfJawTranslationAxisNotUpdatedWithValuesFromOperation;
            transferHappenedInSimulation = hasTransfer;
            cutOffHappenedInLastLoop = hasCutOff;
            ResetStockAndWorkpiece = false;
        }

        /// <summary>
        /// Replaces the contents, not the list instance. The argument must be a different list from
        /// the stored one: Clear runs before the copy, so passing the stored list leaves it empty.
        /// </summary>
        public void SetJawTranslationAxisThatWillNotChangeNextLoop(List<string> AllJawAxisTranslationNames)
        {
            jawTranslationAxisThatWillNotChangeNextLoop.Clear();
            foreach (var axisTranslation in AllJawAxisTranslationNames)
            {
                jawTranslationAxisThatWillNotChangeNextLoop.Add(axisTranslation);
            }
        }

        /// <summary>
        /// Skips names that are already present, so this method never adds a duplicate.
        /// </summary>
        public void AddToJawTranslationAxisThatWillNotChangeNextLoop(string jawName)
        {
            if (!jawTranslationAxisThatWillNotChangeNextLoop.Contains(jawName))
                jawTranslationAxisThatWillNotChangeNextLoop.Add(jawName);
        }

        /// <summary>
        /// Removes only the first occurrence; a name that is absent is ignored.
        /// </summary>
        public void RemoveFromJawTranslationAxisThatWillNotChangeNextLoop(string jawName)
        {
            if (jawTranslationAxisThatWillNotChangeNextLoop.Contains(jawName))
                jawTranslationAxisThatWillNotChangeNextLoop.Remove(jawName);
        }

        /// <summary>
        /// Copies the next-loop names into the not-updated list in place, so later edits to the
        /// next-loop list do not reach the copy.
        /// </summary>
        public void SetListOfJawAxisNotUpdatedWithValuesFromOperation()
        {
            listOfJawTranslationAxisNotUpdatedWithValuesFromOperation.Clear();
            foreach (var jawName in jawTranslationAxisThatWillNotChangeNextLoop)
            {
                listOfJawTranslationAxisNotUpdatedWithValuesFromOperation.Add(jawName);
            }
        }

        /// <summary>
        /// With an empty not-updated list, every axis is updated.
        /// </summary>
        public bool ShouldUpdateValueForAxis(string axisName)
        {
            return !listOfJawTranslationAxisNotUpdatedWithValuesFromOperation.Contains(axisName);
        }

        public void ApplyLoopSpecificExtraData(MachineMoveSegment segment)
        {
            if (listOfJawTranslationAxisNotUpdatedWithValuesFromOperation.Count > 0)
            {
                // Walks backwards so that RemoveAt does not shift entries not yet visited. With
                // names [J1] and axis values [X, J1, Y, J1], entries 3 and 1 are removed, leaving
                // [X, Y].
                for (int i = segment.AxisValues.Count - 1; i >= 0; i--)
                {
                    foreach (var jawName in listOfJawTranslationAxisNotUpdatedWithValuesFromOperation)
                    {
                        if (segment.AxisValues[i].Name == jawName)
                        {
                            segment.AxisValues.RemoveAt(i);
                            // One matching name is enough to drop the entry, so the remaining
                            // names are not checked for it.
                            break;
                        }
                    }
                }
            }
        }

        public List<string> JawTranslationAxisThatWillNotChangeNextLoop 
        { 
            get { return jawTranslationAxisThatWillNotChangeNextLoop; } 
            set { jawTranslationAxisThatWillNotChangeNextLoop = value; } 
        }

        public List<string> ListOfJawTranslationAxisNotUpdatedWithValuesFromOperation
        { 
            get { return listOfJawTranslationAxisNotUpdatedWithValuesFromOperation; } 
            set { listOfJawTranslationAxisNotUpdatedWithValuesFromOperation = value; } 
        }

        public bool TransferStockHappenedInSimulation
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            { return transferHappenedInSimulation; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            { transferHappenedInSimulation = value; }
        }

        public bool CutOffHappenedInLastLoop
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            { return cutOffHappenedInLastLoop; }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            { cutOffHappenedInLastLoop = value; }
        }


    }
}

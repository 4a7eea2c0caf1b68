/*
 * Merges pairs of windows that continue one another into longer clone pairs and records each
 * result as line ranges. Absorbed pairs are zeroed in place, and a zeroed pair is skipped when its
 * turn comes. Each result also notes the position of the pair it started from, which later steps
 * use to find its hash group.
 */
using SourceModel;
using System.Collections.Generic;

namespace LorviTro
{
    class UnionClones
    {
        private int minLinesThreshold;
        public UnionClones(int minLinesThreshold)
        {
            this.minLinesThreshold = minLinesThreshold;
        }
        public void UnionClone(ref int[][] clonearray, int index, ref List<int> ResultIndex, ref List<SM_Type> FileNameList, ref List<int> startindexList, ref List<int> lastindexList, ref List<SM_Type> DuplicateFileName, ref List<int> duplicatestartindexList, ref List<int> duplicatelastindexList, List<SM_Type> fileName, List<int> startLineNumberList)
        {
            for (int i = 0; i < index; i++)
            {
                int startindex = clonearray[i][0], duplicateIndex = clonearray[i][1];
                // Both zero marks a pair already absorbed; a real pair never has both indices zero
                // because its two windows differ.
                if (startindex == 0 && duplicateIndex == 0)
                {
                    continue;
                }
                int newStart = startindex, newDuplicate = duplicateIndex;
                for (int j = i + 1; j < index; j++)
                {
                    // A later pair extends the run when both sides start just past the current
                    // end, in the same types; e.g. threshold 3, run (10,20): (11,21) joins since
                    // 11 < 10+2 and 21 < 20+2, then (12,22) joins since 12 < 11+2.
                    if (clonearray[j][0] > startindex && clonearray[j][0] < (newStart + minLinesThreshold - 1) && (clonearray[j][1] > duplicateIndex && clonearray[j][1] < (newDuplicate + minLinesThreshold -1)) && fileName[startindex].Equals(fileName[clonearray[j][0]]) && fileName[duplicateIndex].Equals(fileName[clonearray[j][1]]))
                    {
                        newStart = clonearray[j][0];
                        newDuplicate = clonearray[j][1];
                        clonearray[j][0] = 0;
                        clonearray[j][1] = 0;
                    }
                }
                AddActualClone(FileNameList, startindexList, i, ResultIndex, lastindexList, DuplicateFileName, duplicatestartindexList, duplicatelastindexList, fileName, startLineNumberList, startindex, newStart, duplicateIndex, newDuplicate);
                clonearray[i][0] = 0;
                clonearray[i][1] = 0;
            }
        }

        private void AddActualClone(List<SM_Type> FileNameList, List<int> startindexList, int i, List<int> ResultIndex, List<int> lastindexList, List<SM_Type> DuplicateFileName, List<int> duplicatestartindexList, List<int> duplicatelastindexList, List<SM_Type> fileName, List<int> startLineNumberList, int startIndexNumber, int endIndexNumber, int duplicateStartIndexNumber, int duplicateendIndexnumber)
        {
            FileNameList.Add(fileName[startIndexNumber]);
            DuplicateFileName.Add(fileName[duplicateStartIndexNumber]);
            startindexList.Add(startLineNumberList[startIndexNumber]);
            lastindexList.Add(startLineNumberList[endIndexNumber] + (minLinesThreshold - 1));
            duplicatestartindexList.Add(startLineNumberList[duplicateStartIndexNumber]);
            duplicatelastindexList.Add(startLineNumberList[duplicateendIndexnumber] + (minLinesThreshold - 1));
            ResultIndex.Add(i);
        }
    }
}

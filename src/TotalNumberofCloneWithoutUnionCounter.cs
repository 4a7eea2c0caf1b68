/*
 * Counts the pairs each repeated hash will yield, recording each count in order and returning
 * their sum; e.g. window lists of 3 and 2 record 3 and 1 and return 4, while single-window hashes
 * add nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorviTro
{
    class TotalNumberofCloneWithoutUnionCounter
    {
        public int GetLenth(Dictionary<string, StringBuilder> hashCodeCollector,ref List<int> Total2DSets)
        {
            int totalCloneCount = 0;

            foreach (var entry in hashCodeCollector)
            {
                int[] traversal = entry.Value.ToString().Split(',').Select(n => Convert.ToInt32(n)).ToArray();
                int length = 0;
                if ((length = traversal.Length) > 1)
                {
                    int cloneentrycount = (length * (length - 1)) / 2;
                    Total2DSets.Add(cloneentrycount);
                    totalCloneCount += (cloneentrycount);
                }
            }
            return totalCloneCount;
        }
    }
}

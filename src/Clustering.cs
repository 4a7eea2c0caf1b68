/*
 * Turns merged clone pairs into clone sets, one hash group at a time. The pairs arrive in the
 * order of their hash groups, and sets gives each group's pair count, so a running boundary tells
 * when a group ends. Within a group, pairs are bucketed by the line span of their first side, and
 * each bucket becomes a CloneSet holding both sides of every pair. When a group kept few pairs
 * after merging, a set of all that group's windows is emitted too. Every set is deduplicated and
 * appended to one shared result list.
 */
using SourceModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorviTro
{
    class Clustering
    {
        /// <summary>
        /// Accumulates every emitted set across all groups; it is what ClusterCodeClone returns.
        /// </summary>
        private List<CloneSet> totalclone = new List<CloneSet>();
        private List<SM_Type> filenameid;
        private List<int> indexinitid;
        /// <summary>
        /// Row k lists the window indices sharing the k-th repeated hash; row order matches the
        /// counts in sets.
        /// </summary>
        private int[][] initialallentryarray;
        private int minLinesThreshold;
        public Clustering(int minLinesThreshold)
        {
            this.minLinesThreshold = minLinesThreshold;
        }
        public List<CloneSet> ClusterCodeClone(List<SM_Type> FileName, List<int> StartLineNumber, List<int> EndLineNumber, List<SM_Type> DuplicateFileName, List<int> DuplicateStartLineNumber, List<int> DuplicateEndLineNumber, List<int> indexlist, int[][] initaljaggedarray, List<int> sets, List<SM_Type> fileidinit, List<int> startindexlistinit)
        {
            filenameid = fileidinit;
            indexinitid = startindexlistinit;
            initialallentryarray = initaljaggedarray;
            int count = 0, indx = 0;
            // Exclusive end of the current group, counted in positions of the full pair array;
            // e.g. sets [3,1] gives boundaries 3 then 4, so a pair from position 3 belongs to the
            // second group.
            int setstartindx = sets[0];
            Dictionary<int, StringBuilder> clusterdict = new Dictionary<int, StringBuilder>();
            for (int i = 0; i < FileName.Count; i++)
            {
                StringBuilder duplicatelist;
                // The pair lies at or past the end of the current bucket, so the finished bucket is
                // flushed and the boundary advanced until it covers this pair.
                if (setstartindx <= indexlist[i])
                {
                    GetClone(FileName, StartLineNumber, EndLineNumber, DuplicateFileName, DuplicateStartLineNumber, DuplicateEndLineNumber, sets, ref count, ref indx, clusterdict);
                    do
                    {
                        indx++;
                        setstartindx = sets[indx] + setstartindx;
                    } while (setstartindx <= indexlist[i]);
                }
                var temp = EndLineNumber[i] - StartLineNumber[i];
                if (clusterdict.TryGetValue(temp, out duplicatelist))
                {
                    clusterdict[temp].Append("," + i);
                    count++;
                }
                else
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(i);
                    clusterdict.Add(temp, sb);
                    count++;
                }
                if (setstartindx <= indexlist[i])
                {
                    GetClone(FileName, StartLineNumber, EndLineNumber, DuplicateFileName, DuplicateStartLineNumber, DuplicateEndLineNumber, sets, ref count, ref indx, clusterdict);
                    count = 0;
                    indx++;
                    setstartindx = sets[indx] + setstartindx;
                }
                // No later pair will cross a boundary to flush the last bucket, so it is flushed
                // here.
                if ((i + 1) == FileName.Count)
                {
                    if (clusterdict.Count != 0)
                    {
                        GetClone(FileName, StartLineNumber, EndLineNumber, DuplicateFileName, DuplicateStartLineNumber, DuplicateEndLineNumber, sets, ref count, ref indx, clusterdict);
                    }
                }
            }
            return totalclone;
        }
        /// <summary>
        /// Flushes the current group's bucket, then resets the bucket and count for the next group.
        /// count is the number of merged pairs kept from the group; below the group's pair count
        /// minus one, e.g. 1 kept out of 3 pairs, the whole row of windows is emitted as its own
        /// set as well.
        /// </summary>
        private void GetClone(List<SM_Type> FileName,List<int> StartLineNumber,List<int> EndLineNumber,List<SM_Type> DuplicateFileName,List<int> DuplicateStartLineNumber,List<int> DuplicateEndLineNumber,List<int> sets,ref int count,ref int indx,Dictionary<int, StringBuilder> clusterdict)
        {
            if (clusterdict.Count != 0)
            {
                if (count < sets[indx] - 1)
                {
                    clusterAllinitRow(indx);
                }
                getcluster(FileName, StartLineNumber, EndLineNumber, DuplicateFileName, DuplicateStartLineNumber, DuplicateEndLineNumber, clusterdict);
            }
            clusterdict.Clear();
            count = 0;
        }
        private void clusterAllinitRow(int indx)
        {
            CloneSet cloneset = new CloneSet();
            for (int i = 0; i < initialallentryarray[indx].Length; i++)
            {
                Clone clone = new Clone(filenameid[initialallentryarray[indx][i]], indexinitid[initialallentryarray[indx][i]], indexinitid[initialallentryarray[indx][i]] + (minLinesThreshold - 1));
                cloneset.clonesets.Add(clone);
            }
            GetDistinctClone(cloneset);
            totalclone.Add(cloneset);
        }
        private void getcluster(List<SM_Type> FileName, List<int> StartLineNumber, List<int> EndLineNumber, List<SM_Type> DuplicateFileName, List<int> DuplicateStartLineNumber, List<int> DuplicateEndLineNumber, Dictionary<int, StringBuilder> clusterdict)
        {
            foreach (var item in clusterdict)
            {
                // Values were built as comma-joined pair indices, e.g. "0,3,4".
                int[] temp = item.Value.ToString().Split(',').Select(n => Convert.ToInt32(n)).ToArray();
                CloneSet cloneset = new CloneSet();
                ClusterAllSameCloneWithDuplicateEntry(FileName, StartLineNumber, EndLineNumber, DuplicateFileName, DuplicateStartLineNumber, DuplicateEndLineNumber, temp, cloneset);
                GetDistinctClone(cloneset);
                totalclone.Add(cloneset);
            }
        }
        /// <summary>
        /// A clone equal to an earlier one in type, start and end line has its slot set to null
        /// instead of being removed, so positions found during the scan stay valid; e.g. [A 1..5, B
        /// 3..7, A 1..5] ends as [A 1..5, B 3..7, null].
        /// </summary>
        private void GetDistinctClone(CloneSet clonesetobj)
        {
            List<int> removeclonelist = new List<int>();
            for (int i = 0; i < clonesetobj.clonesets.Count - 1; i++)
            {
                Clone temp = clonesetobj.clonesets[i];
                for (int j = i + 1; j < clonesetobj.clonesets.Count; j++)
                {
                    Clone tempnext = clonesetobj.clonesets[j];
                    if (temp.typeObj.Equals(tempnext.typeObj))
                    {
                        if (temp.StartLineNumber.Equals(tempnext.StartLineNumber))
                        {
                            if (temp.EndLineNumber.Equals(tempnext.EndLineNumber))
                            {
                                removeclonelist.Add(j);
                            }
                        }
                    }
                }
            }
            if (removeclonelist!=null)
            {
                int[] removecloneseq = removeclonelist.Distinct().ToArray();
                Array.Sort(removecloneseq);
                for (int i = 0; i < removecloneseq.Length; i++)
                {
                    clonesetobj.clonesets[removecloneseq[i]] = null;
                }
                removeclonelist.Clear();
            }
        }
        /// <summary>
        /// Adds both sides of each listed pair, first side then its duplicate, so a bucket of n
        /// pairs gives 2n clones before deduplication.
        /// </summary>
        private void ClusterAllSameCloneWithDuplicateEntry(List<SM_Type> FileName, List<int> StartLineNumber, List<int> EndLineNumber, List<SM_Type> DuplicateFileName, List<int> DuplicateStartLineNumber, List<int> DuplicateEndLineNumber, int[] temp, CloneSet clonesetobj)
        {
            for (int i = 0; i < temp.Length; i++)
            {
                Clone clone = new Clone(FileName[temp[i]], StartLineNumber[temp[i]], EndLineNumber[temp[i]]);
                clonesetobj.clonesets.Add(clone);
                clone = new Clone(DuplicateFileName[temp[i]], DuplicateStartLineNumber[temp[i]], DuplicateEndLineNumber[temp[i]]);
                clonesetobj.clonesets.Add(clone);
            }
        }
    }
}

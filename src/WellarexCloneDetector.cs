/*
 * Drives clone detection: setData is called once per type to split, normalise and hash its text,
 * then getClones turns the gathered hashes into clone sets. getClones counts the pairs per
 * repeated hash, lists those pairs, merges runs of adjacent pairs and clusters the results,
 * passing the parallel lists kept in the fields from step to step. Only text given to setData
 * before a getClones call is counted in its result.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SourceModel;

namespace LorviTro
{
   public class WellarexCloneDetector
    {
        private int minLinesThreshold;
        /// <summary>
        /// Parallel lists indexed by global window number, together with startLineNumber: the type
        /// and start line of each window.
        /// </summary>
        List<SM_Type> FileNames = new List<SM_Type>();
        Dictionary<string, StringBuilder> hashCodeCollector = new Dictionary<string, StringBuilder>();
        List<int> startLineNumber = new List<int>();
        List<SM_Type> FileNameList = new List<SM_Type>();
        List<int> startindexList = new List<int>();
        List<int> lastindexList = new List<int>();
        List<SM_Type> DuplicateFileName = new List<SM_Type>();
        List<int> duplicatestartindexList = new List<int>();
        List<int> duplicatelastindexList = new List<int>();
        List<int> Total2DSet = new List<int>();
        int[][] clones;
        int[][] initarrayuseforclustering;
        List<int> Resultindex = new List<int>();
        List<CloneSet> result = new List<CloneSet>();

        public WellarexCloneDetector(int minLinesThreshold)
        {
            this.minLinesThreshold = minLinesThreshold;
        }
        public List<CloneSet> getClones()
        {
            if(minLinesThreshold <= 1)
            {
                return new List<CloneSet>();
            }
            int index = 0;
            DIctionaryToArray dictionaryToArray = new DIctionaryToArray();
            TotalNumberofCloneWithoutUnionCounter totalnumberofclonewithoutuniouncounterobj = new TotalNumberofCloneWithoutUnionCounter();
            int Length = totalnumberofclonewithoutuniouncounterobj.GetLenth(hashCodeCollector,ref Total2DSet);
            // Sized to the exact pair total, which ClonesSaveIntoJaggedArray fills completely, so
            // index ends equal to Length.
            clones = new int[Length][];
            index = dictionaryToArray.ClonesSaveIntoJaggedArray(hashCodeCollector,ref clones, ref initarrayuseforclustering);
            // Zero means no hash matched two windows, so result stays empty.
            if (index != 0)
            {
                UnionClones unionClonesObj = new UnionClones(minLinesThreshold);
                unionClonesObj.UnionClone(ref clones, index, ref Resultindex, ref FileNameList, ref startindexList, ref lastindexList, ref DuplicateFileName, ref duplicatestartindexList, ref duplicatelastindexList, FileNames, startLineNumber);
                Clustering clustering = new Clustering(minLinesThreshold);
                result = clustering.ClusterCodeClone(FileNameList, startindexList, lastindexList, DuplicateFileName, duplicatestartindexList, duplicatelastindexList,Resultindex,initarrayuseforclustering,Total2DSet, FileNames, startLineNumber);
            }
            return result;
        }
        /// <summary>
        /// The caller keeps hashindex across calls, starting at zero, so window numbers stay unique
        /// and match positions in FileNames.
        /// </summary>
        public void setData(SM_Type type, string data,ref int hashindex)
        {
            string[] splitData;
            HashGenrator hashGenratorObj = new HashGenrator(minLinesThreshold);

            splitData = data.Split(new char[] { '\n' });

            for (int i = 0; i < splitData.Length; i++)
            {
                // Always true for string.Split output; empty pieces are handled below.
                if (splitData[i] != null)
                {
                    StringBuilder Whitespace = new StringBuilder(splitData[i]);
                    // Spaces, tabs and carriage returns are removed inside lines, so copies
                    // differing only in indentation or spacing hash alike.
                    splitData[i] = Whitespace.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty).ToString();
                    if (splitData[i].Equals(""))
                    {
                        // A blank line becomes a newline marker so it still contributes to the
                        // joined window text rather than vanishing.
                        splitData[i] = "\n";
                    }
                }
                else
                {
                    splitData[i] = "\n";
                }
            }

            hashGenratorObj.GetHashList(type, splitData,ref FileNames, ref hashCodeCollector, ref startLineNumber,ref hashindex);
        }
    }

}

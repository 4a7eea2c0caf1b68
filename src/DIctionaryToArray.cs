/*
 * Expands every hash that matched two or more windows into all unordered pairs of its windows,
 * writing them into clones and returning how many were written. Each such window list is also kept
 * as one row of the second array, in the same order its pairs were written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LorviTro
{
    class DIctionaryToArray
    {
        /// <summary>
        /// clones must already hold at least the pair total computed from this same dictionary;
        /// rows of the second array past the last multi-window hash stay null.
        /// </summary>
        public int ClonesSaveIntoJaggedArray(Dictionary<string, StringBuilder> hashCodeCollector,ref int[][] clones, ref int[][] initalArrayuseinclustering)
        {
            int index = 0 ;
            int length = 0, j = 0;
            initalArrayuseinclustering = new int[hashCodeCollector.Count][];
            foreach (var entry in hashCodeCollector)
            {
                int[] traversal = entry.Value.ToString().Split(',').Select(n => Convert.ToInt32(n)).ToArray();
                if ((length = traversal.Length) > 1)
                {
                    initalArrayuseinclustering[j] = traversal;
                    j++;
                    if (length == 2)
                    {
                        clones[index] = traversal;
                        index++;
                    }
                    else
                    {
                        // A list of n windows gives n(n-1)/2 pairs in list order; e.g. [2,7,9]
                        // gives (2,7), (2,9), (7,9).
                        for (int outeritr = 0; outeritr < length - 1; outeritr++)
                        {
                            for (int inneritr = outeritr + 1; inneritr < length; inneritr++)
                            {
                                clones[index] = new int[2];
                                clones[index][0] = traversal[outeritr];
                                clones[index][1] = traversal[inneritr];
                                index++;
                            }
                        }
                    }
                }
            }
            return index;
        }

    }
}

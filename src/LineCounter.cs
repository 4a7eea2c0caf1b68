/*
 * Sums the lines covered by one type's clone ranges; stored ranges are kept pairwise disjoint by
 * merging, so getLineCount can simply add their inclusive lengths.
 */
using SourceModel;
using System.Collections.Generic;

namespace LorviTro
{
    /// <summary>
    /// Holds line ranges for one type, merging a new range with each existing one it overlaps.
    /// </summary>
    class LineCounter
    {
        private List<Lines> linesList = new List<Lines>();

        /// <summary>
        /// An overlapped stored range is widened in place and the argument dropped, while a
        /// disjoint argument is stored as given; e.g. with 1..5 stored, adding 4..8 widens it to
        /// 1..8.
        /// </summary>
        internal void addLines(Lines lines)
        {
            bool overlapping = false;
            foreach(Lines foundLine in linesList)
            {
                if (foundLine.start <= lines.start && foundLine.end >= lines.start)
                {
                    if(foundLine.end < lines.end)
                    {
                        foundLine.end = lines.end;
                    }
                    overlapping = true;
                    // The widened range may now overlap another, so it is merged in again.
                    linesList.Remove(foundLine);
                    addLines(foundLine);
                    // Stopping is required: the list was just changed, so continuing the foreach
                    // would throw, and the recursive call has already placed the merged range.
                    break;
                }
                else if (lines.start < foundLine.start && lines.end >= foundLine.start)
                {
                    if(foundLine.start > lines.start)
                    {
                        foundLine.start = lines.start;
                    }
                    if(foundLine.end < lines.end)
                    {
                        foundLine.end = lines.end;
                    }
                    overlapping = true;
                    linesList.Remove(foundLine);
                    addLines(foundLine);
                    break;
                }
            }
            if (!overlapping)
            {
                linesList.Add(lines);
            }
        }

        internal double getLineCount()
        {
            double totalLineCount = 0;
            foreach(Lines lines in linesList)
            {
                // Bounds are inclusive, so 4..8 counts 5 lines.
                totalLineCount += (lines.end - lines.start + 1);
            }
            return totalLineCount;
        }
    }
}

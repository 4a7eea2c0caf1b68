/*
 * Counts how many lines are duplicated across all clone sets. In each set the first usable clone
 * is taken as the original and skipped; every other clone's line range is gathered per type,
 * overlapping ranges are merged, and the merged line counts of all types are summed.
 */
using SourceModel;
using System.Collections.Generic;

namespace LorviTro
{
    public class DuplicateLineCounter
    {
        public double count(List<CloneSet> cloneSetList)
        {
            Dictionary<SM_Type, LineCounter> duplicateLineCounter = new Dictionary<SM_Type, LineCounter>();

            foreach(CloneSet cloneSet in cloneSetList)
            {
                if(cloneSet != null)
                {
                    bool firstClone = true;
                    foreach(Clone clone in cloneSet.clonesets)
                    {
                        // Null slots left by deduplication and clones in referenced projects are
                        // skipped and can never be taken as the original.
                        if (clone != null && !clone.typeObj.GetNamespace().GetProject().IsReferencedProject)
                        {
                            if (firstClone)
                            {
                                firstClone = false;
                                continue;
                            }
                            LineCounter lineCounter;
                            if (duplicateLineCounter.TryGetValue(clone.typeObj, out lineCounter))
                            {
                                lineCounter.addLines(new Lines(clone.StartLineNumber, clone.EndLineNumber));
                            }
                            else
                            {
                                lineCounter = new LineCounter();
                                lineCounter.addLines(new Lines(clone.StartLineNumber, clone.EndLineNumber));
                                duplicateLineCounter.Add(clone.typeObj, lineCounter);
                            }
                        }
                    }
                }
            }
            double totalDuplicatedLineCount = 0;
            // Summing merged ranges per type keeps a line covered by several clones of one type
            // from counting twice; e.g. ranges 1..5 and 4..8 add 8, not 10.
            foreach(var lineCounter in duplicateLineCounter)
            {
                totalDuplicatedLineCount += lineCounter.Value.getLineCount();
            }
            return totalDuplicatedLineCount;
        }
    }

}

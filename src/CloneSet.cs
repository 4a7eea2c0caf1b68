/*
 * Groups clones judged to be copies of one another; after deduplication some entries are null, so
 * readers must skip them.
 */
using System.Collections.Generic;

namespace LorviTro
{
    public class CloneSet
    {
        public List<Clone> clonesets = new List<Clone>();
        public CloneSet()
        {
            isProcessed = false;
        }
        public bool isProcessed { get; set; }
    }
}

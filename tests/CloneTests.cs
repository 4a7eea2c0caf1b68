/*
 * Runs two in-memory texts, as types a and b of one non-referenced project, through
 * WellarexCloneDetector and checks the sets it reports as name:start-end ranges. The counter test
 * builds sets by hand to check which clones DuplicateLineCounter adds and how overlapping ranges
 * merge.
 */
using System.Collections.Generic;
using System.Linq;
using LorviTro;
using SourceModel;
using Xunit;

namespace LorviTro.Tests
{
    public class CloneTests
    {
        private static readonly SM_Namespace Local = new SM_Namespace(new SM_Project());
        private static readonly SM_Type A = new SM_Type("a", Local);
        private static readonly SM_Type B = new SM_Type("b", Local);
        private const string Original = "int a = 1;\nint b = 2;\nint c = 3;\nint d = 4;\nint e = 5;\nx();\ny();\n";
        /// <summary>
        /// Copy pushes Original's five int lines down by one behind z(); and changes only spaces,
        /// tabs and trailing blanks, so a:1-5 lines up with b:2-6.
        /// </summary>
        private const string Copy = "z();\nint  a = 1;\n\tint b = 2;\nint c  =  3;\n  int d = 4;\nint e = 5; \nw();\n";

        /// <summary>
        /// Feeds a before b through one detector that shares one hashindex by ref, as Program.Main
        /// does.
        /// </summary>
        private static List<CloneSet> Detect(int threshold, string textA, string textB)
        {
            WellarexCloneDetector detector = new WellarexCloneDetector(threshold);
            int hashindex = 0;
            detector.setData(A, textA, ref hashindex);
            detector.setData(B, textB, ref hashindex);
            return detector.getClones();
        }

        private static List<string> Ranges(CloneSet set)
        {
            List<string> ranges = new List<string>();
            foreach (Clone clone in set.clonesets)
            {
                if (clone != null)
                {
                    ranges.Add(clone.typeObj.Name + ":" + clone.StartLineNumber + "-" + clone.EndLineNumber);
                }
            }
            return ranges;
        }

        [Fact]
        public void FindsABlockCopiedWithOtherLayout()
        {
            List<CloneSet> sets = Detect(3, Original, Copy);

            Assert.Single(sets);
            Assert.Equal(new[] { "a:1-5", "b:2-6" }, Ranges(sets[0]));
        }

        [Fact]
        public void KeepsUnrelatedBlocksInSeparateSets()
        {
            // The X inserted in b pushes the later matches in b down by one line relative to a.
            List<CloneSet> sets = Detect(2, "A\nB\nC\nD\n", "A\nB\nX\nC\nD\n");

            Assert.Equal(new[] { "a:1-2 b:1-2", "a:3-4 b:4-5", "a:4-5 b:5-6" }, sets.Select(set => string.Join(" ", Ranges(set))));
        }

        [Fact]
        public void CountsTheLinesOfTheCopyOnly()
        {
            // The expected 5 is b:2-6 alone; a:1-5, listed first in its set, adds nothing.
            Assert.Equal(5, new DuplicateLineCounter().count(Detect(3, Original, Copy)));
        }

        [Fact]
        public void ThresholdOfOneFindsNothing()
        {
            // Expects no sets at all, even though five lines match.
            Assert.Empty(Detect(1, Original, Copy));
        }

        [Fact]
        public void CounterSkipsNullsAndReferencedClonesAndMergesOverlaps()
        {
            // A type in a project marked as referenced, so its 1-10 clone must add no lines.
            SM_Project referenced = new SM_Project();
            referenced.IsReferencedProject = true;
            SM_Type library = new SM_Type("lib", new SM_Namespace(referenced));
            CloneSet first = new CloneSet();
            first.clonesets.AddRange(new[] { null, new Clone(library, 1, 10), new Clone(A, 1, 3), new Clone(B, 3, 6), new Clone(B, 1, 4) });
            CloneSet second = new CloneSet();
            second.clonesets.AddRange(new[] { new Clone(A, 20, 22), new Clone(B, 5, 8) });

            // Only b's copies count: 3-6, 1-4 and 5-8 merge into 1-8.
            Assert.Equal(8, new DuplicateLineCounter().count(new List<CloneSet> { null, first, second }));

            // 2-9 wraps 4-5 and keeps its tail; 8-13 then bridges 2-9 and 12-14, so all merge into 2-14.
            CloneSet wrapping = new CloneSet();
            wrapping.clonesets.AddRange(new[] { new Clone(A, 1, 1), new Clone(B, 4, 5), new Clone(B, 12, 14), new Clone(B, 2, 9), new Clone(B, 8, 13) });
            // 13 counts each line of 2-14 once, both ends included.
            Assert.Equal(13, new DuplicateLineCounter().count(new List<CloneSet> { wrapping }));
        }
    }
}

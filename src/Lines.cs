/*
 * An inclusive range of line numbers whose bounds LineCounter widens in place when merging.
 */
namespace LorviTro
{
    class Lines
    {
        public Lines(int startLine, int endLine)
        {
            start = startLine;
            end = endLine;
        }
        public int start { get; set; }
        public int end { get; set; }
    }
}

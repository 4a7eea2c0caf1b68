/*
 * One detected copy of code: the type it lies in and its inclusive start and end line numbers,
 * counted from one.
 */
using SourceModel;

namespace LorviTro
{
    public class Clone
    {
        public SM_Type typeObj { get; set; }
        public int StartLineNumber { get; set; }
        public int EndLineNumber { get; set; }
        public Clone(SM_Type filename, int startlinenumber, int endlinenumber)
        {
            this.typeObj = filename;
            this.StartLineNumber = startlinenumber;
            this.EndLineNumber = endlinenumber;
        }
    }
}

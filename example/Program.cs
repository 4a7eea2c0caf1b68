/*
 * Reads a clone threshold from the first argument and treats each later argument as a file,
 * registering every file as a type named by its file name under one local project. All files pass
 * through one detector and one hashindex before getClones is called once. Each resulting set is
 * printed as name:start-end ranges, followed by the duplicated-line total.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LorviTro;
using SourceModel;

namespace Example
{
    /// <summary>
    /// Finds the clones among the given files and counts their duplicated lines.
    /// Usage: dotnet run --project example -- THRESHOLD FILE...
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            SM_Namespace nameSpace = new SM_Namespace(new SM_Project());
            WellarexCloneDetector detector = new WellarexCloneDetector(int.Parse(args[0]));
            // Passed by ref, so any change setData makes to it carries into the next file.
            int hashindex = 0;
            for (int i = 1; i < args.Length; i++)
            {
                SM_Type type = new SM_Type(Path.GetFileName(args[i]), nameSpace);
                detector.setData(type, File.ReadAllText(args[i]), ref hashindex);
            }
            List<CloneSet> sets = detector.getClones();
            for (int i = 0; i < sets.Count; i++)
            {
                string line = "set " + (i + 1) + ":";
                foreach (Clone clone in sets[i].clonesets)
                {
                    if (clone != null)
                    {
                        line += " " + clone.typeObj.Name + ":" + clone.StartLineNumber + "-" + clone.EndLineNumber;
                    }
                }
                Console.WriteLine(line);
            }
            Console.WriteLine("Duplicated lines: " + new DuplicateLineCounter().count(sets));
        }
    }
}

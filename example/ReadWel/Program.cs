using System;
using System.IO;

namespace EvnoMex
{
    class Program
    {
        // Usage: ReadWel <file.wel> <NoWellsMax>. Prints the messages that Read returns.
        static void Main(String[] args)
        {
            String sFullName = Path.GetFullPath(args[0]);
            MIKESHE_WEL_file WEL = new MIKESHE_WEL_file();
            Console.WriteLine(WEL.Read(Path.GetDirectoryName(sFullName), Path.GetFileName(sFullName), int.Parse(args[1])));
        }
    }
}

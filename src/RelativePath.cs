using System;
using System.IO;

namespace EvnoMex
{
    class RelativePath
    {
        public static String CombineRelativePathDHI(String sBasePath, String sPathDHI, Boolean OkKeepPipes)
        {
            // DHI writes file names as |.\pumping\pump.dfs0|: pipes around a path relative to the
            // folder of the file that names it, with backslashes.
            String s = sPathDHI.Trim().Trim('|').Replace('\\', Path.DirectorySeparatorChar);
            // An absolute path stays as it is.
            if (!Path.IsPathRooted(s)) s = Path.GetFullPath(Path.Combine(sBasePath, s));
            return OkKeepPipes ? "|" + s + "|" : s;
        }
    }
}

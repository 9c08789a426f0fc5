using System;
using System.IO;

namespace MIROLIX.Helpers
{
    public static class MIROLIX_GenHelper
    {
        /// <summary>
        /// Returns the path ending in the platform's directory separator; an empty path stays empty.
        /// </summary>
        public static string MakeDirEndInSlash(string sPath)
        {
            if (String.IsNullOrEmpty(sPath))
            {
                return "";
            }
            char cLast = sPath[sPath.Length - 1];
            if (cLast == Path.DirectorySeparatorChar || cLast == Path.AltDirectorySeparatorChar || cLast == '\\')
            {
                return sPath;
            }
            return sPath + Path.DirectorySeparatorChar;
        }
    }
}

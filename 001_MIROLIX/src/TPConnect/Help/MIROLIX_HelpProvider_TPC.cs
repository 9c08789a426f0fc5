using System.Windows.Forms;

using MIROLIX.Helpers;
using MIROLIX.Help;
using MIROLIX.TPConnect;

namespace MIROLIX.TPConnect.Help
{
    public class MIROLIX_HelpProvider_TPC : MIROLIX_HelpProvider
    {
        /// <summary>
        /// The help file's name; it is looked for in the program's folder, whatever the working
        /// directory.
        /// </summary>
        const string FILE_TPC_HELP = "TPConnect_UserGuide.chm";

        public MIROLIX_HelpProvider_TPC()
        {
            HelpNamespace = MIROLIX_GenHelper.MakeDirEndInSlash(System.IO.Path.GetDirectoryName(Application.ExecutablePath)) + FILE_TPC_HELP;
        }
    }
}

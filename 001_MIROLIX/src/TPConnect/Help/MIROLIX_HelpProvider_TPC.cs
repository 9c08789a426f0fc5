using System.Windows.Forms;

using MIROLIX.Helpers;
using MIROLIX.Help;
using MIROLIX.TPConnect;

namespace MIROLIX.TPConnect.Help
{
    public class MIROLIX_HelpProvider_TPC : MIROLIX_HelpProvider
    {
        /// <summary>
        /// Relative file name, so the help system resolves it against its own search rules rather
        /// than a fixed install folder.
        /// </summary>
        const string FILE_TPC_HELP = "TPConnect_UserGuide.chm";

        public MIROLIX_HelpProvider_TPC()
        {
            HelpNamespace = FILE_TPC_HELP;
        }
    }
}

using System;
using System.Windows.Forms;

namespace MIROLIX.TPConnect.ManagementStudio
{
    static class Program
    {
        /// <summary>
        /// The main entry point: the main window builds the application object itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new frmMainContainer());
        }
    }
}

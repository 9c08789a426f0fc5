/*
 * Keeps only one tray monitor running per major version by using a named mutex. The first instance
 * builds the tray icon and runs a message loop with no form until Application.Exit is called. A
 * later instance finds the mutex taken, skips all of this and closes it.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.Win32;
using System.Threading;

namespace TPConnect_TrayMonitor
{
    static class Program
    {
        private static NotifyIcon m_pTrayIcon = null;
        private static ContextMenu m_pMenu = new ContextMenu();
        private static System.Timers.Timer m_pServiceStatusTimer = null;
        private static System.ServiceProcess.ServiceController m_pTPCServiceController = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main() {

            String sMutexName = TPCTrayMonitor.CSTrayMutexName;

            Mutex oneInstanceMutex = new Mutex(false, sMutexName);

            // A zero timeout makes the check return at once. For major version 3, the mutex name
            // is "ClearStream RFID 3 Service".
            if (oneInstanceMutex.WaitOne(0, false))
            {
                Application.EnableVisualStyles();

                TPCTrayMonitor.initializeTrayMonitor();
                Application.Run();
            }

            oneInstanceMutex.Close();
        }
    }
}

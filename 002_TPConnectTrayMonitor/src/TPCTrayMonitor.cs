/*
 * Shows the state of a Windows service as a tray icon and offers control over it from that icon's
 * context menu. One lazily created ServiceController is shared by every handler. A Forms timer
 * ticks every two seconds and refreshes that controller, then swaps the icon and tooltip between
 * running and stopped. Menu items start, stop or restart the service, or send it custom commands.
 * Exit stops the service, the timer and the icon in that order, which ends the message loop in
 * Program.Main. initializeTrayMonitor must run before Application.Run.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Drawing;
using Microsoft.Win32;
using System.Reflection;
using CS.OEM;

namespace TPConnect_TrayMonitor
{
    public static class TPCTrayMonitor
    {
        private static NotifyIcon m_pTrayIcon = null;
        private static ContextMenu m_pMenu = new ContextMenu();
        private static System.Windows.Forms.Timer m_pServiceStatusTimer = null;
        private static System.ServiceProcess.ServiceController m_pCSRFIDServiceController = null;

        /// <summary>
        /// Fallback service name, used when no versioned name is built.
        /// </summary>
        public static string SERVICE_NAME                  = "ClearStreamRFIDSyncService_3";

        /// <summary>
        /// The {0} placeholder in this format and the two below receives the assembly's major
        /// version number.
        /// </summary>
        public static string FMT_SERVICE_NAME              = "ClearStreamRFIDSyncService_{0}";
        public static string TRAY_LABEL                    = "ClearStream RFID 3 Sync Service";
        public static string FMT_MUTEX_NAME                = "ClearStream RFID {0} Service";
        public static string FMT_WINDOWSSERVICE_NAME       = "ClearStream RFID {0} Windows Service";

        public static string TRAY_LABEL_RUNNING            = "ClearStream RFID 3 Service Running.";
        public static string TRAY_LABEL_STOPPED            = "ClearStream RFID 3 Service Stopped.";

        #region ZENTENOR Core       
        /// <summary>
        /// Created on first access and cached for all later calls. Its Status value only changes
        /// when Refresh is called or a wait refreshes it, so callers that poll must call Refresh.
        /// </summary>
        public static ServiceController TPCServiceController
        {
            get
            {
                if ( m_pCSRFIDServiceController == null )
                {
                    String sServiceName = SERVICE_NAME;
                    try
                    {
                        var versionMajor = typeof(TPCTrayMonitor).Assembly.GetName().Version.Major;
                        sServiceName = String.Format(FMT_SERVICE_NAME, versionMajor);
                    }
                    catch(Exception ex)
                    {
                        sServiceName = SERVICE_NAME;
                    }

                    m_pCSRFIDServiceController = new System.ServiceProcess.ServiceController(SERVICE_NAME);
                }

                return m_pCSRFIDServiceController;
            }
        }
        #endregion

        #region ZENTENOR Core - Tray Service

        /// <summary>
        /// Built from the assembly's major version; major 3 gives "ClearStream RFID 3 Service". If
        /// reading the version throws, TRAY_LABEL is returned instead. Besides naming the mutex,
        /// this string also prefixes the tooltip and the exit prompt.
        /// </summary>
        public static string CSTrayMutexName
        {
            get
            {
                String csTrayMutexName = TRAY_LABEL;
                try
                {
                    var versionMajor = typeof(TPCTrayMonitor).Assembly.GetName().Version.Major;
                    csTrayMutexName = String.Format(FMT_MUTEX_NAME, versionMajor);
                }
                catch(Exception ex)
                {
                    csTrayMutexName = TRAY_LABEL;
                }

                return csTrayMutexName;
            }
        }

        /// <summary>
        /// The versioned format is overwritten by the OEM application name and major version,
        /// joined as "&lt;name&gt; &lt;version&gt; Windows Service". If anything throws, the
        /// unformatted format string is returned, placeholder included.
        /// </summary>
        public static string CSWindowsServiceName
        {
            get
            {
                String csWindowsServiceName = FMT_WINDOWSSERVICE_NAME;
                try
                {
                    var versionMajor = typeof(TPCTrayMonitor).Assembly.GetName().Version.Major;
                    csWindowsServiceName = String.Format(FMT_WINDOWSSERVICE_NAME, versionMajor);
                    string sAppName = "ClearStream RFID";
                    string sVersion = "3";
                    // OEM_Constants is disposable, so it is read inside a using block.
                    using(OEM_Constants oOEM = new OEM_Constants())
                    {
                        sAppName    = oOEM.Application_Name;
                        sVersion    = oOEM.Application_Version_Major;
                    }
                    csWindowsServiceName = sAppName + " " + sVersion + " Windows Service";
                }
                catch(Exception ex)
                {
                    csWindowsServiceName = FMT_WINDOWSSERVICE_NAME;
                }

                return csWindowsServiceName;
            }
        }

        /// <summary>
        /// The Forms timer only ticks once Application.Run has started the message loop.
        /// </summary>
        public static void initializeTrayMonitor() {
            _initSystemTrayIcon();

            // The interval is 2000 ms. Tick fires on the UI thread, the only one that may touch
            // the tray icon.
            m_pServiceStatusTimer = new System.Windows.Forms.Timer();
            m_pServiceStatusTimer.Interval = 2000;
            m_pServiceStatusTimer.Tick += new EventHandler(_checkTPCServiceStatus);
            m_pServiceStatusTimer.Enabled = true;
        }

        /// <summary>
        /// Acts only when the status is Stopped, so pending or paused states are left alone. Any
        /// exception, such as from a missing service, is swallowed without a message.
        /// </summary>
        public static void startService() {
            try {
                if ( TPCServiceController.Status == System.ServiceProcess.ServiceControllerStatus.Stopped ) {
                    TPCServiceController.Start();
                }
            } catch {
            }
        }

        /// <summary>
        /// Acts only when the status is Running. Failures are swallowed, just as in startService.
        /// </summary>
        public static void stopService() {
            try {
                if ( TPCServiceController.Status == System.ServiceProcess.ServiceControllerStatus.Running ) {
                    TPCServiceController.Stop();
                }
            }catch{
            }

        }

        /// <summary>
        /// WaitForStatus waits up to 5 seconds and throws on timeout; that exception is swallowed.
        /// If the service still is not Stopped, startService sees another status and starts
        /// nothing.
        /// </summary>
        public static void restartService() {
            stopService();
            try
            {
                TPCServiceController.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, new TimeSpan(0,0,5));
            }catch{}
            startService();
        }

        /// <summary>
        /// Builds a Readers submenu (Start All, Stop All), then Start Service, Stop Service,
        /// Restart and Exit. Items added as "-" become separator lines in the menu.
        /// </summary>
        private static void _initSystemTrayIcon() {
            m_pTrayIcon = new NotifyIcon();
            m_pTrayIcon.Icon        = TPConnect_TrayMonitor.Properties.Resources.TPC_Icon_16x16;

            m_pMenu = new ContextMenu();

            MenuItem pReaderMenuItem = new MenuItem("Readers");
            m_pMenu.MenuItems.Add(pReaderMenuItem);


            MenuItem pStartAllItem = new MenuItem("Start All");
            pStartAllItem.Click += new System.EventHandler(pStartAll_Click);
            pReaderMenuItem.MenuItems.Add(pStartAllItem);

            MenuItem pStopAllItem = new MenuItem("Stop All");
            pStopAllItem.Click += new System.EventHandler(pStopAll_Click);
            pReaderMenuItem.MenuItems.Add(pStopAllItem);

            m_pMenu.MenuItems.Add("-");

            MenuItem mStartMenuItem = new MenuItem("Start Service");
            mStartMenuItem.Click += new System.EventHandler(_handleStartItem_Click);
            m_pMenu.MenuItems.Add(mStartMenuItem);

            MenuItem mStopMenuItem = new MenuItem("Stop Service");
            mStopMenuItem.Click += new System.EventHandler(_handleStopItem_Click);
            m_pMenu.MenuItems.Add(mStopMenuItem);

            m_pMenu.MenuItems.Add("-");

            MenuItem mRestartMenuItem = new MenuItem("Restart");
            mRestartMenuItem.Click += new System.EventHandler(_handleRestartItem_Click);
            m_pMenu.MenuItems.Add(mRestartMenuItem);

            m_pMenu.MenuItems.Add("-");

            MenuItem mExitMenuItem = new MenuItem("Exit");
            mExitMenuItem.Click += new System.EventHandler(_handleExitItem_Click);
            m_pMenu.MenuItems.Add(mExitMenuItem);

            m_pTrayIcon.ContextMenu = m_pMenu;
            m_pTrayIcon.Text = TRAY_LABEL;
            m_pTrayIcon.Visible = true;
        }

        private static void pStopAll_Click(Object sender, EventArgs e)
        {
            // Custom command 129 is handled by the service; a stopped or missing service has no
            // readers running, so its refusal is swallowed.
            try {
                TPCServiceController.ExecuteCommand( 129 );
            } catch {
            }
        }

        /// <summary>
        /// Runs on the UI thread, so the menu blocks while it polls. It polls at most 1000 times,
        /// sleeping 1 ms and calling Refresh each time. Without Refresh, the cached Status would
        /// never become Running.
        /// </summary>
        private static void pStartAll_Click(Object sender, EventArgs e)
        {
            startService();
            int iCount = 0;
            while(TPCServiceController.Status != System.ServiceProcess.ServiceControllerStatus.Running)
            {
                if ( iCount == 1000)
                {
                    break;
                }
                System.Threading.Thread.Sleep(1);
                iCount++;
                TPCServiceController.Refresh();
            }
            // Reaching 1000 polls means the service did not report Running within the wait. The
            // user is warned, and command 128 is not sent.
            if ( iCount == 1000 )
            {
                MessageBox.Show("Failed to start readers. Please wait a moment and try again.","Error",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Unlike the other calls to the service here, this one has no try/catch around it.
            TPCServiceController.ExecuteCommand( 128 );
        }

        /// <summary>
        /// Text looks like "ClearStream RFID 3 Service - Running.". Any status other than Running
        /// or Stopped, such as StartPending, leaves the icon and text as they are until a later
        /// tick.
        /// </summary>
        private static void _checkTPCServiceStatus(object source, EventArgs e) {
            TPCServiceController.Refresh();
            if( TPCServiceController.Status == System.ServiceProcess.ServiceControllerStatus.Running ) {
                m_pTrayIcon.Text = CSTrayMutexName + " - Running.";
                m_pTrayIcon.Icon = TPConnect_TrayMonitor.Properties.Resources.TPC_TrayIcon_Running1;
            }else {
                if ( TPCServiceController.Status == System.ServiceProcess.ServiceControllerStatus.Stopped ) {
                    m_pTrayIcon.Text = CSTrayMutexName + " - Stopped.";
                    m_pTrayIcon.Icon = TPConnect_TrayMonitor.Properties.Resources.TPC_TrayIcon_NotRunning;
                    
                }
            }
            m_pServiceStatusTimer.Enabled = true;
        }

        private static void _handleStartItem_Click(object sender, EventArgs e)
        {
            startService();
        }

        private static void _handleStopItem_Click(object sender, EventArgs e) {
            stopService();
        }

        private static void _handleRestartItem_Click(object sender, EventArgs e) {
            restartService();
        }

        /// <summary>
        /// Answering No leaves everything running.
        /// </summary>
        private static void _handleExitItem_Click(object sender, EventArgs e)
        {
            string sPrompt = "Are you sure you want to exit " + CSTrayMutexName + "? This will also stop the " +  CSWindowsServiceName + ".";
            if (DialogResult.No == MessageBox.Show(sPrompt, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question)) { return; }
            // The timer is stopped before the icon is disposed, so no tick can touch a disposed
            // icon. Disposing the icon removes it from the tray. Application.Exit then ends the
            // loop in Program.Main, which closes the mutex.
            stopService();
            m_pServiceStatusTimer.Stop();
            m_pTrayIcon.Dispose();
            Application.Exit();
        }
        #endregion
    }
}

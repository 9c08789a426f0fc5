/*
 * Central application object for the desktop sync server tool. It builds and cross-wires the
 * preferences, event logger, license manager, sync manager, profile manager and RFID emulator on
 * first property access, and drives project open, save, import and export through file dialogs. It
 * also starts, stops and restarts both the in-process sync server and the Windows service. Several
 * getters read each other: EventLogger reads ApplicationPrefs, the SyncMgr setter reads
 * ProfileMgr, and the ProfileMgr setter reads SyncMgr back, so each backing field is assigned
 * before those cross-reads to keep the chains from recursing. Unsaved work is tracked through
 * ProfileMgr's two dirty flags, which are checked before a project is replaced, and a successful
 * save of a dirty project sets PendingServiceChanges so showRestartDialog can offer a restart.
 */
using System;
using MIROLIX.Lib;
using System.Security.Cryptography;
using System.Windows.Forms;
using MIROLIX.TPConnect.Help;
using MIROLIX.Device.Rfid;

using System.ComponentModel;
using MIROLIX.IO;
using MIROLIX.TracerPlus.IO;
using MIROLIX.Helpers;
using MIROLIX.Data;
using System.Net;
using System.Reflection;
using MIROLIX.Net;
using System.Threading;
using System.Globalization;

using MIROLIX.TPConnect.ManagementStudio;
using System.Drawing;

using System.Xml;

// OEM Modification
using CS.OEM;
using TPConnect_TrayMonitor;

namespace MIROLIX.TPConnect
{
    /// <summary>
    /// Extends the shared application base and implements INotifyPropertyChanged, so bound UI can
    /// follow ProfileMgr and ProfileMgrContainsProfiles through FirePropertyChanged.
    /// </summary>
    public class MIROLIX_Application_TPC : MIROLIX.Lib.MIROLIX_Application, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public const string XML_ATTRIB_VERSION = "version";

        //--------------------------
        // XML Nodes
        //--------------------------
        private const string XML_NODE_CLIENTS = "clients";
        private const string XML_NODE_CLIENT = "client";

        private const string XML_ATTRIB_PDAID = "pdaid";
        private const string XML_ATTRIB_NICKNAME = "clientname";
        private const string XML_ATTRIB_DEFAULT_MODE = "mode";
        private const int MAX_RECENTPROJECTS = 5;

        /// <summary>
        /// Raises PropertyChanged for the given name when anyone is subscribed. An exception thrown
        /// by a subscriber is logged, not rethrown. Because multicast delegates stop at the first
        /// throwing handler, subscribers after that one are not called for this notification.
        /// </summary>
        public void FirePropertyChanged(string sPropertyName)
        {
            try
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
                }
            }
            catch (Exception e)
            {
                EventLogger.logException(e);
            }
        }        
        
        // Help Constants - Just in case need has been run across.
        public const string HELP_CHM_SUBFOLDER = "Help";
        
        // OEM Modification.
        public const string HELP_CHM_FILENAME = "TPConnect_UserGuide.chm";        

        private TPC_AppPrefs m_pAppPrefs = null;
        /// <summary>
        /// Lazily built preferences object shared by the whole application. Almost every other lazy
        /// member reads from it (paths, ports, timeouts, encryption and filter settings), so it is
        /// usually the first thing created.
        /// </summary>
        public TPC_AppPrefs ApplicationPrefs 
        {
            get
            {
                if (m_pAppPrefs == null)
                {
                    // MainForm is captured at the moment of first access. With the parameterless
                    // constructor it is still null here; with the Form constructor it is already
                    // set.
                    m_pAppPrefs = new TPC_AppPrefs(MainForm);
                    // m_pAppPrefs is assigned before EventLogger is read. The EventLogger getter
                    // reads ApplicationPrefs.AppSystemPath when it has no logger yet, and with the
                    // field already set that nested call returns this same instance instead of
                    // building a second one.
                    m_pAppPrefs.EventLogger = this.EventLogger;
                    m_pAppPrefs.PropertyChanged -= new PropertyChangedEventHandler(_handleAppPrefs_PropertyChanged);
                    m_pAppPrefs.PropertyChanged += new PropertyChangedEventHandler(_handleAppPrefs_PropertyChanged);

                    try
                    {
                        // Only the major part of the executing assembly's version is stored.
                        // saveApplicationSettings uses it in the settings file name. If reading it
                        // throws, CurrentVersion keeps whatever value TPC_AppPrefs started with.
                        m_pAppPrefs.CurrentVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
                    }
                    catch (Exception)
                    {
                    }
                    
                }
                return m_pAppPrefs;
            }
        }

        /// <summary>
        /// Only a CommReadTimeout change is pushed to the running server straight away. Other
        /// preference changes reach the server through startServer or _initApplication, or through
        /// the restart prompt. Reading SyncMgr here creates the sync manager if it does not exist
        /// yet.
        /// </summary>
        private void _handleAppPrefs_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("CommReadTimeout"))
            {
                if ((SyncMgr != null) && (SyncMgr.TPConnectServer != null))
                {
                    this.SyncMgr.TPConnectServer.CommReadTimeout = ApplicationPrefs.CommReadTimeout;
                }
            }
        }
        
        private MIROLIX_SyncMgr_TPC m_pSyncMgr = null;
        /// <summary>
        /// Lazily creates the sync manager. The assignment goes through the setter, so logger,
        /// profile manager, license and name are wired first. The getter then copies encryption and
        /// command-message settings from the preferences and registers the instance with the list
        /// controller, in trial mode unless the TPConnect license is present.
        /// </summary>
        public MIROLIX_SyncMgr_TPC SyncMgr
        {
            get
            {
                if (m_pSyncMgr == null)
                {
                    SyncMgr = new MIROLIX_SyncMgr_TPC();
                    SyncMgr.EncryptData = this.ApplicationPrefs.EncryptData;
                    SyncMgr.AcceptCommandMessages = this.ApplicationPrefs.AcceptCommandMessages;

                    // Trial mode is the inverse of Licensed_TPConnect at creation time.
                    // _handlePropertyChanged_LicenseMgr recomputes it when the registration code
                    // changes.
                    SyncMgrListController.TrialMode = !this.LicenseMgr.Licensed_TPConnect;
                    SyncMgrListController.LicenseMgr = this.LicenseMgr;
                    SyncMgrListController.addSyncMgr(SyncMgr);
                }
                return m_pSyncMgr;
            }
            // value must be non-null, since its members are set right away. Assigning also pulls
            // in ProfileMgr, which may create the profile manager and point it back at this sync
            // manager.
            set
            {
                // The field is set before ProfileMgr is read. The ProfileMgr setter reads SyncMgr,
                // and with the field already set that read returns this instance instead of
                // entering the getter's creation branch again.
                m_pSyncMgr = value;

                // Set the event logger for the SyncMgr if set.
                m_pSyncMgr.EventLogger = this.EventLogger;
                m_pSyncMgr.ProfileMgr = this.ProfileMgr;
                m_pSyncMgr.LicenseMgr = this.LicenseMgr;
                // OEM Modification.
                string sAppName = "ObnoLor RFID";
                using (OEM_Constants pOEM = new OEM_Constants())
                {
                    sAppName = pOEM.Application_Name;
                }
                // The display name is the OEM application name plus a suffix. For example, an
                // Application_Name of "X" gives "X Application". The literal assigned above is
                // always replaced by the OEM value.
                m_pSyncMgr.Name = sAppName + " Application";
            }
        }
        
        private MIROLIX_SyncMgr_TPC_Controller m_pSyncMgrListController = null;
        /// <summary>
        /// Lazily created controller that holds the registered sync managers and their trial and
        /// license state. It shares this application's event logger.
        /// </summary>
        public MIROLIX_SyncMgr_TPC_Controller SyncMgrListController
        {
            get 
            {
                if ((m_pSyncMgrListController == null))
                {
                    m_pSyncMgrListController = new MIROLIX_SyncMgr_TPC_Controller();
                    m_pSyncMgrListController.EventLogger = this.EventLogger;
                }
                return m_pSyncMgrListController; 
            }
        }        
        
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr;
        /// <summary>
        /// The profile manager holds the open project. Both the getter and the setter wire it to
        /// the logger, sync manager, data provider filters, collection changes and device start and
        /// stop events. A new project is loaded by clearing the field or assigning a new instance,
        /// and the next access runs this wiring again.
        /// </summary>
        public MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get
            {
                if (m_pProfileMgr == null)
                {
                    // Assigning through the setter, not the field, so a freshly created manager
                    // gets the same wiring as one assigned from outside.
                    ProfileMgr = new MIROLIX_SyncProfileMgr_TP();
                }
                return m_pProfileMgr;
            }
            set
            {
                m_pProfileMgr = value;

                m_pProfileMgr.EventLogger = this.EventLogger;                
                // Reading SyncMgr here can create the sync manager, whose setter reads ProfileMgr.
                // m_pProfileMgr is already set, so that read returns this instance.
                m_pProfileMgr.SyncMgr = SyncMgr;
                m_pProfileMgr.DataProviderFilters = ApplicationPrefs.DataProviderFilters;
                m_pProfileMgr.CollectionChanged -= new System.ComponentModel.CollectionChangeEventHandler(_handleSyncProfileMgr_CollectionChanged);
                m_pProfileMgr.CollectionChanged += new System.ComponentModel.CollectionChangeEventHandler(_handleSyncProfileMgr_CollectionChanged);
                
                //-----------------
                // 8/13/08
                //-----------------
                // Moved this inside here so it is the only time we subscribe to managedevices
                // Think this prevents memory leaks with multiple subscriptions for this app.
                m_pProfileMgr.DeviceMgr.DeviceStartedStopped -= new DeviceStartStopEventHandler(_handleDevicesStartedStopped);
                m_pProfileMgr.DeviceMgr.DeviceStartedStopped += new DeviceStartStopEventHandler(_handleDevicesStartedStopped);
                
                // ProfileMgrContainsProfiles is raised as well, because a replaced manager may
                // have a different profile count than the old one.
                FirePropertyChanged("ProfileMgr");
                FirePropertyChanged("ProfileMgrContainsProfiles");
            }
        }

        private frmRfidEmulator m_Emulator = null;

        /// <summary>
        /// Lazily creates the emulator window and registers it as the profile manager's emulated
        /// environment. It loads the previous emulator layout from
        /// ProfileMgr.EmulatorFilenameWithPath when that file exists. File.Exists returns false for
        /// a null or empty path, so a project without an emulator file starts empty.
        /// </summary>
        public frmRfidEmulator RfidEmulator
        {
            get
            {
                if (m_Emulator == null)
                {
                    // Make new emulator and init it.
                    m_Emulator = new frmRfidEmulator();
                    // The profile manager gets the form before it is loaded, so emulated readers
                    // can find the environment as soon as the form is shown.
                    ProfileMgr.EmulatedEnvironment = m_Emulator;

                    m_Emulator.Filename = ProfileMgr.EmulatorFilenameWithPath;
                    if (System.IO.File.Exists(m_Emulator.Filename))
                    {
                        m_Emulator.fromXml(m_Emulator.Filename);
                    }
                    m_Emulator.FormClosed -= new FormClosedEventHandler(_handleEmulator_FormClosed);
                    m_Emulator.FormClosed += new FormClosedEventHandler(_handleEmulator_FormClosed);
                }
                return m_Emulator;
            }
        }

        /// <summary>
        /// Handle the form closing, want to nullify it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _handleEmulator_FormClosed(object sender, FormClosedEventArgs e)
        {
            // If this was initiated from profile manager, just return.
            if (ProfileMgr == null)
            {
                return;
            }

            // Near impossible situation where the profile doesn't already have the emulator path set, as when the
            // profile was initialzed it would have happened. However, there might something with it referring to a file
            // and this handler being created. Then a new file might be used, so we want to be updating the profile to know
            // about changes.           
            ProfileMgr.EmulatorFilenameWithPath = m_Emulator.Filename;

            // Not bad to do instead is to at least let the stop happen ourselves.
            if (ProfileMgr.DeviceMgr != null)
            {
                // Closing the emulator stops every emulated reader first, so no reader keeps
                // running against a window that is gone.
                ProfileMgr.DeviceMgr.stopAll_EmulatedReaders();
                // After this unsubscribe, device start and stop events from this DeviceMgr no
                // longer reach the registration reminder until the ProfileMgr setter runs again.
                ProfileMgr.DeviceMgr.DeviceStartedStopped -= new DeviceStartStopEventHandler(_handleDevicesStartedStopped);
            }
            
            // Clearing the field makes the next RfidEmulator access build a fresh form. The
            // profile manager is told that no emulated environment exists.
            m_Emulator = null;
            ProfileMgr.EmulatedEnvironment = m_Emulator;
        }                

        /// <summary>
        /// Reads the backing field, not the property, so asking this never creates a profile
        /// manager. It returns false when there is no manager, no profile list, or an empty list.
        /// </summary>
        public bool ProfileMgrContainsProfiles
        {
            get
            {
                if (m_pProfileMgr == null)
                {
                    return false;
                }
                if ((m_pProfileMgr.Profiles != null) && (m_pProfileMgr.Profiles.Count > 0))
                {                    
                    return true;
                }
                return false;
            }
        }

        private MIROLIX_LicenseMgr_TPConnect m_pLicenseMgr = null;
        /// <summary>
        /// Lazily creates the license manager and loads its state from "registration_pc_3.tcs" in
        /// the application system folder. saveApplicationSettings writes it back only when
        /// DataChanged is set.
        /// </summary>
        public MIROLIX_LicenseMgr_TPConnect LicenseMgr
        {
            get
            {
                if (m_pLicenseMgr == null)
                {
                    // The field is set and the handler attached before fromXml runs, so a
                    // registration change raised during loading can reach
                    // _handlePropertyChanged_LicenseMgr, which reads LicenseMgr back without
                    // creating a second instance.
                    m_pLicenseMgr = new MIROLIX_LicenseMgr_TPConnect();
                    m_pLicenseMgr.PropertyChanged += new PropertyChangedEventHandler(_handlePropertyChanged_LicenseMgr);                    
                    m_pLicenseMgr.XmlFilePath = ApplicationPrefs.AppSystemPath;
                    m_pLicenseMgr.XmlFilename = "registration_pc_3.tcs";
                    m_pLicenseMgr.fromXml();
                }
                return m_pLicenseMgr;
            }
        }

        private MIROLIX.Helpers.MIROLIX_EventLogger m_pEventLogger = null;
        /// <summary>
        /// Event logger used to write to application log
        /// </summary>
        /// 
        public MIROLIX_EventLogger EventLogger
        {
            get
            {
                if (m_pEventLogger == null)
                {
                    // A logger made here writes into the application system folder, which is why
                    // ApplicationPrefs must be reachable before the first log call.
                    m_pEventLogger = new MIROLIX_EventLogger();
                    m_pEventLogger.LogFilepath = ApplicationPrefs.AppSystemPath;
                }
                return m_pEventLogger;
            }
            set
            {
                m_pEventLogger = value;
            }
        }

        //-------------------------------------------      
        #region Properties
        //-------------------------------------------
        private System.Drawing.Color m_clrAppBackColor = SystemColors.Control;
        public System.Drawing.Color ApplicationBackColor
        {
            get { return m_clrAppBackColor; }
            set { m_clrAppBackColor = value; }
        }

        /// <summary>
        /// Maps the server state to display text: Running gives "Running.", Stopped gives "Not
        /// Running." and Paused gives "Paused.". Any other state gives an empty string. SyncMgr,
        /// TPConnectServer and ServerStatus are read without null checks on the last two.
        /// </summary>
        public string ServerStatus
        {
            get
            {
                if (this.SyncMgr == null)
                {
                    return "";
                }

                if (SyncMgr.TPConnectServer.ServerStatus.ServerState == eMIROLIX_ServerState.SyncServerState_Running)
                {
                    return "Running.";
                }
                else if (SyncMgr.TPConnectServer.ServerStatus.ServerState == eMIROLIX_ServerState.SyncServerState_Stopped)
                {
                    return "Not Running.";
                }
                else if (SyncMgr.TPConnectServer.ServerStatus.ServerState == eMIROLIX_ServerState.SyncServerState_Paused)
                {
                    return "Paused.";
                }
                return "";
            }
        }

        private string m_sBlowfishCipherKey;
        /// <summary>
        /// The Blowfish Cipher (Key) used to encrypt and decrypt information.
        /// </summary>
        public string Blowfish_Cipher_Key
        {
            get
            {
                return m_sBlowfishCipherKey;
            }
            set
            {
                m_sBlowfishCipherKey = value;
            }
        }

         /// <summary>
        /// Indicates if the instance of PPM is from OEM or not.
        /// </summary>
        /// Added Bug fix Ticket #454 July 7 2011                
        private bool m_bIsOEM = false;
        public bool IsOEM
        {
            get
            {
                return m_bIsOEM;
            }
            set
            {
                m_bIsOEM = value;
            }
        }
        
        private Form m_pMainForm;
        /// <summary>
        /// Reference to the main application form (frmMainContainer).
        /// Necessary for licensing.
        /// </summary>
        public Form MainForm
        {
            get
            {
                return m_pMainForm;
            }
            set
            {
                m_pMainForm = value;
            }
        }

        private string m_sAppName;

        private string m_sSystemsFilePath;

        private string m_sAppSystemInfoPath;

        private BindingList<MIROLIX_DataProvider> m_aDataProviders;


        private MIROLIX_HelpProvider_TPC m_pHelpProvider = null;
        /// <summary>
        /// Lazily creates the help provider and points its namespace at a compiled help file in a
        /// Help folder beside the executable. The file name comes from the OEM constants and
        /// replaces HELP_CHM_FILENAME.
        /// </summary>
        public MIROLIX_HelpProvider_TPC App_HelpProvider
        {
            get
            {
                if (m_pHelpProvider == null)
                {
                    App_HelpProvider = new MIROLIX_HelpProvider_TPC();
                    
                    // Example: an executable at C:\App\Tool.exe gives "C:\App\", then
                    // "C:\App\Help\", then the OEM help file name appended to that.
                    string sPath = MIROLIX_GenHelper.MakeDirEndInSlash(System.IO.Path.GetDirectoryName(Application.ExecutablePath));
                    sPath += MIROLIX_GenHelper.MakeDirEndInSlash(HELP_CHM_SUBFOLDER);

                    // OEM Modification - Below.
                    string sHelpFileName = HELP_CHM_FILENAME;
                    using (OEM_Constants pOEM = new OEM_Constants())
                    {
                        sHelpFileName = pOEM.Help_CHMFileName;
                    } 

                    m_pHelpProvider.HelpNamespace = sPath + sHelpFileName; 
                }
                return m_pHelpProvider;
            }
            set
            {
                m_pHelpProvider = value;
            }
        }

        private bool m_bShowToolTip = false;
        public bool ShowToolTip
        {
            get
            {
                return m_bShowToolTip;
            }
            set
            {
                m_bShowToolTip = value;
            }
        }

        private ToolTip m_pAppToolTip;
        /// <summary>
        /// Shared balloon tooltip, created inactive. setAppToolTipActive turns it on or off for
        /// every control using it. All delays are 1 ms so tips appear almost at once, and a tip
        /// stays visible for 7000 ms, that is seven seconds.
        /// </summary>
        public ToolTip ApplicationToolTip
        {
            get
            {
                if (m_pAppToolTip == null)
                {
                    m_pAppToolTip = new ToolTip();
                    m_pAppToolTip.Active = false;
                    m_pAppToolTip.IsBalloon = true;
                    m_pAppToolTip.AutomaticDelay = 1;
                    m_pAppToolTip.ReshowDelay = 1;
                    m_pAppToolTip.InitialDelay = 1;
                    m_pAppToolTip.AutoPopDelay = 7000;                    
                }
                return m_pAppToolTip;
            }
        }

        private string m_sCurrentCulture = "";
        private CultureInfo m_ciCurrentCulture = null;
        public string CurrentCulture
        {
            set
            {
                if (m_ciCurrentCulture == null)
                {
                    // The culture is cached on the first set only; each set applies its own
                    // culture, and an invalid name throws.
                    m_ciCurrentCulture = new CultureInfo(value);
                }

                CultureInfo pci = new CultureInfo(value);
                // Only the calling thread's formatting and UI cultures change. Other threads, such
                // as timer callbacks, keep their own culture.
                Thread.CurrentThread.CurrentCulture = pci;
                Thread.CurrentThread.CurrentUICulture = pci;

            }
        }

        /// <summary>
        /// Reminder timer, created on the first device start or stop while the product is
        /// unlicensed or in trial mode.
        /// </summary>
        private System.Timers.Timer m_pRegistrationCodeNag = null;

        #endregion  // End of Properties region.                                

        #region Constructor / Destructor

        /// <summary>
        /// MainForm is set before anything else, so the first ApplicationPrefs access receives the
        /// real main window.
        /// </summary>
        public MIROLIX_Application_TPC(Form frmMainAppForm)
        {            
            this.MainForm = frmMainAppForm;
            
            // Set application values
            _setApplicationRegistryInfo();
        }

        /// <summary>
        /// Builds the logger directly before reading ApplicationPrefs. The ApplicationPrefs getter
        /// reads EventLogger, and an existing logger there stops the two getters from building each
        /// other twice. The logging level starts at Low until openApplicationSettings applies the
        /// saved level.
        /// </summary>
        public MIROLIX_Application_TPC()
        {
            m_pEventLogger = new MIROLIX_EventLogger();
            EventLogger.LogFilepath = ApplicationPrefs.AppSystemPath;
            EventLogger.LoggingLevel = eMIROLIX_SSLoggingLevel.SSLoggingLevel_Low;
            // Set application values
            _setApplicationRegistryInfo();
        }
        #endregion // End of Constructor / Destructor region.        

        //-------------------------------------------

        #region Event Handlers
        
        private void _handleSyncProfileMgr_CollectionChanged(object sender, System.ComponentModel.CollectionChangeEventArgs e)
        {
            // Any add or remove of a profile may change whether the project has profiles, so bound
            // UI is told to re-read ProfileMgrContainsProfiles.
            FirePropertyChanged("ProfileMgrContainsProfiles");
        }

        /// <summary>
        /// Drives the registration reminder. A licensed installation that is not in trial mode
        /// returns at once. Otherwise a device start begins the 10-minute countdown if it is not
        /// already running, and any device stop stops it.
        /// </summary>
        private void _handleDevicesStartedStopped(object sender, bool bStarted)
        {
            if ((LicenseMgr.Licensed_TPConnect) &&
                (!LicenseMgr.TrialMode))
            {
                return;                
            }

            if (m_pRegistrationCodeNag == null)
            {
                // 10 * 60 * 1000 = 600000 ms, which is ten minutes. System.Timers.Timer repeats by
                // default, so the reminder fires every ten minutes while devices keep running.
                m_pRegistrationCodeNag = new System.Timers.Timer(10 * 60 * 1000);                       
                m_pRegistrationCodeNag.Elapsed -= new System.Timers.ElapsedEventHandler(_handleRegNag);
                m_pRegistrationCodeNag.Elapsed += new System.Timers.ElapsedEventHandler(_handleRegNag);

            }

            // Example: a start at minute 0 and a stop at minute 4 means no reminder. A later start
            // begins a fresh ten minutes, because Stop discards the elapsed time.
            if ((bStarted) && (!m_pRegistrationCodeNag.Enabled))
            {   // Start the timer
                m_pRegistrationCodeNag.Start();
            }
            else if (!bStarted)
            {   
                // Reset.
                m_pRegistrationCodeNag.Stop();
            }
        }

        /// <summary>
        /// Raised on a thread-pool thread by System.Timers.Timer. It stops all profiles and then
        /// shows the registration dialog modally, so syncing stays stopped until the dialog closes
        /// and devices are started again.
        /// </summary>
        private void _handleRegNag(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.ProfileMgr != null)
            {
                this.ProfileMgr.stopAll();
            }

            frmRegistration pRegDlg = new frmRegistration();

            pRegDlg.MIROLIXApplication = this;
            pRegDlg.initForm(1);

            pRegDlg.ShowDialog();
        }

        #endregion

        private void _initApplication()
        {
            // Initialize - For now the server can only listen on any.
            SyncMgr.TPConnectServer.HostAddress = IPAddress.Any;
            // Copies the port, timeout, logger, encryption and command settings from the
            // preferences into the server. These are the same values startServer applies, so a
            // later start uses the current preferences even if they changed in between.
            SyncMgr.TPConnectServer.HostPort = ApplicationPrefs.SyncServerPort;
            SyncMgr.TPConnectServer.CommReadTimeout = ApplicationPrefs.CommReadTimeout;
            SyncMgr.TPConnectServer.EventLogger = this.EventLogger;
            SyncMgr.TPConnectServer.EncryptData = this.ApplicationPrefs.EncryptData;
            SyncMgr.TPConnectServer.AcceptCommandMessages = ApplicationPrefs.AcceptCommandMessages;
            SyncMgr.TPConnectServer.EventLogger.LoggingLevel = EventLogger.LoggingLevel;
            // The server starts automatically only when the preferences ask for it. Otherwise it
            // stays configured but stopped until startServer is called.
            if (ApplicationPrefs.StartServerOnAppStart)
            {
                startServer();
            }
        }

        public void initApplication()
        {
            _initApplication();
        }

        public string getApplicationVersionAsString()
        {
            // Returns all four version parts of the assembly that declares the runtime type, which
            // differs from the executing assembly if a subclass lives elsewhere.
            return Assembly.GetAssembly(this.GetType()).GetName().Version.ToString();
        }

        //-----------------
        // Clean Up Code
        //-----------------        
        #region Clean Up Code
        
        public void shutDown()
        {
            // Application.Exit closes the message loops. Settings are persisted in OnAppExit, not
            // here.
            Application.Exit();
        }

        #endregion  // End of clean up code region.
        //-------------

        #region Member functions

        //---------------------------      
        // Start Service / Server code
        //---------------------------      
        #region Service / Server code
        
        public void startServer()
        {
            // The server is reconfigured from the preferences on every start, so changes to the
            // port, timeout or encryption take effect on the next start or restart.
            try
            {                
                // Initialize - For now the server can only listen on any.
                SyncMgr.TPConnectServer.HostAddress = IPAddress.Any;
                SyncMgr.TPConnectServer.HostPort = ApplicationPrefs.SyncServerPort;
                SyncMgr.TPConnectServer.CommReadTimeout = ApplicationPrefs.CommReadTimeout;
                SyncMgr.TPConnectServer.EventLogger = this.EventLogger;                
                SyncMgr.TPConnectServer.EncryptData = ApplicationPrefs.EncryptData;
                SyncMgr.TPConnectServer.AcceptCommandMessages = ApplicationPrefs.AcceptCommandMessages;
                SyncMgr.TPConnectServer.EventLogger.LoggingLevel = EventLogger.LoggingLevel;
                // A failure to start, such as a port already in use, is logged and not rethrown,
                // so callers cannot tell success from failure by an exception.
                SyncMgr.TPConnectServer.startServer();
            }
            catch (Exception ex)
            {
                EventLogger.logException(ex);
            }
            finally
            {
                // The pending-server flag is cleared even when the start failed, because the
                // finally block always runs.
                ApplicationPrefs.PendingServerChanges = false;
            }
        }        

        public void stopServer()
        {
            if (SyncMgr.TPConnectServer != null)
            {
                SyncMgr.TPConnectServer.stopServer();
            }
        }

        /// <summary>
        /// The server is stopped before it is started, so it can rebind the configured port with
        /// the new settings.
        /// </summary>
        public void restartServer()
        {
            stopServer();
            startServer();            
        }
 
        public void startService()
        {
            // Bug #415 This was throwing an exception which wasn't 
            // caught so it got eaten. This meant startService returned without doing anything
            try 
            { 
                // Any exception from starting the service is swallowed, and the pending-service
                // flag is cleared in every case.
                TPCTrayMonitor.startService();
            }
            //If the service didn't start the we get an Invalid Argument exception type and we need to catch it.
            catch{}
           
            finally
            { ApplicationPrefs.PendingServiceChanges = false;}
        }

        public void stopService()
        {
            // Unlike startService, exceptions from stopping the service reach the caller.
            TPCTrayMonitor.stopService();
        }

        public void restartService()
        {
            TPCTrayMonitor.restartService();
            // The flag is cleared only when restartService returns normally. A thrown exception
            // leaves it set and goes to the caller.
            ApplicationPrefs.PendingServiceChanges = false;
        }


        #endregion   // End of internal service / server creation region.
        //---------------------------
        public void setAppToolTipActive(bool bValue)
        {
            // Activates or deactivates the shared tooltip for every control that uses it.
            ApplicationToolTip.Active = bValue;
        }

        /// <summary>
        /// Asks for a project file name and writes the project there. If the chosen file already
        /// exists, its folder becomes the working directory. Otherwise a new subfolder named after
        /// the file is used, and the project file goes inside it.
        /// </summary>
        public void saveAsProject()
        {
            if (ProfileMgr == null)
            {
                MessageBox.Show("There is no active project to save.");
                return;
            }

            SaveFileDialog dlgOpenProject = new SaveFileDialog();            
            dlgOpenProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;            
            dlgOpenProject.AddExtension = true;
            // OEM Change - Getting Project Save Dialog Filter from OEM file.
            string sProjectSaveDialogFilter = "ObnoLor RFID Project Files (*.tcproj)|*.tcproj";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectSaveDialogFilter = pOEM.ProjectSaveDialogFilter;
            } 
            dlgOpenProject.Filter = sProjectSaveDialogFilter;
            dlgOpenProject.DefaultExt = ".tcproj";

            // A cancelled dialog changes nothing and saves nothing.
            if (dlgOpenProject.ShowDialog() == DialogResult.OK)
            {                               
                string sPath = System.IO.Path.GetDirectoryName(dlgOpenProject.FileName);
                string sFilename = System.IO.Path.GetFileNameWithoutExtension(dlgOpenProject.FileName);

                if (System.IO.File.Exists(dlgOpenProject.FileName))
                {  

                    ProfileMgr.WorkingDirectory = sPath;
                }
                else
                {  // Must not want to overwrite an existing one but make a new folder so save the project and 
                    // Example: choosing C:\Proj\Site.tcproj, which does not exist, gives the
                    // working directory "C:\Proj\Site\" and the file "C:\Proj\Site\Site.tcproj".
                    ProfileMgr.WorkingDirectory = MIROLIX_GenHelper.MakeDirEndInSlash(MIROLIX_GenHelper.MakeDirEndInSlash(sPath) + sFilename);
                }

                // The file name is rebuilt from the working directory, the bare file name and the
                // extension, so the path typed in the dialog is not used as it stands.
                string sFullpath = ProfileMgr.WorkingDirectory + sFilename + ".tcproj";
                _saveProfileMgrToXml(sFullpath);                                       
            }
        }

        /// <summary>
        /// Exports a project or profile as a .tce file.
        /// </summary>
        public void exportAsProject()
        {
            // Same folder rule as saveAsProject, but for an export file. In the new-folder case
            // the folder is created here before exporting.
            if (ProfileMgr == null)
            {
                MessageBox.Show("There is no active project to export.");
                return;
            }

            SaveFileDialog dlgOpenProject = new SaveFileDialog();
            dlgOpenProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;                        
            dlgOpenProject.AddExtension = true;
            // OEM Change - Getting Project Export Dialog Filter from OEM File.
            string sProjectExportDialogFilter = "ObnoLor RFID Export Files (*.tce)|*.tce";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectExportDialogFilter = pOEM.ProjectExportDialogFilter;
            } 
            dlgOpenProject.Filter = sProjectExportDialogFilter;
            dlgOpenProject.DefaultExt = ".tce";

            if (dlgOpenProject.ShowDialog() == DialogResult.OK)
            {
                string sPath = System.IO.Path.GetDirectoryName(dlgOpenProject.FileName);
                string sFilename = System.IO.Path.GetFileNameWithoutExtension(dlgOpenProject.FileName);

                if (System.IO.File.Exists(dlgOpenProject.FileName))
                {
                    ProfileMgr.WorkingDirectory = sPath;                    
                }
                else
                {   // Create a new folder for the project if the user doesn't select a folder that is 
                    // already existing.
                    ProfileMgr.WorkingDirectory = MIROLIX_GenHelper.MakeDirEndInSlash(MIROLIX_GenHelper.MakeDirEndInSlash(sPath) + sFilename);
                    // Creating the folder first lets XmlWriter.Create in exportCurrentProject open
                    // the file inside it.
                    System.IO.Directory.CreateDirectory(ProfileMgr.WorkingDirectory);
                }

                // The path is set here, so exportCurrentProject writes it without its own dialog.
                ProfileMgr.ExportFilenameWithPath = ProfileMgr.WorkingDirectory + sFilename + ".tce";
                // Passing false skips exportCurrentProject's own dialog, so the file name set
                // above is used as it stands.
                this.exportCurrentProject(false);
            }
        }
                
        /// <summary>
        /// Shows the open dialog and loads the chosen project through the string overload. It
        /// returns false when the dialog is cancelled, when the current project may not be closed,
        /// or when the path is empty.
        /// </summary>
        public bool openExistingProject()
        {
            OpenFileDialog dlgOpenProject = new OpenFileDialog();            
            dlgOpenProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;                        
            dlgOpenProject.AddExtension = true;
            // OEM Change - Getting Project Save Dialog Filter from OEM file.
            string sProjectSaveDialogFilter = "ObnoLor RFID Project Files (*.tcproj)|*.tcproj";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectSaveDialogFilter = pOEM.ProjectSaveDialogFilter;
            } 
            dlgOpenProject.Filter = sProjectSaveDialogFilter;
            dlgOpenProject.DefaultExt = ".tcproj";
            dlgOpenProject.Multiselect = false;

            if (dlgOpenProject.ShowDialog() == DialogResult.OK)
            {   
                // Delegates the dirty-check, load and recent-list update to the overload that
                // takes a path.
                if (!this.openExistingProject(dlgOpenProject.FileName))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the chosen project path, or null when the dialog is cancelled. Nothing is
        /// loaded.
        /// </summary>
        public string showOpenProjectDialog()
        {
            OpenFileDialog dlgOpenProject = new OpenFileDialog();            
            dlgOpenProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;                        
            dlgOpenProject.AddExtension = true;
            // OEM Change - Getting Project Save Dialog Filter from OEM file.
            string sProjectSaveDialogFilter = "ObnoLor RFID Project Files (*.tcproj)|*.tcproj";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectSaveDialogFilter = pOEM.ProjectSaveDialogFilter;
            } 
            dlgOpenProject.Filter = sProjectSaveDialogFilter;
            dlgOpenProject.DefaultExt = ".tcproj";
            dlgOpenProject.Multiselect = false;

            if (dlgOpenProject.ShowDialog() == DialogResult.OK)
            {
                return dlgOpenProject.FileName;
            }
            return null;
        }


        /// <summary>
        /// Used for opening an existing project. Overloaded from basic open project, 
        /// added to load project from start page.
        /// </summary>
        /// <param name="sProjectFile"></param>
        /// <returns></returns>
        public bool openExistingProject(string sProjectFile)
        {
            // Loads a project file in place of the current one. An empty or null path returns
            // false without touching the current project. If the current project has unsaved
            // changes and the user cancels, false is returned and the old project stays loaded.
            // The finally block resets the cursor on every path, including the early return.
            bool fResult = false;
            try
            {
                Application.UseWaitCursor = true;
                if (MainForm != null)
                {
                    MainForm.Cursor = Cursors.WaitCursor;
                }
                if ((sProjectFile == null) || (sProjectFile.Length == 0))
                {
                    fResult = false;
                }
                else
                {
                    // Runs before anything is replaced, so a cancelled save prompt leaves the open
                    // project intact.
                    if (!_canCloseCurrentProfileMgr())
                    {
                        return false;
                    }

                    // Clearing the field makes the next ProfileMgr read create a new manager
                    // through the setter, with all subscriptions and change notifications, before
                    // the file is parsed into it.
                    m_pProfileMgr = null;
                    // Loading marks the project as changed through its property setters. The flag
                    // is cleared right after, so a project that was only opened does not ask to be
                    // saved.
                    ProfileMgr.fromXml(sProjectFile);
                    ProfileMgr.ProfilePropertyChanged = false;
                
                    fResult = true;
                }
            }
            finally
            {
                // MainForm is null for an application made without a main window.
                if (MainForm != null)
                {
                    MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                }
                Application.UseWaitCursor = false;
            }

            if (fResult == true)
            {
                // Only a successful load is put at the top of the recent projects list, using the
                // path and name the profile manager reports after loading.
                MIROLIX_Recent_Project pProject = new MIROLIX_Recent_Project(ProfileMgr.WorkingFilenameWithPath, ProfileMgr.Name);
                this.ApplicationPrefs.insertRecentProjectToTop(pProject);
            }
            return fResult;            
        }

        /// <summary>
        /// Lets the user pick an export file. When bCloseExistingProject is true, the open project
        /// is closed through the main window and replaced by an empty profile manager before
        /// importing. Otherwise the file is merged into the open project. MainForm must be a
        /// frmMainContainer for the close path. The method returns true once the dialog is
        /// confirmed and the close succeeds, whatever the import returns.
        /// </summary>
        public bool importExistingProject(bool bCloseExistingProject)
        {
            OpenFileDialog dlgImportProject = new OpenFileDialog();            
            dlgImportProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;                        
            dlgImportProject.AddExtension = true;
            // OEM Change - Getting Project Export Dialog Filter from OEM File.
            string sProjectExportDialogFilter = "ObnoLor RFID Export Files (*.tce)|*.tce";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectExportDialogFilter = pOEM.ProjectExportDialogFilter;
            } 
            dlgImportProject.Filter = sProjectExportDialogFilter;
            dlgImportProject.DefaultExt = ".tce";
            dlgImportProject.Multiselect = false;

            if (dlgImportProject.ShowDialog() == DialogResult.OK)
            {
                if (bCloseExistingProject)
                {
                    if (!((frmMainContainer)MainForm).closeCurrentProject())
                    {
                        return false;
                    }
                    // The setter wires the new manager to the sync manager, logger and device
                    // events before the import fills it.
                    ProfileMgr = new MIROLIX_SyncProfileMgr_TP();
                }
                
                // The path is non-empty here, so the overload imports directly and does not open a
                // dialog again.
                this.importExistingProject(dlgImportProject.FileName, bCloseExistingProject);
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the chosen export file path, or null when the dialog is cancelled. Nothing is
        /// imported.
        /// </summary>
        public string showImportProjectDialog()
        {
            OpenFileDialog dlgOpenProject = new OpenFileDialog();            
            dlgOpenProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;                        
            dlgOpenProject.AddExtension = true;
            // OEM Change - Getting Project Export Dialog Filter from OEM File.
            string sProjectExportDialogFilter = "ObnoLor RFID Export Files (*.tce)|*.tce";
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sProjectExportDialogFilter = pOEM.ProjectExportDialogFilter;
            } 
            dlgOpenProject.Filter = sProjectExportDialogFilter;
            dlgOpenProject.DefaultExt = ".tce";
            dlgOpenProject.Multiselect = false;

            if (dlgOpenProject.ShowDialog() == DialogResult.OK)
            {
                return dlgOpenProject.FileName;
            }

            return null;
        }

        /// <summary>
        /// Imports an export file into the current profile manager. MainForm must be non-null,
        /// since its cursor is set without a check. An empty path falls back to the dialog overload
        /// with closing enabled, which calls back here with the chosen file.
        /// </summary>
        public bool importExistingProject(string sImportFile, bool bCloseExistingProject)
        {
            bool fResult = false;

            try
            {
                //--------------------------------------------
                // Set the mouse to the wait cursor on all forms
                //--------------------------------------------
                Application.UseWaitCursor = true;
                MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                
                if ((sImportFile == null) || (sImportFile.Length == 0))
                {
                    fResult = this.importExistingProject(true);
                }
                else
                {
                    // The save prompt is offered only when the import replaces the project. A
                    // merge keeps the open project and its unsaved state.
                    if ((bCloseExistingProject) && (!_canCloseCurrentProfileMgr()))
                    {
                        return false;
                    }
                    
                    XmlDocument pDoc = new XmlDocument();
                    // With no XmlResolver, the document does not fetch external DTDs or entities
                    // while loading.
                    pDoc.XmlResolver = null;
                    pDoc.Load(sImportFile);
                    this.ProfileMgr.WorkingDirectory = System.IO.Path.GetDirectoryName(sImportFile);  // Store working path for import/export settings info.
                    this.ProfileMgr.Name = System.IO.Path.GetFileNameWithoutExtension(sImportFile);

                    XmlElement pXMLNode = pDoc.DocumentElement;

                    
                    // The document root is handed to the profile manager, so the file's root
                    // element must be the one importFromXml expects.
                    this.ProfileMgr.importFromXml(pXMLNode);         
                    // Importing as a new project clears the dirty flag, so a freshly imported
                    // project does not prompt to save on close; a merge into the open project
                    // leaves it marked changed.
                    ProfileMgr.ProfilePropertyChanged = !bCloseExistingProject;

                    fResult = true;
                }
            }
            finally
            {
                //--------------------------------------------
                // Return to the default mouse cursor
                //--------------------------------------------
                MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                Application.UseWaitCursor = false;
            }
            
            return fResult;

        }

        /// <summary>
        /// Close the current project.
        /// </summary>
        /// <returns>True if the current project was able to close.</returns>
        public bool closeCurrentProject()
        {
            // Returns false only when the user cancels the save prompt or a requested save leaves
            // the project unsaved.
            if (!_canCloseCurrentProfileMgr())
            {
                return false;
            }
            return true;
        }

        private void _clearProjectTree()
        {   
        }
        
        
        /// <summary>
        /// Chooses whether a save is needed. It starts from No. If only sync-status properties
        /// changed, it becomes Yes without asking. If profile properties changed, the user is asked
        /// and the answer replaces that. Example: sync status changed and profile unchanged returns
        /// Yes, while both changed returns whatever the user picks.
        /// </summary>
        public DialogResult showProjectSaveDialog()
        {
            DialogResult pdlgResult = DialogResult.No;
            if (ProfileMgr.ProcessSyncStatusPropertyChanged == true)
            {
                // The client changed some syncing properties but they don't want to save. 
                // Don't ever save.. that is a profile property.
                // Just let the dialog, not true sync properties.
                pdlgResult = DialogResult.Yes;
            }

            if (ProfileMgr.ProfilePropertyChanged == true)
            {
                pdlgResult = MessageBox.Show("Would you like to save your changes?", "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }

            return pdlgResult;
        }

        /// <summary>
        /// Edits the live preferences object directly, so dialog changes apply even before saving.
        /// On OK, the settings are written only if they were modified, and the restart prompt is
        /// always shown afterwards.
        /// </summary>
        public void showAppPrefsDialog()
        {
            DialogResult nResult = DialogResult.None;

            frmApplicationPrefs dlgAppPrefs = new frmApplicationPrefs();
            dlgAppPrefs.ApplicationPrefs = this.ApplicationPrefs;
            nResult = dlgAppPrefs.ShowDialog();

            if (nResult == DialogResult.OK)
            {
                if (this.ApplicationPrefs.AppPrefsModified)
                    this.saveApplicationSettings();
                this.showRestartDialog();
            }
        }

        public void saveApplicationSettings()
        {
            // The settings file name carries the major version. Example: CurrentVersion 3 gives
            // "system3.tcs", appended directly to AppSystemPath, so that path must already end
            // with a separator.
            string sPath = ApplicationPrefs.AppSystemPath + String.Format("system{0}.tcs", ApplicationPrefs.CurrentVersion.ToString());
            this.ApplicationPrefs.toXml(sPath);
            this.ApplicationPrefs.InstanceMgr.toXml();

            // The license file is rewritten only when its data changed.
            if (LicenseMgr.DataChanged)
            {
                LicenseMgr.toXml();
            }
        }

        public void showAboutDialog()
        {
            frmAbout dlgAbout = new frmAbout(this);
            
            dlgAbout.ShowDialog();
        }

        /// <summary>
        /// Offers to restart whatever has pending changes. It returns silently if the sync manager,
        /// server, server status or service controller is missing.
        /// </summary>
        public void showRestartDialog()
        {
            if (null == this.SyncMgr)
            {
                return;
            }

            if ((null == this.SyncMgr.TPConnectServer))
            {
                return;
            }

            if (null == this.SyncMgr.TPConnectServer.ServerStatus)
            {
                return;
            }

            if (null == TPCTrayMonitor.TPCServiceController)
            {
                return;
            }


            // Bug #415 This throws an exception if the service is stopped, the exception isn't caught, 
            // so it gets eaten, and execution terminates. This prevent restart letting users
            // know to make changes take effect
            bool serverIsRunning = false;
            bool serviceIsRunning = false;
            try
            {
                // Refresh updates the cached service status before it is read. If any of these
                // reads throws, such as when the service does not exist, both values stay at
                // whatever was set before the throw.
                serverIsRunning = (this.SyncMgr.TPConnectServer.ServerStatus.ServerState == eMIROLIX_ServerState.SyncServerState_Running);
                TPCTrayMonitor.TPCServiceController.Refresh();
                serviceIsRunning = TPCTrayMonitor.TPCServiceController.Status == System.ServiceProcess.ServiceControllerStatus.Running;
             }
            catch { }//If the service is stopped, we just want to go through all the else if's and not exit at the first if.
            // The branches are tried in order. Example: server running with pending server
            // changes, service stopped, gives the second branch. Server stopped and service
            // running with pending service changes gives the third branch. In the first branch the
            // flags are also cleared inside startServer and restartService.
            if(serverIsRunning && ApplicationPrefs.PendingServerChanges && serviceIsRunning && ApplicationPrefs.PendingServiceChanges )
            {
                if (MessageBox.Show("Changes made require a restart of the server and service to take effect. Would you like to restart both now?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                  {
                    restartServer();
                    restartService();     
                    ApplicationPrefs.PendingServerChanges = false;
                    ApplicationPrefs.PendingServiceChanges = false;
                
                  }

            }
            else if(serverIsRunning && ApplicationPrefs.PendingServerChanges)
            {
                if (MessageBox.Show("Changes made require a restart of the server to take effect. Would you like to restart the server now?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                { restartServer(); 
                    ApplicationPrefs.PendingServerChanges = false; }

            }
            else if (serviceIsRunning && ApplicationPrefs.PendingServiceChanges && String.Equals(ProfileMgr.WorkingFilenameWithPath, ApplicationPrefs.SyncServiceActiveProjectFile) && MessageBox.Show("Changes made require a restart of the service to take effect. Would you like to restart the service now?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // In the third branch the question is part of the condition, so it is shown only
                // when the service is running, changes are pending, and the open project file is
                // the one the service runs. The service is restarted only on Yes.
                restartService();
                ApplicationPrefs.PendingServiceChanges = false;
            }

        }

        private void _setApplicationRegistryInfo()
        {
        }

        /// <summary>
        /// Handle the license mgr property changed delegate.
        /// Mainly the registration status.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _handlePropertyChanged_LicenseMgr(object sender, PropertyChangedEventArgs e)
        {
            // Only a registration code change recomputes trial mode. The controller's value is
            // copied to the sync manager, so both agree.
            if (e.PropertyName == "RegistrationCode")
            {
                SyncMgrListController.TrialMode = !LicenseMgr.Licensed_TPConnect;
                SyncMgr.TrialMode = SyncMgrListController.TrialMode;
            }
        }

        #endregion  // End of member functions region.

        #region Workspace Functions
        
        /// <summary>
        /// Open up the application settings.
        /// </summary>
        private void _openApplicationSettings()
        {   // Opens up the system prefs.
            // Loads instance data and the settings file, then reopens the last project. Any
            // exception, including one from reopening, is logged and loading stops at that point.
            try
            {                
                this.ApplicationPrefs.InstanceMgr.fromXml();
                this.ApplicationPrefs.initializeFromSettingsFile();
                // The reopened project goes through the normal dirty check. With no project loaded
                // yet, that check creates an empty profile manager and passes.
                if (this.ApplicationPrefs.LastOpenFileName != null)
                {
                    this.openExistingProject(this.ApplicationPrefs.LastOpenFileName);
                }

            }
            catch (Exception e)
            {
                EventLogger.logException(e);
            }
        }

        public void openApplicationSettings()
        {
            _openApplicationSettings();

            // The saved logging level is applied after loading, so messages logged while loading
            // use the previous level.
            this.EventLogger.LoggingLevel = this.ApplicationPrefs.SyncServerLoggingLevel; 
                

        }

        
        #region Project Funcs

        /// <summary>
        /// Checks every profile in order and stops at the first invalid setting it finds, showing
        /// one message. Normal profiles check each sync process, and live profiles check the key
        /// sync process of each session that has a live data set. Exceptions are logged. Nothing is
        /// returned, so callers carry on whatever the result.
        /// </summary>
        public void validateCurrentProject()
        {
            try
            {
                // Go through each profile and each session to see if the
                // profile setting combonations are valid.                
                foreach (MIROLIX_SyncProfile_TP pProfile in ProfileMgr.Profiles)
                {
                    if (pProfile.IsLiveProfile != true)
                    {
                        // Check all of the sync processes.
                        foreach (MIROLIX_SyncProcess_TP pSyncProc in pProfile.SyncProcessList)
                        {
                            eMIROLIX_ProcessValidation eRes = pSyncProc.validateSettings();
                            if (eRes != eMIROLIX_ProcessValidation.ProcValidate_Valid)
                            {
                                String sMsg = "Invalid setting found in: " + pProfile.Name + " - " + pSyncProc.Name + "\r\n\r\n";
                                sMsg += pSyncProc.getValidationErrorAsString(eRes);
                                MessageBox.Show(sMsg, "Invalid Setting Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                        }
                    }
                    // Live Profile
                    else
                    {
                        // Check each session's keysyncprocess.                        
                        foreach (MIROLIX_Session_Live pLiveSess in pProfile.LiveSessionList)
                        {
                            // Sessions without a live data set are skipped, so their key sync
                            // process is never checked.
                            if (pLiveSess.LiveDataSet != null)
                            {
                                eMIROLIX_ProcessValidation eRes = pLiveSess.KeySyncProcess.validateSettings();
                                if (eRes != eMIROLIX_ProcessValidation.ProcValidate_Valid)
                                {
                                    String sMsg = "Invalid setting found in: " + pProfile.Name + " - " + pLiveSess.Name + "\r\n\r\n";
                                    sMsg += pLiveSess.KeySyncProcess.getValidationErrorAsString(eRes);
                                    MessageBox.Show(sMsg, "Invalid Setting Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                        }                        
                    }                    
                }
            }
            catch (Exception ex)
            {
                EventLogger.logException(ex);
            }
        }

        /// <summary>
        /// Save the current project.
        /// </summary>
        public void saveCurrentProject()
        {                        
            try
            {
                // Validation only reports problems. The save below proceeds even after an invalid
                // setting was shown.
                validateCurrentProject();
                Application.UseWaitCursor = true;
                if (ProfileMgr != null)
                {

                    // A project that has never been saved has no file name, so Save As is used.
                    // The return inside try still resets the wait cursor.
                    if (ProfileMgr.WorkingFilenameWithPath == null || ProfileMgr.WorkingFilenameWithPath.Length <= 0)
                    {
                        // Show the save as dialog.
                        saveAsProject(); 
                        return;
                    }

                    _saveProfileMgrToXml(ProfileMgr.WorkingFilenameWithPath);

                }
            }
            finally
            {
                Application.UseWaitCursor = false;
            }


            
        }

        /// <summary>
        /// Writes the project to the given path and puts it at the top of the recent projects list.
        /// A null or empty path, or no profile manager, writes nothing. A failed write is logged
        /// and shown to the user.
        /// </summary>
        private void _saveProfileMgrToXml(string sFilename)
        {
            if ((sFilename == null) || (sFilename.Length <= 0))
            {
                return;
            }
            if (ProfileMgr == null)
            {
                return;
            }


            bool bSaved = false;
            try
            {
                // If toXml throws, the recent list is not updated and bSaved stays false.
                ProfileMgr.toXml(sFilename);
                bSaved = true;
                MIROLIX_Recent_Project pProject = new MIROLIX_Recent_Project(sFilename, ProfileMgr.Name);

                this.ApplicationPrefs.insertRecentProjectToTop(pProject);
            }
            catch (Exception ex)
            {
                EventLogger.logException(ex);                
                MessageBox.Show("Unable to save the project:\r\n" + ex.Message);
            }
            finally
            {                                
                // A dirty project that was written is flagged as needing a service restart and
                // its dirty flag is cleared; a failed save keeps it dirty.
                if (bSaved && ProfileMgr.ProfilePropertyChanged == true)
                {
                    ApplicationPrefs.PendingServiceChanges = true;
                    this.showRestartDialog();
                    ProfileMgr.ProfilePropertyChanged = false;
                }
            }
        }

        /// <summary>
        /// Exports the current project
        /// </summary>
        public void exportCurrentProject(bool bShowDialog = true)
        {

            // Writes the project as indented XML to ProfileMgr.ExportFilenameWithPath. With
            // bShowDialog true, the user chooses the file and cancelling returns without writing.
            // With false, the path must already be set, as exportAsProject does.
            SaveFileDialog dlgSaveProject = null;
            try
            {
                Application.UseWaitCursor = true;
                if (ProfileMgr == null)
                {
                    MessageBox.Show("There is no active project to export.");
                    return;
                }
                //----------------------
                // Show the dialog
                //----------------------
                dlgSaveProject = new SaveFileDialog();
                dlgSaveProject.InitialDirectory = ApplicationPrefs.DefaultProjectsPath;
                // The dialog suggests the project name with the export extension. For example, a
                // project named "Dock" suggests "Dock.tce".
                dlgSaveProject.FileName = ProfileMgr.Name + ".tce";
                dlgSaveProject.AddExtension = true;
                // OEM Change - Getting Project Export Dialog Filter from OEM File.
                string sProjectExportDialogFilter = "ObnoLor RFID Export Files (*.tce)|*.tce";
                using (OEM_Constants pOEM = new OEM_Constants())
                {
                    sProjectExportDialogFilter = pOEM.ProjectExportDialogFilter;
                } 
                dlgSaveProject.Filter = sProjectExportDialogFilter;
                dlgSaveProject.DefaultExt = ".tce";
                // Short-circuit order: with bShowDialog false the dialog is never shown and
                // execution falls through to the write.
                if (bShowDialog && dlgSaveProject.ShowDialog() == DialogResult.OK)
                {
                    // Store the last folder used (system preference)
                    string sPath = System.IO.Path.GetDirectoryName(dlgSaveProject.FileName);
                    string sFilename = System.IO.Path.GetFileNameWithoutExtension(dlgSaveProject.FileName);
                    ProfileMgr.WorkingDirectory = sPath;

                    ProfileMgr.ExportFilenameWithPath = ProfileMgr.WorkingDirectory + sFilename + ".tce";
                }
                else if (bShowDialog)
                {
                    return;
                }
                if (ProfileMgr != null)
                {
                    // Create and initialize the xml writer
                    XmlWriterSettings pWriterSettings = new XmlWriterSettings();
                    pWriterSettings.Indent = true;
                    pWriterSettings.IndentChars = "  ";
                    // Creating the writer creates or overwrites the file. An exception here, such
                    // as a missing folder, leaves the method after the cursor reset in finally.
                    XmlWriter pXmlWriter = XmlWriter.Create(ProfileMgr.ExportFilenameWithPath, pWriterSettings);
                        
                    //--------------
                    // Write the XML
                    //--------------
                    // Try out a try catch to log any exceptions that are occuring.
                    try
                    {
                        // If exporting throws, the error is logged and the writer is still flushed
                        // and closed, so whatever was written so far stays in the file.
                        ProfileMgr.exportProfileManager(pXmlWriter);
                        //---------------------------
                        // Flush and close the writer
                        //---------------------------
                        pXmlWriter.Flush();
                        pXmlWriter.Close();

                    }
                    catch (Exception ex)
                    {
                        this.EventLogger.logException(ex);
                        pXmlWriter.Flush();
                        pXmlWriter.Close();
                    }
                }
            }
            finally
            {
                Application.UseWaitCursor = false;
            }
        }

        #endregion      // End of Project Funcs region
        //---------------

        #endregion      // End of Workspace Functions region


        #region Implementation

        //---------------
        // Data Handling
        //---------------
        #region Data Handling

        protected override void OnAppExit(object sender, EventArgs e)
        {
            // Save Application Settings           
            this.saveApplicationSettings();

        }

        /// <summary>
        /// Determines if the current ProfileMgr can be closed. The Profile Properties can 
        /// be dirty, but no process settings.
        /// </summary>
        /// <returns></returns>
        private bool _canCloseCurrentProfileMgr()
        {
            // Returns true when there is nothing to lose. Example: only
            // ProcessSyncStatusPropertyChanged is set, so showProjectSaveDialog returns Yes
            // without asking, the project is saved, and true is returned if the dirty flag is now
            // clear.
            bool fResult = true;

            if (ProfileMgr != null)
            {
                // Either flag triggers the prompt. When showProjectSaveDialog returns Yes, the
                // project is saved and the caller's open or close goes ahead; a cancelled Save As
                // leaves the project unsaved, and then it stops. No lets it continue with the
                // changes discarded.
                if ((ProfileMgr.ProfilePropertyChanged == true) || (ProfileMgr.ProcessSyncStatusPropertyChanged == true))
                {
                    System.Windows.Forms.DialogResult pdlgResult = this.showProjectSaveDialog();

                    // User says yes, save the data.
                    if (pdlgResult == DialogResult.Yes)
                    {
                        this.saveCurrentProject();                        
                        // Success is judged by the dirty flag after saving. A cancelled Save As or
                        // a failed write leaves it set, which blocks the caller.
                        fResult = !ProfileMgr.ProfilePropertyChanged;
                    }
                    // User cancels.
                    else if (pdlgResult == DialogResult.Cancel)
                    {   // Don't let the current portion of code continue.
                        fResult = false;
                    }
                }
            }

            return fResult;
        }
        #endregion  // End of data handling region.
        //--------------
        #endregion  // Endof Impelmentation region.
        //------------------    

    }
}

/*
 * Holds the application's preferences (project paths, recent projects, sync server and sync
 * service network and logging options, and data-provider filter lists) and saves and loads them as
 * one indented XML document whose root contains a mgmtstudio section, a syncservice section and a
 * dsnfilters section. Setters raise PropertyChanged, and the handler subscribed by the form
 * constructor turns those events into pending server or service change flags and moves relative
 * last-open file names into the projects folder. Loading runs fromXml(file), then
 * fromXml(element), then per-section readers that assign through the same setters, so
 * initializeFromSettingsFile clears the pending flags afterwards. Saving writes the sections in a
 * fixed order to a versioned file in the system folder. IEditableObject support copies eleven
 * settings into a second instance so a binding edit can be rolled back.
 */
namespace MIROLIX.TPConnect
{
    using MIROLIX.Data;
    using MIROLIX.Encryption;
    using MIROLIX.Helpers;
    using MIROLIX.Lib;
    using MIROLIX.Net;
    using global::CS.OEM;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Class containing application preferences for the application
    /// </summary>
    public class TPC_AppPrefs : INotifyPropertyChanged, IEditableObject
    {
        #region Constants defined for XML
            /// <summary>
            /// Subfolder name appended to the per-user application folder when DefaultProjectsPath
            /// has to build a fallback projects directory.
            /// </summary>
            public const string STR_FILESUBDIR_PROJECTS = "Projects";
            public const string STR_FILES_SUBDIR_SYSTEMINFO = "SystemInfo";
            public const string STR_FILES_SUBDIR_SYSTEM = "System";

            /// <summary>
            /// The save path in toXml() uses the format constant below rather than this fixed name.
            /// </summary>
            public const string FILE_APPSETTINGS = "system.tcs";
            /// <summary>
            /// Filled with the major product version by toXml(). For example, major version 3 gives
            /// "system3.tcs" inside AppSystemPath.
            /// </summary>
            public const string FMT_FILE_APPSETTINGS = "system{0}.tcs";

            //App settings
            private const int INT_MAX_RECENT_PROJECTS = 5;

            ////XML elements for App Settings -- ROOT
            public const string    XML_PREFSROOT                               = "tpconnect";

            ////MGMT Studio app portion.
            public const string    XML_NODE_MGMTSTUDIO                          = "mgmtstudio";     //NODE: under 'tpconnect'
                /// <summary>
                /// Attribute on the mgmtstudio element. It is written only when ShowExtras is true,
                /// and a missing attribute reads back as false.
                /// </summary>
                public const string XML_ATTRIB_SHOWEXTRAS                       = "showextras";
                ////list of recent project files
                public const string XML_NODE_RECENTPROJECTS                     = "recentprojects"; //NODE: under 'mgmtstudio'
                    public const string XML_ATTRIB_LASTPROJECTINDEX             = "lastproject";
                    /// <summary>
                    /// Element inside recentprojects. On save it holds the file name of the first
                    /// recent project. On load its text goes through the LastOpenFileName setter,
                    /// which runs the path fixup.
                    /// </summary>
                    public const string XML_NODE_LASTPROJECTFILENAME            = "lastopen";

                    /// <summary>
                    /// One element per recent project, carrying the name and filename attributes.
                    /// The reader matches this name and the lastopen name case-sensitively, unlike
                    /// the other element names.
                    /// </summary>
                    public const string XML_NODE_PROJECT                        = "project";
                        public const string XML_ATTRIB_PROJNAME                 = "name";           //ATTRIB: under 'project'
                        public const string XML_ATTRIB_FILENAME                 = "filename";       //ATTRIB: under 'project'

                    /// <summary>
                    /// Despite the ATTRIB prefix, this is written and read as a child element of
                    /// mgmtstudio, and its text node is the path.
                    /// </summary>
                    public const string XML_ATTRIB_DEFAULT_PROJECTPATH          = "defaultpath";    //ATTRIB: under 'mgmtstudio
                ////form size
                public const string XML_NODE_WINDOWSETTINGS                     = "windowsettings"; //NODE: under 'mgmtstudio'
                    /// <summary>
                    /// These window attributes are not read or written here. The windowsettings
                    /// element is handed to the main form when that form implements the XML reader
                    /// or writer interface.
                    /// </summary>
                    public const string XML_ATTRIB_WINDOWSTATE                  = "windowstate";
                    public const string XML_ATTRIB_TOP                          = "top";
                    public const string XML_ATTRIB_LEFT                         = "left";
                    public const string XML_ATTRIB_WIDTH                        = "width";
                    public const string XML_ATTRIB_HEIGHT                       = "height";

                    public const string XML_ATTRIB_LASTVIEW                     = "lastview";
                    public const string XML_ATTRIB_TREEWIDTH                    = "treewidth";
                ////sync server settings
                public const string XML_NODE_SYNCSERVER                         = "syncserver";     //NODE: under 'mgmtstudio'
                    /// <summary>
                    /// Attribute on the options element. Only the mgmtstudio server section writes
                    /// it, and it only affects StartServerOnAppStart.
                    /// </summary>
                    public const string XML_ATTRIB_AUTOSTARTSERVER              = "startserverappstart";
                    public const string XML_NODE_SYNCOPTIONS                    = "options";
                    public const string XML_NODE_SYNCNETWORK                    = "network";
                    /// <summary>
                    /// Always written as an empty string. The reader reads it but does not keep the
                    /// value.
                    /// </summary>
                    public const string XML_NODE_SYNCADDRESS                    = "ipaddress";
                    public const string XML_NODE_SYNCPORT                       = "port";
                    public const string XML_NODE_SYNCLOGGING                    = "log";
                    public const string XML_NODE_SYNCLOGLEVEL                   = "level";
                    //logfile path
                    public const string XML_NODE_SYNCLOGFILEPATH                = "path";
                    /// <summary>
                    /// These attributes sit on the network element in both the server and service
                    /// sections, and both sections write them from the same single fields.
                    /// </summary>
                    public const string XML_ATTRIB_ENCRYPTDATA                  = "encrypt";
                    public const string XML_ATTRIB_ACCEPTCOMMANDS               = "acceptcommands";
                    public const string XML_ATTRIB_AUTOSTARTREADERSONSERVICESTART = "autostartreadersonservicestart";
                    public const string XML_ATTRIB_COMMREADTIMEOUT              = "commreadtimeout";

            ////sync service settings
            public const string XML_NODE_SYNCSERVICE                            = "syncservice";                //NODE: under 'tpconnect'
                /// <summary>
                /// Element under syncservice whose text is the project file name assigned to
                /// SyncServiceActiveProjectFile.
                /// </summary>
                public const string XML_NODE_SYNCSERVICE_ACTIVEPROJECT          = "activeproject";

            /// <summary>
            /// Root-level element whose children are read back only when they are named
            /// "dsnfilter".
            /// </summary>
            public const string XML_NODE_DSNFILTERS                             = "dsnfilters";
                public const string XML_NODE_DSNFILTER_DSN                      = "dsn";
                public const string XML_NODE_DSNFILTER_DATASET                  = "dataset";
                public const string XML_ATTRIB_DSNFILTER_TYPE                   = "type";
                public const string XML_ATTRIB_DSNFILTER_NAME                   = "name";

        #endregion

        #region Members
        /// <summary>
        /// Overwritten on every read of CurrentVersion, so this initial value and anything assigned
        /// through the setter are not what the getter returns.
        /// </summary>
        private int m_nCurrentVersion = -1;
        //main parent form
        private Form m_pMainForm;
        //subordinate form settings.
        private List<TPC_AppPrefs> m_aAdditionalAppPrefs;

        /// <summary>
        /// Created lazily with this instance passed in, and supplies the system info path and the
        /// settings file location.
        /// </summary>
        private TPC_InstanceMgr m_pInstanceMgr;

        //manage folder/path settings
        private string m_sAppSystemPath;

        //default projects path
        private string m_sDefaultProjectsPath;

        //filename of most recently opened file
        private string m_sLastOpenFileName;
        //settings for current app run path
        private string m_sCurrentAppRunPath = "";

        //list of recent projects
        private List<MIROLIX_Recent_Project> m_plRecentProjects;

        //list of DSN filters
        private List<MIROLIX_DataProviderFilterList> m_aDataProviderFilters;

        //server options
        private bool m_bStartServerOnAppStart = true;       //if true, the server will start when the app starts.
        /// <summary>
        /// Used only until a settings file is read. On load, a port missing from the file defaults
        /// to the value from the OEM constants instead.
        /// </summary>
        private int m_nServerPort = 4403;                   //this is the OEM default.
        private eMIROLIX_SSLoggingLevel m_eServerLoggingLevel = eMIROLIX_SSLoggingLevel.INFORMATION;

        /// <summary>
        /// Set by _handleAppPropertyChanged when a server-affecting property changes, and cleared
        /// by initializeFromSettingsFile after loading. Callers read it through
        /// PendingServerChanges.
        /// </summary>
        private bool m_bPendingServerChanges;

        //service options
        private string m_sServiceActiveProjectFile = "";
        /// <summary>
        /// Like the server port, this is replaced on load by the file value or by the OEM default
        /// service port.
        /// </summary>
        private int m_nServicePort = 4404;                  //this is the OEM default.
        private eMIROLIX_SSLoggingLevel m_eServiceLoggingLevel = eMIROLIX_SSLoggingLevel.INFORMATION;
        private bool m_bAutoStartReadersOnServiceStart;

        private bool m_bPendingServiceChanges;

        //other
        private int m_nCommReadTimeout = MIROLIX_SocketServer.INT_DEFAULT_READ_TIMEOUT_SECS;
        private bool m_bAcceptCommandMessages = true;

        //logger
        private MIROLIX_EventLogger m_pEventLogger;

        //binding overloads
        private TPC_AppPrefs m_pBindingBackUpData;
        /// <summary>
        /// True between BeginEdit and EndEdit/CancelEdit. It stops a repeated BeginEdit from
        /// overwriting the first snapshot.
        /// </summary>
        private bool m_bInBindingEdit;

        //global save / load data encryption flag
        private bool m_bEncryptData;

        /// <summary>
        /// Set by FirePropertyChanged only when PropertyChanged has subscribers, and cleared after
        /// a full save or load.
        /// </summary>
        private bool m_bAppPrefsModified;
        /// <summary>
        /// Set directly, without raising PropertyChanged, so changing it neither marks the
        /// preferences modified nor sets pending flags.
        /// </summary>
        private bool m_bShowExtras;
        #endregion

        #region Constructors
        /// <summary>
        /// default constructor
        /// </summary>
        public TPC_AppPrefs()
        {
            // This constructor does not subscribe _handleAppPropertyChanged, so instances built
            // this way get no pending-flag tracking and no last-open path fixup.
            m_pMainForm = null;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="frmMainAppForm">main application window</param>
        public TPC_AppPrefs(Form frmMainAppForm)
        {
            m_pMainForm = frmMainAppForm;
            // Removing before adding leaves exactly one subscription of the handler on this
            // instance.
            PropertyChanged -= this._handleAppPropertyChanged;
            PropertyChanged += this._handleAppPropertyChanged;
        }
        #endregion Constructors

        /// <summary>
        /// Returns true only when the OEM GUID, AES-decrypted with this key and the class's init
        /// vector, equals the generated DLL identifier, compared case-insensitively. Any exception
        /// is logged and gives false.
        /// </summary>
        private bool _initForOEM()
        {
            bool bReturn = false;
            try
            {
                using (var pOEM_Constants = new OEM_Constants())
                {
                    var sLocal = pOEM_Constants.generateDLLIdentifier();
                    var sKey = MIROLIX_Encryption_AES.APPLICATION_GUID;
                    var encoding = new UTF8Encoding();
                    // The AES key is the UTF-8 byte encoding of the application GUID string.
                    byte[] key = encoding.GetBytes(sKey);
                    var sGUID = pOEM_Constants.OEMGuid;
                    var sTest = MIROLIX_Encryption_AES.Decrypt(sGUID, key, MIROLIX_Encryption_AES.STR_AESENCRYPTION_INITVECTOR);

                    // Ordinal text with invariant case folding, so identifiers that differ only in
                    // letter case still match.
                    bReturn = sTest.Equals(sLocal, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException, "Error verifying system files");
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// handle the property change events.  changed values
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _handleAppPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //check for a server port property change
            if (e.PropertyName.Equals("SyncServerPort"))
            {
                this.m_bPendingServerChanges = true;
            }
            else if (e.PropertyName.Equals("SyncServicePort"))
            {
                this.m_bPendingServiceChanges = true;
            }
            else if (e.PropertyName.Equals("EncryptData"))
            {
                this.m_bPendingServerChanges = true;
                this.m_bPendingServiceChanges = true;
            }
            else if (e.PropertyName.Equals("AcceptCommandMessages"))
            {
                this.m_bPendingServerChanges = true;
                this.m_bPendingServiceChanges = true;
            }
            else if (e.PropertyName.Equals("AutoStartReadersOnServiceStart"))
            {
                this.m_bPendingServiceChanges = true;
            }
            else if (e.PropertyName.Equals("SyncServiceActiveProjectFile"))
            {
                this.m_bPendingServiceChanges = true;
            }
            else if (e.PropertyName.Equals("LastOpenFileName"))
            {
                //do a fixup on the last open file name path.
                //the path name should not be included. If it is, assume the name needs updating to load from the 
                //projects path
                if (this.LastOpenFileName != null && this.LastOpenFileName.Length > 0)
                {
                    // GetPathRoot returns an empty string for a relative name such as "Site1.tpp",
                    // and only such names are rewritten.
                    string sPathRoot = System.IO.Path.GetPathRoot(this.LastOpenFileName);
                    if (sPathRoot != null && sPathRoot.Length <= 0)
                    {
                        if (this.DefaultProjectsPath.Length > 0)
                        {
                            // Builds the projects folder plus a subfolder named after the file
                            // without its extension. For example, "Site1.tpp" becomes the projects
                            // path, then "Site1", then "Site1.tpp".
                            string sDir = MIROLIX_GenHelper.MakeDirEndInSlash(MIROLIX_GenHelper.MakeDirEndInSlash(this.DefaultProjectsPath) + Path.GetFileNameWithoutExtension(this.LastOpenFileName));
                            // Setting the property again raises this handler a second time. The
                            // new value is rooted, so GetPathRoot is non-empty and the rewrite
                            // does not repeat.
                            this.LastOpenFileName = sDir + this.LastOpenFileName;
                        }
                    }
                }
            }
        }

        #region Event Handling
        /// <summary>
        /// event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// signal event in form
        /// </summary>
        /// <param name="sPropertyName"></param>
        public void FirePropertyChanged(string sPropertyName)
        {
            // Exceptions thrown by any subscriber, including _handleAppPropertyChanged, are caught
            // and logged here, so a failing handler never propagates out of a property setter.
            try
            {
                // With no subscribers nothing is raised and AppPrefsModified stays unchanged. An
                // instance made with the default constructor is therefore never marked modified by
                // its setters.
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
                    this.AppPrefsModified = true;
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }
        #endregion Event Handling

        #region Properties
        /// <summary>
        /// the data provider filter lists
        /// </summary>
        public List<MIROLIX_DataProviderFilterList> DataProviderFilters
        {
            // Created on first access, so callers always get a list. Loading appends to it without
            // clearing, so reading the same file twice duplicates the filter lists.
            get
            {
                if (this.m_aDataProviderFilters == null)
                {
                    this.m_aDataProviderFilters = new List<MIROLIX_DataProviderFilterList>();
                }
                return this.m_aDataProviderFilters;
            }
        }

        /// <summary>
        /// logger
        /// </summary>
        public MIROLIX_EventLogger EventLogger
        {
            // The first read creates the logger and reads AppSystemPath, which can build the
            // instance manager and create the system folder before anything is logged.
            get
            {
                if (this.m_pEventLogger == null)
                {
                    this.m_pEventLogger = new MIROLIX_EventLogger();
                    this.m_pEventLogger.LogFilepath = this.AppSystemPath;
                    this.m_pEventLogger.LoggingLevel = eMIROLIX_SSLoggingLevel.INFORMATION;
                }
                return this.m_pEventLogger;
            }
            set
            {
                // Replaces the lazily built logger. Assigning null makes the next read build a new
                // default logger.
                if (value != this.m_pEventLogger)
                {
                    this.m_pEventLogger = value;
                }
            }
        }
        #endregion
        
        #region Properties: Additional AppPrefs
        /// <summary>
        /// additional application prefs such as device prefs.
        /// </summary>
        public List<TPC_AppPrefs> AdditionalAppPrefs
        {
            // Created on first access. Nothing in this class reads or saves these entries.
            get
            {
                if (this.m_aAdditionalAppPrefs == null)
                {
                    this.m_aAdditionalAppPrefs = new List<TPC_AppPrefs>();
                }
                return this.m_aAdditionalAppPrefs;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Created lazily with this instance, so the manager can call back into these preferences.
        /// </summary>
        public TPC_InstanceMgr InstanceMgr
        {
            get
            {
                if (this.m_pInstanceMgr == null)
                {
                    this.m_pInstanceMgr = new TPC_InstanceMgr(this);
                }
                return this.m_pInstanceMgr;
            }
        }

        public int CurrentVersion
        {
            get
            {
                var pVersion = new Version(Application.ProductVersion);
                this.m_nCurrentVersion = pVersion.Major;
                return this.m_nCurrentVersion;
            }
            set { this.m_nCurrentVersion = value; }
        }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, which marks service changes
        /// pending through the handler. Reading the file assigns this field from both the server
        /// and service sections.
        /// </summary>
        public bool AutoStartReadersOnServiceStart
        {
            get { return this.m_bAutoStartReadersOnServiceStart; }
            set
            {
                if (value != this.m_bAutoStartReadersOnServiceStart)
                {
                    this.m_bAutoStartReadersOnServiceStart = value;
                    this.FirePropertyChanged("AutoStartReadersOnServiceStart");
                }
            }
        }

        /// <summary>
        /// directory path for the current app run.
        /// </summary>
        public string CurrentAppRunPath
        {
            // A plain stored value. It is not saved to or loaded from XML here.
            get { return this.m_sCurrentAppRunPath; }
            set { this.m_sCurrentAppRunPath = value; }
        }

        /// <summary>
        /// binding indicator.
        /// </summary>
        public bool BindingInEdit
        {
            get { return this.m_bInBindingEdit; }
            set { this.m_bInBindingEdit = value; }
        }

        /// <summary>
        /// App prefs modified indicator
        /// </summary>
        public bool AppPrefsModified
        {
            // Plain flag without notification. Setters set it indirectly through
            // FirePropertyChanged, and toXml(writer) and fromXml(element) clear it.
            get { return this.m_bAppPrefsModified; }
            set { this.m_bAppPrefsModified = value; }
        }

        public bool ShowExtras
        {
            get { return this.m_bShowExtras; }
            set { this.m_bShowExtras = value; }
        }

        public bool AcceptCommandMessages
        {
            // A change marks both server and service changes pending, since both XML sections
            // write this one field.
            get { return this.m_bAcceptCommandMessages; }
            set
            {
                if (value != this.m_bAcceptCommandMessages)
                {
                    this.m_bAcceptCommandMessages = value;
                    this.FirePropertyChanged("AcceptCommandMessages");
                }
            }
        }

        /// <summary>
        /// Writable so callers can clear the flag after applying the changes.
        /// </summary>
        public bool PendingServerChanges
        {
            get { return this.m_bPendingServerChanges; }
            set { this.m_bPendingServerChanges = value; }
        }
        public bool PendingServiceChanges
        {
            get { return this.m_bPendingServiceChanges; }
            set { this.m_bPendingServiceChanges = value; }
        }

        /// <summary>
        /// global save / load data encryption flag
        /// </summary>
        public bool EncryptData
        {
            // Shared by the server and service sections. On load the section read last wins, and
            // the file writes mgmtstudio before syncservice.
            get { return this.m_bEncryptData; }
            set
            {
                if (value != this.m_bEncryptData)
                {
                    this.m_bEncryptData = value;
                    this.FirePropertyChanged("EncryptData");
                }
            }
        }

        /// <summary>
        /// Runs the full OEM check on every read, building a new OEM constants object each time.
        /// </summary>
        public bool ValidateOEM { get { return this._initForOEM(); } }
        #endregion Properties

        #region IEditableObject implementation
        /// <summary>
        /// Created on first use with the main form, so this backup instance subscribes its own
        /// handler, and assigning to it updates the backup's own pending flags.
        /// </summary>
        private TPC_AppPrefs BindingBackUpData
        {
            get
            {
                if (this.m_pBindingBackUpData == null)
                {
                    this.m_pBindingBackUpData = new TPC_AppPrefs(this.m_pMainForm);
                }
                return this.m_pBindingBackUpData;
            }
            set
            {
                this.m_pBindingBackUpData = value;
            }
        }
        /// <summary>
        /// Snapshots only these eleven settings. LastOpenFileName, ShowExtras, recent projects and
        /// filters are not covered by a later CancelEdit.
        /// </summary>
        void IEditableObject.BeginEdit()
        {
            // Repeated BeginEdit calls from data binding keep the snapshot taken at the first
            // call, so CancelEdit still rolls back to the state before editing began.
            if(!this.BindingInEdit)
            {
                //save off values so we can rollback the binding if needed
                this.BindingBackUpData.DefaultProjectsPath          = this.DefaultProjectsPath;
                this.BindingBackUpData.StartServerOnAppStart        = this.StartServerOnAppStart;
                this.BindingBackUpData.SyncServerPort               = this.SyncServerPort;
                this.BindingBackUpData.CommReadTimeout              = this.CommReadTimeout;
                this.BindingBackUpData.SyncServerLoggingLevel       = this.SyncServerLoggingLevel;
                this.BindingBackUpData.SyncServicePort              = this.SyncServicePort;
                this.BindingBackUpData.SyncServiceLoggingLevel      = this.SyncServiceLoggingLevel;
                this.BindingBackUpData.SyncServiceActiveProjectFile = this.SyncServiceActiveProjectFile;
                this.BindingBackUpData.EncryptData                  = this.EncryptData;
                this.BindingBackUpData.AcceptCommandMessages        = this.AcceptCommandMessages;
                this.BindingBackUpData.AutoStartReadersOnServiceStart = this.AutoStartReadersOnServiceStart;
            }
            this.BindingInEdit = true;
        }

        /// <summary>
        /// Keeps the current values and only ends the edit. The snapshot stays in the backup
        /// instance until the next BeginEdit overwrites it.
        /// </summary>
        void IEditableObject.EndEdit()
        {
            this.BindingInEdit = false;
        }

        void IEditableObject.CancelEdit()
        {
            // Restores through the public setters, so each value that differs raises
            // PropertyChanged, sets pending flags and marks the preferences modified.
            if (this.BindingInEdit)
            {
                //restore data backups
                this.DefaultProjectsPath = this.BindingBackUpData.DefaultProjectsPath;
                this.StartServerOnAppStart = this.BindingBackUpData.StartServerOnAppStart;
                this.SyncServerPort = this.BindingBackUpData.SyncServerPort;
                this.CommReadTimeout = this.BindingBackUpData.CommReadTimeout;
                this.SyncServerLoggingLevel = this.BindingBackUpData.SyncServerLoggingLevel;
                this.SyncServicePort = this.BindingBackUpData.SyncServicePort;
                this.SyncServiceLoggingLevel = this.BindingBackUpData.SyncServiceLoggingLevel;
                this.SyncServiceActiveProjectFile = this.BindingBackUpData.SyncServiceActiveProjectFile;
                this.EncryptData = this.BindingBackUpData.EncryptData;
                this.AcceptCommandMessages = this.BindingBackUpData.AcceptCommandMessages;
                this.AutoStartReadersOnServiceStart = this.BindingBackUpData.AutoStartReadersOnServiceStart;
            }
            this.BindingInEdit = false;
        }
        #endregion IEditableObject implementation

        #region Methods
        #region General
        /// <summary>
        /// Builds the common application data folder, then the short company name (skipped when
        /// empty), then the application name, each ending in a slash, and creates the folder if it
        /// is missing.
        /// </summary>
        public string getApplicationDataPath()
        {
            var sReturn = "";
            try
            {
                var sAppName = "ClearStream RFID";
                var sCompanyName = "MIROLIX";
                // The OEM constants replace both fallback names above. The fallbacks only remain
                // if constructing or reading the constants throws, and in that case the catch
                // returns before they are used.
                using (var pConstants = new OEM_Constants())
                {
                    sAppName = pConstants.Application_Name;
                    sCompanyName = pConstants.CompanyName_Short;
                }
                sReturn = MIROLIX_GenHelper.MakeDirEndInSlash(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
                if (sCompanyName != null && sCompanyName.Length > 0)
                    sReturn += MIROLIX_GenHelper.MakeDirEndInSlash(sCompanyName);

                sReturn += MIROLIX_GenHelper.MakeDirEndInSlash(sAppName);

                if (!Directory.Exists(sReturn))
                    Directory.CreateDirectory(sReturn);

            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
            // After a logged exception this returns whatever was built so far, which may be an
            // empty string.
            return sReturn;
        }
        #endregion

        #region File Paths
        /// <summary>
        /// path to the system info folder.
        /// </summary>
        public string AppSystemPath
        {
            get
            {
                // An empty value counts as unset, so the path is fetched from the instance manager
                // and its folder is created on the first read.
                if (this.m_sAppSystemPath == null || this.m_sAppSystemPath.Length <= 0)
                {
                    this.AppSystemPath = this.InstanceMgr.getSystemInfoPath();
                    this._createFoldersForSystem();
                }
                return this.m_sAppSystemPath;
            }
            set
            {
                if (value != this.m_sAppSystemPath)
                {
                    this.m_sAppSystemPath = value;
                }
            }
        }

        /// <summary>
        /// Filename of last open
        /// </summary>
        public string LastOpenFileName
        {
            get { return this.m_sLastOpenFileName; }
            set
            {
                // Raising PropertyChanged here runs the relative-path fixup in
                // _handleAppPropertyChanged, which may assign this property again with a rooted
                // path.
                if (value != this.m_sLastOpenFileName)
                {
                    this.m_sLastOpenFileName = value;
                    this.FirePropertyChanged("LastOpenFileName");
                }
            }
        }

        /// <summary>
        /// the recent projects
        /// </summary>
        public List<MIROLIX_Recent_Project> RecentProjects
        {
            // Created on first access. Entries are unique by FileName through addRecentProject and
            // insertRecentProjectToTop, and index 0 is saved as the last-open file.
            get
            {
                if (this.m_plRecentProjects == null)
                {
                    this.m_plRecentProjects = new List<MIROLIX_Recent_Project>();
                }
                return this.m_plRecentProjects;
            }
        }

        public string DefaultProjectsPath
        {
            get
            {
                // Also rebuilt when the stored directory no longer exists on disk, so a deleted
                // projects folder falls back to the default location.
                if (this.m_sDefaultProjectsPath == null || this.m_sDefaultProjectsPath.Length <= 0 ||
                    !Directory.Exists(this.m_sDefaultProjectsPath))
                {
                    string sAppName = "ClearStream RFID";
                    using (var pConstants = new OEM_Constants())
                    {
                        sAppName = pConstants.Application_Name;
                    }
                    string sTemp = null;
                    // Builds the user's documents folder, then the application name, then
                    // "Projects". For example, Documents becomes "Documents\<app name>\Projects\",
                    // and each missing level is created.
                    sTemp = MIROLIX_GenHelper.MakeDirEndInSlash(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    sTemp += MIROLIX_GenHelper.MakeDirEndInSlash(sAppName);
                    if (!Directory.Exists(sTemp))
                    {
                        Directory.CreateDirectory(sTemp);
                    }
                    string sPath = MIROLIX_GenHelper.MakeDirEndInSlash(sTemp + TPC_AppPrefs.STR_FILESUBDIR_PROJECTS);
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    // Stored through the setter, so the fallback raises PropertyChanged and marks
                    // the preferences modified when there are subscribers.
                    this.DefaultProjectsPath = sPath;
                }
                return this.m_sDefaultProjectsPath;
            }
            set 
            {
                if (value != this.m_sDefaultProjectsPath)
                {
                    this.m_sDefaultProjectsPath = value;
                    this.FirePropertyChanged("DefaultProjectsPath");
                }
            }
        }
        #endregion File Paths

        #region Sync Server
        public bool StartServerOnAppStart
        {
            // Read from and written to only the mgmtstudio server section. The service section
            // carries no such attribute.
            get { return this.m_bStartServerOnAppStart; }
            set
            {
                if (value != this.m_bStartServerOnAppStart)
                {
                    this.m_bStartServerOnAppStart = value;
                    this.FirePropertyChanged("StartServerOnAppStart");
                }
            }
        }
        /// <summary>
        /// the port for the sync server.
        /// </summary>
        public int SyncServerPort
        {
            get
            {
                return this.m_nServerPort;
            }
            set
            { 
                // Only a real change raises PropertyChanged, which marks server changes pending.
                // Assigning the same port leaves the flags untouched.
                if (value != this.m_nServerPort)
                {
                    this.m_nServerPort = value;
                    this.FirePropertyChanged("SyncServerPort");
                }
            }
        }

        /// <summary>
        /// the communication read timeout setting
        /// </summary>
        public int CommReadTimeout
        {
            get { return this.m_nCommReadTimeout; }
            set 
            {
                // In seconds by default, starting from the socket server's default read timeout. A
                // change raises PropertyChanged but sets no pending flag.
                if (value != this.m_nCommReadTimeout)
                {
                    this.m_nCommReadTimeout = value;
                    this.FirePropertyChanged("CommReadTimeout");
                }
            }
        }

        /// <summary>
        /// the logging level of the syncserver application.
        /// </summary>
        public eMIROLIX_SSLoggingLevel SyncServerLoggingLevel
        {
            get { return this.m_eServerLoggingLevel; }
            set
            {
                // Saved as a number on the log element and read back as the enum, defaulting to
                // INFORMATION.
                if (value != this.m_eServerLoggingLevel)
                {
                    this.m_eServerLoggingLevel = value;
                    this.FirePropertyChanged("SyncServerLoggingLevel");
                }
            }
        }
        #endregion Sync Server

        #region Sync Service
        public string SyncServiceActiveProjectFile
        {
            get 
            {
                // Starts as an empty string and is set on load from the activeproject element's
                // text.
                return (this.m_sServiceActiveProjectFile);
            }
            set
            {
                if (value != this.m_sServiceActiveProjectFile)
                {
                    this.m_sServiceActiveProjectFile = value;
                    this.FirePropertyChanged("SyncServiceActiveProjectFile");
                }
            }
        }

        /// <summary>
        /// the port for the sync service.
        /// </summary>
        public int SyncServicePort
        {
            get
            {
                return this.m_nServicePort;
            }
            set
            {
                // Only a real change raises PropertyChanged, which marks service changes pending.
                if (value != this.m_nServicePort)
                {
                    this.m_nServicePort = value;
                    this.FirePropertyChanged("SyncServicePort");
                }
            }
        }

        /// <summary>
        /// the logging level of the sync service.
        /// </summary>
        public eMIROLIX_SSLoggingLevel SyncServiceLoggingLevel
        {
            get { return this.m_eServiceLoggingLevel; }
            set
            {
                // Raises PropertyChanged on change but sets no pending flag.
                if (value != this.m_eServiceLoggingLevel)
                {
                    this.m_eServiceLoggingLevel = value;
                    this.FirePropertyChanged("SyncServiceLoggingLevel");
                }
            }
        }
        #endregion Sync Service

        #region XML work
        /// <summary>
        /// Appends at the end unless an entry with the same FileName exists, in which case only
        /// that entry's ProjectName is updated. A null argument is ignored.
        /// </summary>
        public void addRecentProject(MIROLIX_Recent_Project pProjectToAdd)
        {
            try
            {
                if (pProjectToAdd == null)
                    return;

                //check to make sure project is not already in the list.
                foreach (MIROLIX_Recent_Project item in this.RecentProjects)
                {
                    // FileName comparison is ordinal and case-sensitive, so "A.tpp" and "a.tpp"
                    // are kept as separate entries.
                    if (item.FileName == pProjectToAdd.FileName)
                    {
                        item.ProjectName = pProjectToAdd.ProjectName; //change the name since it may have been updated
                        return;                         //already here
                    }
                }
                this.RecentProjects.Add(pProjectToAdd);
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Moves an existing entry with the same FileName to index 0, or inserts a new one there.
        /// Index 0 is what the save writes as the last-open file.
        /// </summary>
        public void insertRecentProjectToTop(MIROLIX_Recent_Project pProjectToAdd)
        {
            //check to make sure project is not already in the list.
            foreach (MIROLIX_Recent_Project item in this.RecentProjects)
            {
                // With a non-empty list, a null argument throws here because there is no null
                // check or catch in this method.
                if (item.FileName == pProjectToAdd.FileName)
                {
                    //do move
                    this.RecentProjects.Remove(item);
                    // Leaving the loop straight after Remove keeps the foreach enumerator from
                    // advancing over the modified list, which would throw.
                    break;
                }
            }
            this.RecentProjects.Insert(0, pProjectToAdd);
        }

        public void initializeFromSettingsFile()
        {
            // The file path comes from the instance manager, and a missing file leaves the
            // preferences unchanged because fromXml(string) swallows FileNotFoundException.
            string sFile = this.InstanceMgr.findSystemInfoFileWithPath();
            this.fromXml(sFile);
            // The section readers assign through setters that set these flags, so they are cleared
            // to make freshly loaded values count as unchanged.
            this.m_bPendingServerChanges = false;
            this.m_bPendingServiceChanges = false;
        }

        /// <summary>
        /// Serialize app settings to file
        /// </summary>
        public void toXml()
        {
            //save app settings to xml file.
            string sFile = this.AppSystemPath + string.Format(TPC_AppPrefs.FMT_FILE_APPSETTINGS, this.CurrentVersion.ToString());
            // For example, with AppSystemPath "C:\Data\System\" and major version 3, this writes
            // "C:\Data\System\system3.tcs".
            this.toXml(sFile);
        }

        /// <summary>
        /// A writer failure is only logged; the writer is closed on that path too, and the file may
        /// be left partial.
        /// </summary>
        public void toXml(string sFilename)
        {
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(sFilename, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 4;
                writer.WriteStartDocument();
                writer.WriteStartElement(TPC_AppPrefs.XML_PREFSROOT);

                // The root element is opened and closed here, so the section writers only add
                // children inside it.
                this.toXml(writer);

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Writes mgmtstudio, then syncservice, then dsnfilters. Each section catches its own
        /// exceptions, so a failure in one is logged and the later sections are still attempted.
        /// </summary>
        public void toXml(XmlTextWriter xmlWriter)
        {
            try
            {
                if (xmlWriter == null)
                    return;

                this._writeXml_MgmtStudio(xmlWriter);
                this._writeXml_Service(xmlWriter);

                this._writeXml_DSNFilters(xmlWriter);

                // Cleared even when a section logged an error, because the section writers do not
                // rethrow.
                this.AppPrefsModified = false;
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }
        
        /// <summary>
        /// Read in xml data
        /// </summary>
        /// <param name="sFilename"></param>
        public void fromXml(string sFilename)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver stops XmlDocument from fetching external DTDs or entities while
                // loading the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(sFilename);
                // The XmlDocument built above is never null at this point.
                if (xmlDoc == null)
                    return;

                var xmlRoot = xmlDoc.DocumentElement;
                this.fromXml(xmlRoot);
            }
            catch (Exception pException)
            {
                //suppress the warning that the file was not found.(Not likely and the log entry can scare ppl.
                if (!pException.GetType().ToString().Equals("System.IO.FileNotFoundException",
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    this.EventLogger.logException(pException);
                }
            }
        }

        /// <summary>
        /// Read in xml data from an xmlelement.
        /// For use with readers.
        /// </summary>
        /// <param name="xmlRoot"></param>
        public void fromXml(XmlElement xmlRoot)
        {
            // Children are matched case-insensitively to the three section names, and any other
            // child is ignored. Sections apply in document order, which decides which section sets
            // the shared options last.
            try
            {
                if (xmlRoot == null)
                    return;

                //loop through subitems
                foreach (XmlNode xmlNode in xmlRoot.ChildNodes)
                {
                    if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_MGMTSTUDIO, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this._readXml_MgmtStudio(xmlNode);
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCSERVICE, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this._readXml_Service(xmlNode);
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_DSNFILTERS, StringComparison.InvariantCultureIgnoreCase))
                    {
                        this._readXml_DsnFilters(xmlNode);
                    }
                }
                // Cleared after reading because the setters used by the section readers set it.
                this.AppPrefsModified = false;
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        private void _readXml_MgmtStudio(XmlNode xmlSource)
        {
            try
            {
                if (xmlSource == null)
                    return;

                //read in attribs
                this.ShowExtras = MIROLIX_XmlHelper.AttributeAsBool(xmlSource, TPC_AppPrefs.XML_ATTRIB_SHOWEXTRAS, false);

                //loop through subitems
                foreach (XmlNode xmlNode in xmlSource.ChildNodes)
                {
                    if (xmlNode.Name.Equals(TPC_AppPrefs.XML_ATTRIB_DEFAULT_PROJECTPATH, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The path is the element's first child node value. An empty element has
                        // no child and leaves the current path unchanged.
                        if (xmlNode.FirstChild != null)
                            this.DefaultProjectsPath = xmlNode.FirstChild.Value;
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_RECENTPROJECTS, StringComparison.InvariantCultureIgnoreCase))
                    {
                        foreach (XmlNode recentNode in xmlNode.ChildNodes)
                        {
                            if (recentNode != null)
                            {
                                if (recentNode.Name.Equals(TPC_AppPrefs.XML_NODE_PROJECT))
                                {
                                    MIROLIX_Recent_Project pProject = new MIROLIX_Recent_Project();
                                    pProject.FileName = MIROLIX_XmlHelper.AttributeAsString(recentNode, TPC_AppPrefs.XML_ATTRIB_FILENAME, "");
                                    pProject.ProjectName = MIROLIX_XmlHelper.AttributeAsString(recentNode, TPC_AppPrefs.XML_ATTRIB_PROJNAME, "");
                                    // Goes through addRecentProject, so a duplicate FileName in
                                    // the file updates the existing entry's name instead of adding
                                    // a second entry.
                                    this.addRecentProject(pProject);
                                }
                                else if (recentNode.Name.Equals(TPC_AppPrefs.XML_NODE_LASTPROJECTFILENAME))
                                {
                                    this.LastOpenFileName = recentNode.InnerText;
                                }
                            }
                        }
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_WINDOWSETTINGS, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The window element is passed to the main form only when the form
                        // implements the XML reader interface. Otherwise it is skipped.
                        if (this.m_pMainForm != null && this.m_pMainForm is IPTS_XMLReader)
                            (this.m_pMainForm as IPTS_XMLReader).fromXML(xmlNode);
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCSERVER, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // False selects the server targets: StartServerOnAppStart, SyncServerPort
                        // and SyncServerLoggingLevel.
                        this._readXml_SyncServerSettings(xmlNode, false);
                    }
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Reads the syncservice section: the active project file text and a syncserver element
        /// applied to the service port and logging level.
        /// </summary>
        private void _readXml_Service(XmlNode xmlService)
        {
            try
            {
                if (xmlService == null)
                    return;

                //loop through subitems
                foreach (XmlNode xmlNode in xmlService.ChildNodes)
                {
                    if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCSERVICE_ACTIVEPROJECT, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (xmlNode.FirstChild != null)
                            this.SyncServiceActiveProjectFile = xmlNode.FirstChild.Value;
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCSERVER, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // True selects the service targets. The options and network flags are
                        // still written to the same shared fields the server section uses.
                        this._readXml_SyncServerSettings(xmlNode, true);
                    }
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Adds one filter list for each "dsnfilter" child (matched case-insensitively), and each
        /// list parses its own element.
        /// </summary>
        private void _readXml_DsnFilters(XmlNode xmlFilters)
        {
            try
            {
                if (xmlFilters == null)
                    return;

                foreach (XmlNode xmlNode in xmlFilters.ChildNodes)
                {
                    if (xmlNode.Name.Equals("dsnfilter", StringComparison.InvariantCultureIgnoreCase))
                    {
                        var pFilters = new MIROLIX_DataProviderFilterList();
                        pFilters.fromXml(xmlNode);
                        this.DataProviderFilters.Add(pFilters);
                    }
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Collects the port, auto-start flag and log level in locals and assigns them to server or
        /// service properties only after all children are read. The shared network flags are
        /// assigned immediately as they are read.
        /// </summary>
        private void _readXml_SyncServerSettings(XmlNode xmlServerSettings, bool bForSyncService)
        {
            try
            {
                if (xmlServerSettings == null)
                    return;

                bool bAutoStartServer = true;
                // Starts at 0, so a syncserver element without an options/network child assigns
                // port 0, not the default.
                int     nPort = 0;
                var     eLogLevel = eMIROLIX_SSLoggingLevel.INFORMATION;

                //loop through subitems
                foreach (XmlNode xmlNode in xmlServerSettings.ChildNodes)
                {
                    if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCOPTIONS, StringComparison.InvariantCultureIgnoreCase))
                    {
                        //NOTE: read in attribs first so the port will be correctly registered.
                        bAutoStartServer = MIROLIX_XmlHelper.AttributeAsBool(xmlNode, TPC_AppPrefs.XML_ATTRIB_AUTOSTARTSERVER, true);

                        //loop through subitems
                        foreach (XmlNode opsNode in xmlNode.ChildNodes)
                        {
                            if (opsNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCNETWORK, StringComparison.InvariantCultureIgnoreCase))
                            {
                                MIROLIX_XmlHelper.AttributeAsString(opsNode, TPC_AppPrefs.XML_NODE_SYNCADDRESS, "");
                                // Replaced inside the using block by the OEM default for the
                                // service or the server, and used only when the port attribute is
                                // missing.
                                int nDefaultPort = 4403;
                                using (var oemConstants = new OEM_Constants())
                                {
                                    if (bForSyncService)
                                        nDefaultPort = oemConstants.DefaultServicePort;
                                    else
                                        nDefaultPort = oemConstants.DefaultServerPort;
                                }

                                nPort = MIROLIX_XmlHelper.AttributeAsInt(opsNode, TPC_AppPrefs.XML_NODE_SYNCPORT, nDefaultPort);

                                //encrypt only
                                this.EncryptData = MIROLIX_XmlHelper.AttributeAsBool(opsNode, "encrypt", false);

                                //acceptcommandmessages
                                this.AcceptCommandMessages = MIROLIX_XmlHelper.AttributeAsBool(opsNode, TPC_AppPrefs.XML_ATTRIB_ACCEPTCOMMANDS, true);

                                //auto start readers on service start
                                this.AutoStartReadersOnServiceStart = MIROLIX_XmlHelper.AttributeAsBool(opsNode, TPC_AppPrefs.XML_ATTRIB_AUTOSTARTREADERSONSERVICESTART, true);

                                //command read timeout
                                try
                                {
                                    // The current timeout is the default for a missing attribute.
                                    // The inner catch also keeps the current value when reading
                                    // the attribute throws.
                                    int nTemp = this.CommReadTimeout;
                                    this.CommReadTimeout = MIROLIX_XmlHelper.AttributeAsInt(opsNode, TPC_AppPrefs.XML_ATTRIB_COMMREADTIMEOUT, nTemp);
                                }
                                catch
                                {
                                    ;
                                }
                            }
                        }
                    }
                    else if (xmlNode.Name.Equals(TPC_AppPrefs.XML_NODE_SYNCLOGGING, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // A missing level attribute gives INFORMATION, and the enum type is passed
                        // so the stored number maps back to the level.
                        eLogLevel = (eMIROLIX_SSLoggingLevel)MIROLIX_XmlHelper.AttributeAsEnum(xmlNode, 
                                                    TPC_AppPrefs.XML_NODE_SYNCLOGLEVEL, 
                                                    typeof(eMIROLIX_SSLoggingLevel),
                                                    eMIROLIX_SSLoggingLevel.INFORMATION);
                    }
                }

                //assign the values to the right prefs
                if (bForSyncService)
                {
                    // bAutoStartServer is read for the service too but not used, because the
                    // service has no auto-start setting.
                    this.SyncServicePort = nPort;
                    this.SyncServiceLoggingLevel = eLogLevel;
                }
                else
                {
                    this.StartServerOnAppStart = bAutoStartServer;
                    this.SyncServerPort = nPort;
                    this.SyncServerLoggingLevel = eLogLevel;
                }
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Writes, inside mgmtstudio: the optional showextras attribute, the defaultpath element,
        /// recentprojects (lastopen then each project), the main form's window settings, and a
        /// syncserver element whose layout _readXml_SyncServerSettings reads back.
        /// </summary>
        private void _writeXml_MgmtStudio(XmlTextWriter xmlWriter)
        {
            try
            {
                if (xmlWriter == null)
                    return;

                //NOTE:this section for appsettings save from tpconnect.
                xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_MGMTSTUDIO);
                    if (this.ShowExtras)
                    {
                        xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_SHOWEXTRAS, this.ShowExtras.ToString());
                    }
                    // Reading DefaultProjectsPath here can create the default projects folders and
                    // fire PropertyChanged if the stored path is missing.
                    xmlWriter.WriteElementString(TPC_AppPrefs.XML_ATTRIB_DEFAULT_PROJECTPATH, this.DefaultProjectsPath);
                    //recent file last saved.
                    xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_RECENTPROJECTS);
                        // The last-open entry comes from RecentProjects[0], not from
                        // LastOpenFileName, so insertRecentProjectToTop decides what is restored
                        // as last opened.
                        if (this.RecentProjects.Count >= 1)
                        {
                            xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_LASTPROJECTFILENAME);
                            xmlWriter.WriteString(this.RecentProjects[0].FileName);
                            xmlWriter.WriteEndElement();
                        }
                        //list of recent projects
                        foreach (MIROLIX_Recent_Project project in this.RecentProjects)
                        {
                            xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_PROJECT);
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_PROJNAME, project.ProjectName);
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_FILENAME, project.FileName);
                            xmlWriter.WriteEndElement();
                        }
                    xmlWriter.WriteEndElement();

                    //window settings
                    if (this.m_pMainForm != null && this.m_pMainForm is IPTS_XMLWriter)
                        (this.m_pMainForm as IPTS_XMLWriter).toXML(xmlWriter, false);

                    //server
                    xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCSERVER);
                        xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCOPTIONS);
                        // Written as "True"/"False" through Boolean.ToString, which the reader
                        // parses back with the helper's bool reader.
                        xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_AUTOSTARTSERVER, this.StartServerOnAppStart.ToString());
                            xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCNETWORK);

                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCADDRESS, "");

                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCPORT, this.SyncServerPort.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_ENCRYPTDATA, this.EncryptData.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_ACCEPTCOMMANDS, this.AcceptCommandMessages.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_AUTOSTARTREADERSONSERVICESTART, this.AutoStartReadersOnServiceStart.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_COMMREADTIMEOUT, this.CommReadTimeout.ToString());
                            xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCLOGGING);
                        // The level is written as a number string, which the reader turns back
                        // into the enum.
                        xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCLOGLEVEL, this.SyncServerLoggingLevel.GetHashCode().ToString());
                        xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();

                xmlWriter.WriteEndElement();
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }

        /// <summary>
        /// Same syncserver layout as the server section but with service values and no auto-start
        /// attribute. The writer has no null check, so a null writer throws and the exception is
        /// logged.
        /// </summary>
        private void _writeXml_Service(XmlTextWriter xmlWriter)
        {
            try
            {
                xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCSERVICE);
                    // WriteElementString with an empty active project writes an empty element,
                    // which reads back without a first child and leaves the value unchanged.
                    xmlWriter.WriteElementString(TPC_AppPrefs.XML_NODE_SYNCSERVICE_ACTIVEPROJECT, this.SyncServiceActiveProjectFile);
                    xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCSERVER);
                        xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCOPTIONS);
                            xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCNETWORK);

                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCADDRESS, "");

                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCPORT, this.SyncServicePort.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_ENCRYPTDATA, this.EncryptData.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_ACCEPTCOMMANDS, this.AcceptCommandMessages.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_AUTOSTARTREADERSONSERVICESTART, this.AutoStartReadersOnServiceStart.ToString());
                            xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_COMMREADTIMEOUT, this.CommReadTimeout.ToString());
                            xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                        xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_SYNCLOGGING);
                        xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_NODE_SYNCLOGLEVEL, this.SyncServiceLoggingLevel.GetHashCode().ToString());
                        xmlWriter.WriteEndElement();
                    xmlWriter.WriteEndElement();
                xmlWriter.WriteEndElement();
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }
        
        public void _writeXml_DSNFilters(XmlTextWriter xmlWriter)
        {
            try
            {
                // The dsnfilters element is always written, even when there are no filter lists,
                // and each list writes its own child element.
                xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_DSNFILTERS);
                foreach (MIROLIX_DataProviderFilterList pFilters in this.DataProviderFilters)
                {
                    pFilters.toXml(xmlWriter);
                }
                xmlWriter.WriteEndElement();
            }
            catch (Exception pException)
            {
                this.EventLogger.logException(pException);
            }
        }
        #endregion
        
        #region Support Methods
        private void _createFoldersForSystem()
        {
            // CreateDirectory does nothing when the folder already exists. This is reached from
            // the AppSystemPath getter after the path has been assigned.
            Directory.CreateDirectory(this.AppSystemPath);
        }
        #endregion Support Methods
        #endregion Methods
    }
}

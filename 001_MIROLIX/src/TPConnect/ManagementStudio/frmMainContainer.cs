/*
 * Hosts three panes (configuration, reader start/stop and data viewer) inside the central panel
 * and routes the menu, toolbar and pane buttons to the application object TheApp for project,
 * dialog and server work. Each pane is built on first request from a controller's EditForm,
 * embedded as a borderless child and cached in its button's Tag until the project's windows are
 * closed. The window title and the Enabled state of two pane buttons are bound to properties and
 * refreshed by FirePropertyChanged or by the application's own PropertyChanged. Server status
 * changes update the status label, and the profile manager's save/load progress events drive a
 * progress bar. Window geometry and the last pane are written to and read from XML, and the Shown
 * handler reopens that pane.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using MIROLIX.Helpers;
using MIROLIX.Net;
using MIROLIX.TracerPlus.IO;

namespace MIROLIX.TPConnect.ManagementStudio
{
    public partial class frmMainContainer : Form, IPTS_XMLWriter, IPTS_XMLReader, INotifyPropertyChanged
    {
        /// <summary>
        /// View ids passed to _setVisibleForm and kept in m_nViewId, which is saved as the
        /// "lastview" attribute, so renumbering them changes which pane saved settings reopen.
        /// </summary>
        private const int INT_FORM_CONFIGURATION = 0;
        private const int INT_FORM_SYNCHRONIZATION = 1;
        private const int INT_FORM_DATAVIEWER = 2;

        /// <summary>
        /// Backing field for TheApp; _handleApplicationPropertyChanged reads the profile manager
        /// through it.
        /// </summary>
        private MIROLIX_Application_TPC m_pApplication;
        /// <summary>
        /// Pane last brought to front; it stays null until a pane is first shown.
        /// </summary>
        private Form m_CurrentForm;
        /// <summary>
        /// Base window title, replaced by the OEM application title in _initForOEM before the title
        /// binding is made.
        /// </summary>
        private string STR_WINDOW_TITLE = "ClearStream RFID - Connect Your Data";
        /// <summary>
        /// -1 means no pane has been chosen; fromXML can set it from saved settings before Shown
        /// runs.
        /// </summary>
        private int m_nViewId = -1;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for listeners, then re-reads the local bindings to that member so
        /// the title or buttons update in either case.
        /// </summary>
        protected void FirePropertyChanged(string sPropertyName)
        {
            // With no subscribers the event is skipped, but the bindings below are still re-read.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
            _readBindings(sPropertyName);
        }

        /// <summary>
        /// Mono's simple bindings do not listen to INotifyPropertyChanged, so the bindings of the
        /// title and the pane buttons to a member that changed are read again.
        /// </summary>
        private void _readBindings(string sDataMember)
        {
            // Only the form and these two buttons are scanned; a binding on any other control to
            // the same member is not refreshed here.
            foreach (Control pControl in new Control[] { this, btnSynchronize, btnDataViewer })
            {
                foreach (Binding pBinding in pControl.DataBindings)
                {
                    // Exact, case-sensitive match: "ActiveProfileFileName" hits the form's Text
                    // binding, while "ProfileMgrContainsProfiles" hits both buttons' Enabled
                    // bindings.
                    if (pBinding.BindingMemberInfo.BindingMember == sDataMember)
                    {
                        // Copies the current value from the data source into the bound control
                        // property.
                        pBinding.ReadValue();
                    }
                }
            }
        }

        /// <summary>
        /// The application object all handlers work through; the constructor sets it, so handlers
        /// other than the guarded ones assume it is not null.
        /// </summary>
        public MIROLIX_Application_TPC TheApp
        {
            get { return m_pApplication; }
            // Each assignment subscribes to the new application's PropertyChanged and leaves any
            // earlier subscription in place; a null value throws on the subscription line.
            set
            {
                m_pApplication = value;
                m_pApplication.PropertyChanged += new PropertyChangedEventHandler(_handleApplicationPropertyChanged);
            }
        }

        /// <summary>
        /// Source of the bound window title: any missing link gives the base title, otherwise the
        /// file name without its folder is appended, so a working file ending in \proj\site.xml
        /// gives "&lt;title&gt; - site.xml".
        /// </summary>
        public string ActiveProfileFileName
        {
            get
            {
                if (TheApp == null)
                    return STR_WINDOW_TITLE;
                if (TheApp.ProfileMgr == null)
                    return STR_WINDOW_TITLE;
                if (TheApp.ProfileMgr.WorkingFilenameWithPath == null)
                    return STR_WINDOW_TITLE;
                return STR_WINDOW_TITLE + " - " + Path.GetFileName(TheApp.ProfileMgr.WorkingFilenameWithPath);
            }
        }

        /// <summary>
        /// The getter returns the enum's default value rather than a stored state; the setter
        /// ignores the assigned value and copies TheApp.ServerStatus into the status label, so any
        /// assignment just refreshes that text.
        /// </summary>
        public eMIROLIX_ServerState ServerState
        {
            get { return default(eMIROLIX_ServerState); }
            set { lblAppStatus_ServerRunning.Text = TheApp.ServerStatus; }
        }

        /// <summary>
        /// Order matters: controls must exist before _initForOEM edits them, and STR_WINDOW_TITLE
        /// must hold the OEM title before the title binding first reads ActiveProfileFileName.
        /// </summary>
        public frmMainContainer()
        {
            InitializeComponent();
            _initForOEM();
            TheApp = new MIROLIX_Application_TPC(this);
            // Removing the handler before adding it keeps a single subscription to the server
            // status.
            if (TheApp.SyncMgr != null && TheApp.SyncMgr.TPConnectServer != null && ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus != null)
            {
                ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus.PropertyChanged -= new PropertyChangedEventHandler(_handleAppServerPropertyChanged);
                ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus.PropertyChanged += new PropertyChangedEventHandler(_handleAppServerPropertyChanged);
            }
            // Reads the same chain as above without its null checks, so SyncMgr, its server and
            // ServerStatus must exist once the application is constructed.
            ServerState = ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus.ServerState;
            // The form's Text follows ActiveProfileFileName; it changes only when
            // FirePropertyChanged re-reads it.
            MIROLIX_FormHelper.bindControlToSimpleObject(this, "Text", this, "ActiveProfileFileName", new BindingContext(), true);
            // Both pane buttons are enabled only while the application reports profiles;
            // _handleApplicationPropertyChanged re-reads them when that property is announced.
            MIROLIX_FormHelper.bindControlToSimpleObject(this, "btnSynchronize", "Enabled", TheApp, "ProfileMgrContainsProfiles", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this, "btnDataViewer", "Enabled", TheApp, "ProfileMgrContainsProfiles", new BindingContext(), true);
        }

        private void _initForOEM()
        {
            // The OEM constants object is disposed at the end of the using block, so every
            // branding value is copied out inside it.
            using (global::CS.OEM.OEM_Constants oemConstants = new global::CS.OEM.OEM_Constants())
            {
                imgTPCLogo.Image = oemConstants.MainFormImageMedallion;
                mnuHelp_About.Text = "About " + oemConstants.Application_Title;
                this.Text = oemConstants.Application_Title;
                // The title binding (ActiveProfileFileName) starts from this title.
                STR_WINDOW_TITLE = oemConstants.Application_Title;
                mnuHelp_Feedback.Visible = oemConstants.HelpMenu_ShowFeedbackOption;
                mnuHelp_Help.Visible = oemConstants.HelpMenu_ShowCHMHelpOption;
                mnuHelp_PDF.Visible = oemConstants.HelpMenu_ShowPDFHelpOption;
                // The help toolbar button and its separator follow the same flag as the Help menu
                // item, so hiding that help hides all three.
                toolHelp.Visible = oemConstants.HelpMenu_ShowCHMHelpOption;
                toolStripSeparator1.Visible = oemConstants.HelpMenu_ShowCHMHelpOption;
            }
        }

        private void _handleAppServerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only "ServerState" changes are handled; the chain is checked again because the
            // handler runs later than the constructor's check.
            if (e.PropertyName.Equals("ServerState") && TheApp.SyncMgr != null && TheApp.SyncMgr.TPConnectServer != null && ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus != null)
            {
                ServerState = ((MIROLIX_SocketServer)TheApp.SyncMgr.TPConnectServer).ServerStatus.ServerState;
            }
        }

        private void _handleApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-reads any local binding named by the application, such as the button Enabled
            // bindings.
            _readBindings(e.PropertyName);
            // When a new profile manager is announced (name compared case-insensitively), its
            // save/load notifier is hooked; remove-then-add keeps one handler per event if the
            // same manager is announced again, and a replaced manager's handlers are not removed.
            if (e.PropertyName.Equals("ProfileMgr", StringComparison.InvariantCultureIgnoreCase))
            {
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgressStart -= new ProgressStartEventHandler(_handleProjectLoadProgressStart);
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgress -= new ProgressMadeEventHandler(_handleProjectLoadProgressMade);
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgressComplete -= new ProgressStartEventHandler(_handleProjectLoadProgressComplete);
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgressStart += new ProgressStartEventHandler(_handleProjectLoadProgressStart);
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgress += new ProgressMadeEventHandler(_handleProjectLoadProgressMade);
                m_pApplication.ProfileMgr.ProgressNotifier_SaveLoad.evtProgressComplete += new ProgressStartEventHandler(_handleProjectLoadProgressComplete);
            }
        }

        private void _handleProjectLoadProgressStart(object sender, MIROLIX_Progress_EventArgs e)
        {
            // Each step event advances by one, so a MaxProgress of 40 needs 40 step events to fill
            // the bar.
            progLoadStatus.Maximum = e.MaxProgress;
            progLoadStatus.Value = 0;
            progLoadStatus.Step = 1;
            progLoadStatus.Visible = true;
        }

        private void _handleProjectLoadProgressMade(object sender, MIROLIX_Progress_EventArgs e)
        {
            progLoadStatus.PerformStep();
        }

        private void _handleProjectLoadProgressComplete(object sender, MIROLIX_Progress_EventArgs e)
        {
            // Only a completed run fills and hides the bar and refreshes the title, since a save
            // or load can change the working file name.
            if (e.IsProgressComplete)
            {
                progLoadStatus.Value = progLoadStatus.Maximum;
                progLoadStatus.Visible = false;
                FirePropertyChanged("ActiveProfileFileName");
            }
        }

        /// <summary>
        /// Maps a view id to its button; on first request the pane is built from a controller for
        /// the current ProfileMgr, cached in the button's Tag and reused afterwards. With bVisible
        /// false or an unknown id, nothing is built or selected and only the current pane is
        /// re-fronted.
        /// </summary>
        private void _setVisibleForm(int nViewId, bool bVisible)
        {
            Button selectedButton = null;
            if (nViewId == INT_FORM_CONFIGURATION)
            {
                if (bVisible)
                {
                    if (btnConfigure.Tag == null)
                    {
                        MIROLIX_SyncProfileMgr_TP_Controller configController = new MIROLIX_SyncProfileMgr_TP_Controller(TheApp.ProfileMgr);
                        Form configViewer = (MIROLIX_SyncProfileMgr_TP_Viewer)configController.EditForm;
                        // A form must stop being top-level before it can be given a parent
                        // control; WinForms rejects a top-level form as a child.
                        configViewer.TopLevel = false;
                        configViewer.FormBorderStyle = FormBorderStyle.None;
                        configViewer.Dock = DockStyle.Fill;
                        configViewer.BackColor = pnlMainContainer.BackColor;
                        configViewer.Parent = pnlMainContainer;
                        configViewer.Show();
                        configViewer.BringToFront();
                        // The cached pane holds the ProfileMgr it was built with;
                        // closeCurrenProjectWindows clears the Tag so the next request builds one
                        // for the new manager.
                        btnConfigure.Tag = configViewer;
                    }
                    selectedButton = btnConfigure;
                    m_CurrentForm = (Form)btnConfigure.Tag;
                    m_nViewId = INT_FORM_CONFIGURATION;
                }
            }
            else if (nViewId == INT_FORM_SYNCHRONIZATION)
            {
                if (bVisible)
                {
                    if (btnSynchronize.Tag == null)
                    {
                        MIROLIX_ProfileMgr_ReaderStartStop_Controller startStopController = new MIROLIX_ProfileMgr_ReaderStartStop_Controller(TheApp.ProfileMgr);
                        MIROLIX_ProfileMgr_ReaderStartStop_Viewer startStopViewer = (MIROLIX_ProfileMgr_ReaderStartStop_Viewer)startStopController.EditForm;
                        startStopViewer.TopLevel = false;
                        startStopViewer.FormBorderStyle = FormBorderStyle.None;
                        startStopViewer.Dock = DockStyle.Fill;
                        startStopViewer.BackColor = pnlMainContainer.BackColor;
                        startStopViewer.Parent = pnlMainContainer;
                        startStopViewer.Show();
                        btnSynchronize.Tag = startStopViewer;
                    }
                    selectedButton = btnSynchronize;
                    m_CurrentForm = (Form)btnSynchronize.Tag;
                    m_nViewId = INT_FORM_SYNCHRONIZATION;
                }
            }
            else if (nViewId == INT_FORM_DATAVIEWER)
            {
                if (bVisible)
                {
                    if (btnDataViewer.Tag == null)
                    {
                        MIROLIX_SyncProfileMgr_Data_Controller dataController = new MIROLIX_SyncProfileMgr_Data_Controller(TheApp.ProfileMgr);
                        MIROLIX_SyncProfileMgr_DataViewer dataViewer = (MIROLIX_SyncProfileMgr_DataViewer)dataController.EditForm;
                        dataViewer.TopLevel = false;
                        dataViewer.FormBorderStyle = FormBorderStyle.None;
                        dataViewer.Dock = DockStyle.Fill;
                        dataViewer.BackColor = pnlMainContainer.BackColor;
                        dataViewer.Parent = pnlMainContainer;
                        dataViewer.Show();
                        btnDataViewer.Tag = dataViewer;
                    }
                    selectedButton = btnDataViewer;
                    m_CurrentForm = (Form)btnDataViewer.Tag;
                    m_nViewId = INT_FORM_DATAVIEWER;
                }
            }
            // Shown for both new and cached panes; when no button was selected,
            // _setMenuButtonSelected returns early and the highlight stays as it was.
            if (m_CurrentForm != null)
            {
                _setMenuButtonSelected(selectedButton);
                m_CurrentForm.BringToFront();
            }
        }

        /// <summary>
        /// Close raises FormClosing, which can still be cancelled; the server is stopped only when
        /// the window has closed.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
            if (IsDisposed)
                TheApp.stopServer();
        }

        /// <summary>
        /// Guarded like the other project commands; the title is refreshed because the chosen file
        /// name may differ.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (TheApp == null)
                return;
            TheApp.saveAsProject();
            FirePropertyChanged("ActiveProfileFileName");
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _openProject();
        }

        private void toolOpen_Click(object sender, EventArgs e)
        {
            _openProject();
        }

        /// <summary>
        /// Order: the application may refuse to close the current project, which aborts; a null
        /// file from the dialog also aborts, but only after the current project was already closed.
        /// </summary>
        private void _openProject()
        {
            if (TheApp == null)
                return;
            if (!TheApp.closeCurrentProject())
                return;
            string projectFile = TheApp.showOpenProjectDialog();
            if (projectFile == null)
                return;
            // Old panes are closed before ProfileMgr is replaced so that later requests build
            // panes for the new manager rather than reuse ones bound to the old one.
            closeCurrenProjectWindows();
            TheApp.ProfileMgr = new MIROLIX_SyncProfileMgr_TP();
            TheApp.openExistingProject(projectFile);
            // The configuration pane is always shown after opening, whatever pane was active
            // before.
            _setVisibleForm(INT_FORM_CONFIGURATION, true);
            FirePropertyChanged("ActiveProfileFileName");
        }

        /// <summary>
        /// Also handles the File Save menu item.
        /// </summary>
        private void toolSave_Click(object sender, EventArgs e)
        {
            if (TheApp == null)
                return;
            TheApp.saveCurrentProject();
            FirePropertyChanged("ActiveProfileFileName");
        }

        /// <summary>
        /// Runs after the constructor, once the window is first shown: settings load, then
        /// initialisation, then the OEM check.
        /// </summary>
        private void frmMainContainer_Shown(object sender, EventArgs e)
        {
            TheApp.openApplicationSettings();
            // ShowExtras is known once the settings are loaded.
            mnuTools_ManageTasks.Visible = TheApp.ApplicationPrefs.ShowExtras;
            TheApp.initApplication();
            if (!TheApp.ApplicationPrefs.ValidateOEM)
            {
                MessageBox.Show("Unable to load required system files. Please reinstall the application and try again.");
                // After shutDown the code below still runs, so the last view can still be
                // reopened.
                TheApp.shutDown();
            }
            // m_nViewId is other than -1 only if fromXML read a "lastview" value.
            if (m_nViewId != -1)
            {
                _setVisibleForm(m_nViewId, true);
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TheApp.showAboutDialog();
        }

        private void configureToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_CONFIGURATION, true);
        }

        private void synchronizeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_SYNCHRONIZATION, true);
        }

        private void dataViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_DATAVIEWER, true);
        }

        private void frmMainContainer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With no profile manager the window closes without stopping or asking to save.
            if (TheApp.ProfileMgr == null)
                return;
            // Readers are stopped before asking, so they stay stopped even if the close is then
            // cancelled.
            TheApp.ProfileMgr.stopAll();
            if (TheApp.ProfileMgr.ProfilePropertyChanged)
            {
                DialogResult result = TheApp.showProjectSaveDialog();
                // Yes or OK saves and lets the window close; Cancel keeps it open; any other
                // answer, such as No, closes without saving.
                if (result == DialogResult.Yes || result == DialogResult.OK)
                {
                    TheApp.saveCurrentProject();
                    return;
                }
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Writes one windowsettings element; bAsExport is not used, so export and normal saves
        /// write the same attributes, for example windowstate="Maximized" and lastview="2" for the
        /// data viewer.
        /// </summary>
        public void toXML(XmlTextWriter xmlDest, bool bAsExport)
        {
            xmlDest.WriteStartElement("windowsettings");
            xmlDest.WriteAttributeString("windowstate", WindowState.ToString());
            xmlDest.WriteAttributeString("top", this.Top.ToString());
            xmlDest.WriteAttributeString("height", this.Height.ToString());
            xmlDest.WriteAttributeString("left", this.Left.ToString());
            xmlDest.WriteAttributeString("width", this.Width.ToString());
            xmlDest.WriteAttributeString("lastview", m_nViewId.ToString());
            xmlDest.WriteEndElement();
        }

        public void toXML_v1(XmlTextWriter xmlDest)
        {
            toXML(xmlDest, false);
        }

        /// <summary>
        /// A null node leaves the window as it is; a missing windowstate means Maximized and a
        /// missing lastview means -1.
        /// </summary>
        public void fromXML(XmlNode xmlSource)
        {
            if (xmlSource == null)
                return;
            WindowState = (FormWindowState)MIROLIX_XmlHelper.AttributeAsEnum(xmlSource, "windowstate", typeof(FormWindowState), FormWindowState.Maximized);
            m_nViewId = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, "lastview", -1);
            // Position and size are applied only in the Normal state, defaulting to 10,10 and 800
            // by 600, so a maximized window keeps its current bounds.
            if (WindowState == FormWindowState.Normal)
            {
                this.Top = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, "top", 10);
                this.Left = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, "left", 10);
                this.Width = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, "width", 800);
                this.Height = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, "height", 600);
            }
        }

        /// <summary>
        /// The registration dialog is modal; the restart dialog follows whatever the user did in
        /// it.
        /// </summary>
        private void registrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmRegistration registrationForm = new frmRegistration();
            registrationForm.MIROLIXApplication = TheApp;
            registrationForm.initForm(1);
            registrationForm.ShowDialog();
            TheApp.showRestartDialog();
        }

        private void eventLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Non-modal; each click opens another log window over the same logger.
            frmLogWindow logWindow = new frmLogWindow(TheApp.EventLogger);
            logWindow.SyncMgr = TheApp.SyncMgr;
            logWindow.Show();
        }

        private void serverActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This menu item is hidden by default; it needs SyncMgr to exist.
            TPConnect_SyncServer.MIROLIX_SocketServer_TPC_Controller serverController = new TPConnect_SyncServer.MIROLIX_SocketServer_TPC_Controller();
            serverController.SocketServer = TheApp.SyncMgr.TPConnectServer;
            serverController.showEditForm();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TheApp.showAppPrefsDialog();
        }

        private void syncActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Guards against a missing application or sync manager before building the non-modal
            // monitor.
            if (TheApp == null)
                return;
            if (TheApp.SyncMgr == null)
                return;
            frmActivityMonitor activityMonitor = new frmActivityMonitor(TheApp.SyncMgrListController, TheApp.SyncMgr.TPConnectServer);
            activityMonitor.Show();
        }

        private void toolNew_Click(object sender, EventArgs e)
        {
            _createNewProject();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _createNewProject();
        }

        /// <summary>
        /// Same sequence as _openProject without the file dialog: a refused close aborts, otherwise
        /// panes are closed and an empty ProfileMgr replaces the old one.
        /// </summary>
        private void _createNewProject()
        {
            if (!TheApp.closeCurrentProject())
                return;
            closeCurrenProjectWindows();
            TheApp.ProfileMgr = new MIROLIX_SyncProfileMgr_TP();
            _setVisibleForm(INT_FORM_CONFIGURATION, true);
            FirePropertyChanged("ActiveProfileFileName");
        }

        /// <summary>
        /// The windows are left open when the application does not release the current project.
        /// </summary>
        /// <returns>True if the current project was closed.</returns>
        public bool closeCurrentProject()
        {
            // If the application refuses to close the project, the panes and title are left
            // untouched.
            if (!TheApp.closeCurrentProject())
                return false;
            closeCurrenProjectWindows();
            FirePropertyChanged("ActiveProfileFileName");
            return true;
        }

        /// <summary>
        /// Closes each cached pane and clears its Tag so _setVisibleForm rebuilds it; m_CurrentForm
        /// keeps its reference to the last closed pane.
        /// </summary>
        public void closeCurrenProjectWindows()
        {
            if (btnConfigure.Tag != null)
            {
                ((Form)btnConfigure.Tag).Close();
                btnConfigure.Tag = null;
            }
            if (btnSynchronize.Tag != null)
            {
                ((Form)btnSynchronize.Tag).Close();
                btnSynchronize.Tag = null;
            }
            if (btnDataViewer.Tag != null)
            {
                ((Form)btnDataViewer.Tag).Close();
                btnDataViewer.Tag = null;
            }
        }

        /// <summary>
        /// Empty; the progress bar follows the profile manager's events instead.
        /// </summary>
        public void setProgressMax(int nMax)
        {
        }

        public void progressStep()
        {
        }

        private void btnConfigure_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_CONFIGURATION, true);
        }

        private void btnSynchronize_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_SYNCHRONIZATION, true);
        }

        private void btnDataViewer_Click(object sender, EventArgs e)
        {
            _setVisibleForm(INT_FORM_DATAVIEWER, true);
        }

        private void _setMenuButtonSelected(Button pButton)
        {
            // A null button leaves the current highlight unchanged.
            if (pButton == null)
                return;
            // All three buttons are reset to the unselected colour and black text, then only the
            // chosen button is lightened.
            btnConfigure.BackColor = Color.FromArgb(209, 230, 236);
            btnSynchronize.BackColor = Color.FromArgb(209, 230, 236);
            btnDataViewer.BackColor = Color.FromArgb(209, 230, 236);
            btnConfigure.ForeColor = Color.Black;
            btnSynchronize.ForeColor = Color.Black;
            btnDataViewer.ForeColor = Color.Black;
            pButton.BackColor = Color.FromArgb(234, 245, 249);
        }

        private void mnuHelp_Help_Click(object sender, EventArgs e)
        {
            // Opens help at its table of contents through the application's help provider.
            TheApp.App_HelpProvider.MIROLIX_ShowHelp(this, HelpNavigator.TableOfContents, null);
        }

        private void mnuHelp_Feedback_Click(object sender, EventArgs e)
        {
            string redirectUrl = "http://www.helpdesk.example/desktop/redirects/redirector.php?";
            string productName = "ClearStream RFID";
            string productVersion = "3.0.0";
            // The defaults above are always replaced by the OEM values inside this block.
            using (global::CS.OEM.OEM_Constants oemConstants = new global::CS.OEM.OEM_Constants())
            {
                redirectUrl = oemConstants.WebSiteRedirecter;
                productName = oemConstants.Application_Name;
                productVersion = oemConstants.Application_Version;
            }
            string redirectPage = "rp=feedback";
            string versionParam = "v=" + productVersion;
            string productParam = "pn=" + productName;
            // Built as redirecter + "rp=feedback&v=<version>&pn=<name>"; values are joined without
            // URL encoding, so a name with spaces goes into the query as is.
            string feedbackUrl = redirectUrl + redirectPage + "&" + versionParam + "&" + productParam;
            // Starting a URL hands it to the system's default handler.
            Process.Start(feedbackUrl);
        }

        private void manageTasksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTasks tasksForm = new frmTasks();
            tasksForm.ShowDialog();
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TheApp.exportCurrentProject();
        }

        private void asNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TheApp.importExistingProject(true);
            _setVisibleForm(INT_FORM_CONFIGURATION, true);
            FirePropertyChanged("ActiveProfileFileName");
        }

        private void addToOpenProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TheApp.importExistingProject(false);
        }

        private void mnuHelpAsPDF_Click(object sender, EventArgs e)
        {
            string pdfUrl = "http://www.helpdesk.example/desktop/redirects/redirector.php?rp=userguide_pdf";
            using (global::CS.OEM.OEM_Constants oemConstants = new global::CS.OEM.OEM_Constants())
            {
                // The default is always replaced by the OEM redirecter joined to the PDF help
                // path.
                pdfUrl = oemConstants.WebSiteRedirecter + oemConstants.Help_URLForPDF;
            }
            Process.Start(pdfUrl);
        }

        private void startActiveReadersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The licence check runs after startServer returns, so the message appears after
                // the start call; exceptions from either step go to the message box below.
                TheApp.startServer();
                if (TheApp.LicenseMgr != null && !TheApp.LicenseMgr.Licensed_TPConnect)
                {
                    MessageBox.Show("ClearStream cannot start reading until it is registered or has a valid trial key.\r\nSelect Tools-->Registration from the menu for more information.");
                    return;
                }
            }
            catch (Exception ex)
            {
                string message = "Error starting active Readers:\r\n" + ex.Message;
                MessageBox.Show(message);
            }
        }

        private void stopActiveReadersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception while stopping is reported in a message box instead of being
                // thrown.
                TheApp.stopServer();
            }
            catch (Exception ex)
            {
                string message = "Error stopping active readers\r\n" + ex.Message;
                MessageBox.Show(message);
            }
        }

        private void sendCommandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            src.core.frmCommandWindow commandWindow = new src.core.frmCommandWindow();
            commandWindow.Show();
        }

        private void readerListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs a current ProfileMgr; this menu item is hidden by default.
            TheApp.ProfileMgr.DeviceMgr.showDeviceMgrDeviceList();
        }

        /// <summary>
        /// The emulator object is shown as a control, so it must derive from Control or the cast
        /// throws.
        /// </summary>
        private void virtualSiteSurveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ((Control)TheApp.RfidEmulator).Show();
        }
    }
}

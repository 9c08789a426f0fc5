/*
 * Drives the Management Studio's main window and its dialogs in-process. Each test works in a
 * fresh temporary folder, and newMain points the window's settings, log, licence and project paths
 * at it. Every form a test makes or finds goes into m_aForms, so Dispose can stop each main
 * window's server and dispose every form before deleting the folder. Dispose removes the company
 * folder under common application data only if the constructor found it absent. A blocking prompt
 * is answered by a Windows Forms timer started before the call, since its Tick runs inside the
 * modal loop; waitFor polls for state that changes asynchronously.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CS.OEM;
using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.Net;
using MIROLIX.TPConnect;
using MIROLIX.TPConnect.ManagementStudio;
using MIROLIX.TracerPlus.IO;
using TPConnect_SyncServer;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// The Management Studio's jobs, through the main window and its application object, behind
    /// the OEM check: the window is made but never shown (showing it runs the check, which fails
    /// and shows its message), and the code behind each dialog is called with a file name.
    /// </summary>
    [Collection("ServiceControl")]
    public class ManagementStudioTests : IDisposable
    {
        /// <summary>
        /// Ends with a separator because paths below are built by plain concatenation (m_sDir +
        /// "in.txt") and the same string is handed to the application's path settings; the GUID
        /// keeps separate runs from sharing a folder.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "ms_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        /// <summary>
        /// Forms that Dispose closes; a form a test shows or finds must be added here, or Dispose
        /// does not dispose it.
        /// </summary>
        private readonly List<Form> m_aForms = new List<Form>();
        private readonly string m_sAppDataRoot;
        /// <summary>
        /// Read before any test step, so Dispose deletes the application data folder only when it
        /// appeared during the test, leaving a folder that was already there alone.
        /// </summary>
        private readonly bool m_bAppDataRootExisted;
        /// <summary>
        /// The caption expected for an untitled project; the open test expects it followed by " - "
        /// and the file name.
        /// </summary>
        private string m_sApplicationTitle;

        public ManagementStudioTests()
        {
            Directory.CreateDirectory(m_sDir);
            // The application builds its system folder under the common application data folder
            // before its paths can be set; what it makes there is removed afterwards.
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                m_sAppDataRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), pOEM.CompanyName_Short);
                m_sApplicationTitle = pOEM.Application_Title;
            }
            m_bAppDataRootExisted = Directory.Exists(m_sAppDataRoot);
        }

        public void Dispose()
        {
            foreach (Form pForm in m_aForms)
            {
                // A main window's application may have its sync server running, as in the server
                // tests; it is stopped before the window is disposed.
                if (pForm is frmMainContainer)
                {
                    ((frmMainContainer)pForm).TheApp.stopServer();
                }
                pForm.Dispose();
            }
            // Recursive delete, done after every form in the list has been disposed.
            Directory.Delete(m_sDir, true);
            if (!m_bAppDataRootExisted && Directory.Exists(m_sAppDataRoot))
            {
                Directory.Delete(m_sAppDataRoot, true);
            }
        }

        /// <summary>
        /// The main window with the settings, log, licence and projects in the test folder.
        /// </summary>
        private frmMainContainer newMain()
        {
            // Constructing the window creates its application object, TheApp; the window is not
            // shown here, so its Shown handler does not run.
            frmMainContainer pMain = new frmMainContainer();
            m_aForms.Add(pMain);
            // The four paths are redirected before any step loads or saves, so preferences, the
            // log file and the licence file land in m_sDir.
            pMain.TheApp.ApplicationPrefs.AppSystemPath = m_sDir;
            pMain.TheApp.ApplicationPrefs.DefaultProjectsPath = m_sDir;
            pMain.TheApp.EventLogger.LogFilepath = m_sDir;
            pMain.TheApp.LicenseMgr.XmlFilePath = m_sDir;
            return pMain;
        }

        private T show<T>(T pForm) where T : Form
        {
            // Registered before Show, so the form is in the list for Dispose even if Show throws.
            m_aForms.Add(pForm);
            pForm.Show();
            return pForm;
        }

        private static T field<T>(object pOwner, string sName)
        {
            // Reads a private instance field declared on the runtime type; GetField returns null
            // for an unknown name, so a misspelt name ends in a NullReferenceException rather than
            // an assertion failure.
            return (T)pOwner.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(pOwner);
        }

        private static Control find(Control pParent, string sName)
        {
            // Dialog controls are looked up by their Name through the helper rather than by
            // reflection on the dialog's fields.
            return MIROLIX_FormHelper.getControlByName(pParent, sName);
        }

        /// <summary>
        /// A project with the profile "P" whose process "Copy" copies in.txt to out.txt, saved as
        /// Site.tcproj.
        /// </summary>
        private string saveProject()
        {
            // A header and two rows, so a completed copy leaves out.txt with three lines, as the
            // task test checks.
            File.WriteAllText(m_sDir + "in.txt", "Id,Name\n1,a\n2,b\n");
            // The manager is named "Site"; the import test later checks that this name survives an
            // import into the open project.
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP { Name = "Site" };
            MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = "P" };
            pProfile.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null)
            {
                Name = "Copy",
                DataSet_Source = new MIROLIX_DataSet { Folder = m_sDir, FileName = "in.txt" },
                DataSet_Dest = new MIROLIX_DataSet { Folder = m_sDir, FileName = "out.txt" }
            });
            pMgr.Profiles.Add(pProfile);
            pMgr.toXml(m_sDir + "Site.tcproj");
            return m_sDir + "Site.tcproj";
        }

        /// <summary>
        /// Opens the main window without its Shown handler, the OEM check.
        /// </summary>
        private static void showBehindTheCheck(frmMainContainer pMain)
        {
            // CreateDelegate binds the private frmMainContainer_Shown method to this form;
            // delegate equality compares target and method, so removing this new delegate detaches
            // the handler the form registered.
            pMain.Shown -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), pMain, "frmMainContainer_Shown");
            pMain.Show();
        }

        /// <summary>
        /// Answers the next modal message box with eResult from inside its modal loop.
        /// </summary>
        private static void answerMessageBox(DialogResult eResult, int nDelay = 100)
        {
            // A Windows Forms timer ticks from the UI thread's message loop, so it still fires
            // while a modal loop runs; it has to be started before the blocking call it answers.
            System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = nDelay };
            pTimer.Tick += (s, e) =>
            {
                foreach (Form pForm in Application.OpenForms)
                {
                    // Setting DialogResult on a modal form ends its modal loop with that result;
                    // only the first modal form found is answered on each tick.
                    if (pForm.Modal)
                    {
                        // Disposed on its first answer, so one call answers one dialog; while no
                        // modal form is open the timer keeps ticking every nDelay milliseconds.
                        pTimer.Dispose();
                        pForm.DialogResult = eResult;
                        return;
                    }
                }
            };
            pTimer.Start();
        }

        private static void waitFor(Func<bool> pCondition)
        {
            // Up to 100 polls 50 ms apart, about five seconds, then one last check so a condition
            // that never holds fails the test.
            for (int i = 0; i < 100 && !pCondition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(pCondition());
        }

        [Fact]
        public void newSavesAnUnsavedSyncResultAndGoesOnWithAnEmptyProject()
        {
            frmMainContainer pMain = newMain();
            MIROLIX_SyncProfileMgr_TP pOld = pMain.TheApp.ProfileMgr;
            // The old manager is given a file first, so New has somewhere to save its sync result
            // without a dialog.
            pOld.toXml(m_sDir + "Old.tcproj");
            // A sync result alone is saved without asking.
            pOld.setChanged(true);

            // New saves the old project's sync status and replaces the manager; the checks show
            // the old flag cleared, an empty new manager, a viewer in the Configure button's Tag
            // and the bare title.
            field<ToolStripButton>(pMain, "toolNew").PerformClick();

            Assert.False(pOld.ProcessSyncStatusPropertyChanged);
            Assert.NotSame(pOld, pMain.TheApp.ProfileMgr);
            Assert.Empty(pMain.TheApp.ProfileMgr.Profiles);
            Assert.IsType<MIROLIX_SyncProfileMgr_TP_Viewer>(field<Button>(pMain, "btnConfigure").Tag);
            Assert.Equal(m_sApplicationTitle, pMain.Text);
        }

        [Fact]
        public void openShowsTheLoadProgressTheFileInTheTitleAndListsItFirst()
        {
            frmMainContainer pMain = newMain();
            string sFile = saveProject();

            Assert.True(pMain.TheApp.openExistingProject(sFile));

            Assert.Equal("P", pMain.TheApp.ProfileMgr.Profiles[0].Name);
            ProgressBar pProgress = field<ProgressBar>(pMain, "progLoadStatus");
            // Maximum and Value both 1 show that the load reported its step and ran to completion
            // on the bar.
            Assert.Equal(1, pProgress.Maximum);
            Assert.Equal(1, pProgress.Value);
            Assert.Equal(m_sApplicationTitle + " - Site.tcproj", pMain.Text);
            Assert.True(field<Button>(pMain, "btnDataViewer").Enabled);
            // The opened file goes to the head of the recent projects list.
            Assert.Equal(sFile, pMain.TheApp.ApplicationPrefs.RecentProjects[0].FileName);
        }

        [Fact]
        public void saveWritesTheOpenProjectAndSaveAsAnother()
        {
            frmMainContainer pMain = newMain();
            string sFile = saveProject();
            pMain.TheApp.openExistingProject(sFile);
            pMain.TheApp.ProfileMgr.Profiles.Add(new MIROLIX_SyncProfile_TP { Name = "Q" });

            // Tools > Virtual Site Survey: a tag added writes the survey beside the project
            m_aForms.Add(pMain.TheApp.RfidEmulator);
            pMain.TheApp.RfidEmulator.addTag(1, "E1");

            // Save writes to the file the project was opened from and clears
            // ProfilePropertyChanged.
            field<ToolStripButton>(pMain, "toolSave").PerformClick();

            Assert.False(pMain.TheApp.ProfileMgr.ProfilePropertyChanged);
            // The quoted name of the profile added after opening shows the save wrote the current
            // project.
            Assert.Contains("\"Q\"", File.ReadAllText(sFile));
            // reopened, the project finds its survey again
            MIROLIX_Application_TPC pReopened = newMain().TheApp;
            pReopened.openExistingProject(sFile);
            m_aForms.Add(pReopened.RfidEmulator);
            Assert.Equal(new[] { "E1" }, pReopened.RfidEmulator.getTagsInRange(1));

            // Save As: what runs after its dialog with the name Copy.tcproj picked
            string sCopy = m_sDir + "Copy" + Path.DirectorySeparatorChar + "Copy.tcproj";
            // _saveProfileMgrToXml is private and is invoked with the path a Save As dialog would
            // return; the Copy subfolder does not exist yet, so the call has to create it for the
            // file to be read back.
            typeof(MIROLIX_Application_TPC).GetMethod("_saveProfileMgrToXml", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(pMain.TheApp, new object[] { sCopy });
            // The saved copy becomes the working file, so a later plain Save writes to
            // Copy.tcproj.
            Assert.Equal(sCopy, pMain.TheApp.ProfileMgr.WorkingFilenameWithPath);
            Assert.Contains("\"Q\"", File.ReadAllText(sCopy));
            Assert.Equal(sCopy, pMain.TheApp.ApplicationPrefs.RecentProjects[0].FileName);
        }

        [Fact]
        public void exportThenImportAsNewAndIntoTheOpenProject()
        {
            frmMainContainer pMain = newMain();
            pMain.TheApp.openExistingProject(saveProject());
            // Export: what runs after its dialog with Site.tce picked
            using (XmlWriter pWriter = XmlWriter.Create(m_sDir + "Site.tce"))
            {
                // The using block flushes and closes Site.tce before the import below reads it.
                pMain.TheApp.ProfileMgr.exportProfileManager(pWriter);
            }

            // Import as new: the menu closes the project, then imports into a new one
            Assert.True(pMain.closeCurrentProject());
            // The test supplies the empty manager that the menu would create.
            pMain.TheApp.ProfileMgr = new MIROLIX_SyncProfileMgr_TP();
            // true imports as a new project: the manager holds only the exported profile and is
            // left unchanged.
            Assert.True(pMain.TheApp.importExistingProject(m_sDir + "Site.tce", true));
            Assert.Equal(new[] { "P" }, names(pMain.TheApp.ProfileMgr));
            Assert.False(pMain.TheApp.ProfileMgr.ProfilePropertyChanged);

            // false imports into the open project: a second profile is added, the project is
            // marked changed and its name stays "Site".
            Assert.True(pMain.TheApp.importExistingProject(m_sDir + "Site.tce", false));
            Assert.Equal(2, pMain.TheApp.ProfileMgr.Profiles.Count);
            Assert.True(pMain.TheApp.ProfileMgr.ProfilePropertyChanged);
            Assert.Equal("Site", pMain.TheApp.ProfileMgr.Name);
        }

        /// <summary>
        /// Profile names in list order, so Assert.Equal can compare them with an array.
        /// </summary>
        private static List<string> names(MIROLIX_SyncProfileMgr_TP pMgr)
        {
            List<string> aNames = new List<string>();
            foreach (MIROLIX_SyncProfile_TP pProfile in pMgr.Profiles)
            {
                aNames.Add(pProfile.Name);
            }
            return aNames;
        }

        [Fact]
        public void preferencesOKSavesTheSettingsAndCancelRollsBack()
        {
            // The prefs of a window whose system path is m_sDir, so the settings file is written
            // there.
            TPC_AppPrefs pPrefs = newMain().TheApp.ApplicationPrefs;
            int nPort = pPrefs.SyncServerPort;

            frmApplicationPrefs pDialog = show(new frmApplicationPrefs { ApplicationPrefs = pPrefs });
            // The port is edited as text, as a user would type it; OK has to parse it into
            // SyncServerPort and save the settings file.
            find(pDialog, "txtTPCMgrSyncPort").Text = (nPort + 1).ToString();
            ((Button)find(pDialog, "btnOK")).PerformClick();
            Assert.Equal(nPort + 1, pPrefs.SyncServerPort);
            // The settings file is named "system", then CurrentVersion, then ".tcs", in the system
            // path.
            Assert.Contains((nPort + 1).ToString(), File.ReadAllText(m_sDir + "system" + pPrefs.CurrentVersion + ".tcs"));

            pDialog = show(new frmApplicationPrefs { ApplicationPrefs = pPrefs });
            find(pDialog, "txtTPCMgrSyncPort").Text = (nPort + 2).ToString();
            ((Button)find(pDialog, "btnCancel")).PerformClick();
            Assert.Equal(nPort + 1, pPrefs.SyncServerPort);
        }

        [Fact]
        public void registrationKeepsTheCodeAndStaysUnlicensed()
        {
            MIROLIX_Application_TPC pApp = newMain().TheApp;
            frmRegistration pDialog = new frmRegistration { MIROLIXApplication = pApp };
            pDialog.initForm(1);
            show(pDialog);

            // A code that does not license the product: it is kept and marked changed, yet the
            // licence flag stays off, the sync manager stays in trial mode and the status reads
            // "Not registered".
            find(pDialog, "txtRegistrationCode").Text = "ABCD-1234";
            ((Button)find(pDialog, "btnRegister")).PerformClick();

            Assert.Equal("ABCD-1234", pApp.LicenseMgr.RegistrationCode);
            Assert.True(pApp.LicenseMgr.DataChanged);
            Assert.False(pApp.LicenseMgr.Licensed_TPConnect);
            Assert.True(pApp.SyncMgr.TrialMode);
            Assert.StartsWith("Not registered", find(pDialog, "lblStatus").Text);
        }

        [Fact]
        public void eventLogListsTheLoggedEntries()
        {
            frmMainContainer pMain = newMain();
            // One plain message and one exception whose message spans two lines; the list has to
            // keep the second line.
            pMain.TheApp.EventLogger.logMessage("first", eMIROLIX_SSLoggingLevel.INFORMATION);
            pMain.TheApp.EventLogger.logException(new InvalidOperationException("second" + Environment.NewLine + "more"), "ctx");

            field<ToolStripMenuItem>(pMain, "eventLogToolStripMenuItem").PerformClick();

            frmLogWindow pLog = null;
            // The menu handler does not return the log window, so it is found among the open
            // forms; the last match wins.
            foreach (Form pForm in Application.OpenForms)
            {
                pLog = (pForm as frmLogWindow) ?? pLog;
            }
            m_aForms.Add(pLog);
            ListView pEntries = (ListView)find(pLog, "lstEntries");
            Assert.Equal(2, pEntries.Items.Count);
            // In each row, sub-item 1 holds the level and sub-item 2 the message text.
            Assert.Equal("INFORMATION", pEntries.Items[0].SubItems[1].Text);
            Assert.Equal("first", pEntries.Items[0].SubItems[2].Text);
            Assert.EndsWith("more", pEntries.Items[1].SubItems[2].Text);
        }

        [Fact]
        public void manageTasksRunsTheSelectedProcessNow()
        {
            frmMainContainer pMain = newMain();
            pMain.TheApp.openExistingProject(saveProject());
            // Shown with the check detached; DoEvents then processes the messages queued by
            // showing it before the tasks dialog is made.
            showBehindTheCheck(pMain);
            Application.DoEvents();

            frmTasks pTasks = show(new frmTasks());
            ListView pList = (ListView)find(pTasks, "lstTasks");
            // Run Now acts on the selected row and writes the outcome into its third column.
            pList.Items[0].Selected = true;
            ((Button)find(pTasks, "btnRunNow")).PerformClick();

            // Three lines means the header and both rows of in.txt were copied.
            Assert.Equal(3, File.ReadAllLines(m_sDir + "out.txt").Length);
            Assert.StartsWith("Success", pList.Items[0].SubItems[2].Text);
        }

        [Fact]
        public void statusLabelFollowsTheServer()
        {
            frmMainContainer pMain = newMain();
            ToolStripStatusLabel pLabel = field<ToolStripStatusLabel>(pMain, "lblAppStatus_ServerRunning");
            Assert.Equal("Not Running.", pLabel.Text);
            // Binding port 0 makes the operating system choose a free loopback port, and stopping
            // the probe releases it for the server.
            TcpListener pProbe = new TcpListener(IPAddress.Loopback, 0);
            pProbe.Start();
            MIROLIX_SocketServer_TPC pServer = pMain.TheApp.SyncMgr.TPConnectServer;
            pServer.HostAddress = IPAddress.Loopback;
            pServer.HostPort = ((IPEndPoint)pProbe.LocalEndpoint).Port;
            pProbe.Stop();

            pServer.startServer();
            // The label changes only when the server reports its state, so it is polled rather
            // than read once.
            waitFor(() => pLabel.Text == "Running.");
            // The Stop Active Processes menu item stops the server too.
            field<ToolStripMenuItem>(pMain, "stopActiveProcessesToolStripMenuItem").PerformClick();
            waitFor(() => pLabel.Text == "Not Running.");

            // File > Exit with unsaved changes, Cancel at the save prompt: the window and its server go on
            pServer.startServer();
            showBehindTheCheck(pMain);
            // A changed project makes Exit prompt to save; the timer answers Cancel inside the
            // prompt's modal loop.
            pMain.TheApp.ProfileMgr.ProfilePropertyChanged = true;
            answerMessageBox(DialogResult.Cancel);
            field<ToolStripMenuItem>(pMain, "exitToolStripMenuItem").PerformClick();
            Assert.False(pMain.IsDisposed);
            Assert.Equal(eMIROLIX_ServerState.SyncServerState_Running, pServer.ServerStatus.ServerState);
            // No at the prompt: the window closes and its server stops
            answerMessageBox(DialogResult.No);
            field<ToolStripMenuItem>(pMain, "exitToolStripMenuItem").PerformClick();
            Assert.True(pMain.IsDisposed);
            Assert.Equal(eMIROLIX_ServerState.SyncServerState_Stopped, pServer.ServerStatus.ServerState);
        }

        [Fact]
        public void yesAtTheSavePromptOpensTheNextProjectUnlessTheSaveFails()
        {
            frmMainContainer pMain = newMain();
            string sFile = saveProject();
            string sOther = m_sDir + "Other.tcproj";
            new MIROLIX_SyncProfileMgr_TP { Name = "Other" }.toXml(sOther);
            pMain.TheApp.openExistingProject(sFile);
            pMain.TheApp.ProfileMgr.ProfilePropertyChanged = true;

            // The project's file cannot be written: the failure is shown and the changed project stays open
            File.Delete(sFile);
            Directory.CreateDirectory(sFile);
            answerMessageBox(DialogResult.Yes);
            answerMessageBox(DialogResult.OK, 1000);
            // The failed save cancels the open: the call returns false and the changed project
            // stays loaded.
            Assert.False(pMain.TheApp.openExistingProject(sOther));
            Assert.True(pMain.TheApp.ProfileMgr.ProfilePropertyChanged);

            // With the folder gone, Yes saves the changes to sFile and then Other opens.
            Directory.Delete(sFile);
            answerMessageBox(DialogResult.Yes);
            Assert.True(pMain.TheApp.openExistingProject(sOther));
            Assert.Equal("Other", pMain.TheApp.ProfileMgr.Name);
            Assert.Contains("\"P\"", File.ReadAllText(sFile));
            // an application without a main window opens a project too
            Assert.True(new MIROLIX_Application_TPC().openExistingProject(sFile));
        }

        [Fact]
        public void exportAsWritesThePickedFileIntoItsNewFolder()
        {
            frmMainContainer pMain = newMain();
            pMain.TheApp.openExistingProject(saveProject());
            // The save dialog: Exp.tce typed and saved; any further dialog is cancelled
            int nDialogs = 0;
            System.Windows.Forms.Timer pTimer = new System.Windows.Forms.Timer { Interval = 100 };
            pTimer.Tick += (s, e) =>
            {
                foreach (Form pForm in Application.OpenForms)
                {
                    if (pForm.Modal && nDialogs++ == 0)
                    {
                        // The path is typed into the dialog's focused control, which must be its
                        // file name box for the save to pick it.
                        pForm.ActiveControl.Text = m_sDir + "Exp.tce";
                        ((IButtonControl)pForm.AcceptButton).PerformClick();
                        return;
                    }
                    else if (pForm.Modal)
                    {
                        pForm.DialogResult = DialogResult.Cancel;
                        return;
                    }
                }
            };
            pTimer.Start();
            // Blocks in the save dialog's modal loop while the timer drives it; the timer is
            // disposed only after the call returns.
            pMain.TheApp.exportAsProject();
            pTimer.Dispose();

            Assert.Equal(1, nDialogs);
            // The export is written into a new folder named after the file, Exp/Exp.tce, not
            // beside the typed path.
            Assert.Contains("\"P\"", File.ReadAllText(m_sDir + "Exp" + Path.DirectorySeparatorChar + "Exp.tce"));
        }

        [Fact]
        public void syncActivityShowsAfterTheSynchronizePaneWasClosed()
        {
            frmMainContainer pMain = newMain();
            pMain.TheApp.openExistingProject(saveProject());
            showBehindTheCheck(pMain);
            // Synchronize opens the pane that holds the sync viewer; New then closes that pane,
            // and the viewer goes with it.
            field<Button>(pMain, "btnSynchronize").PerformClick();
            field<ToolStripButton>(pMain, "toolNew").PerformClick();

            // The sync viewer went with the pane and is made anew: both tabs show, and the window closes
            field<ToolStripMenuItem>(pMain, "syncActivityToolStripMenuItem").PerformClick();
            // Single fails unless the menu opened exactly one activity monitor.
            frmActivityMonitor pMonitor = Application.OpenForms.OfType<frmActivityMonitor>().Single();
            m_aForms.Add(pMonitor);
            // One control in the sync tab, not disposed, shows the viewer was made anew rather
            // than the old one reused.
            Assert.False(Assert.Single(field<TabPage>(pMonitor, "tabSyncActivity").Controls.Cast<Control>()).IsDisposed);
            Assert.Single(field<TabPage>(pMonitor, "tabServer").Controls);
            pMonitor.Close();
            Application.DoEvents();
            Assert.True(pMonitor.IsDisposed);
        }

        [Fact]
        public void sendCommandShowsTheDevicesAndClosesItsConnection()
        {
            MIROLIX_Application_TPC pApp = newMain().TheApp;
            // Tools > Send Command talks to port 4403, to the server started on the window's thread;
            // its connection ends also after a refused login.
            pApp.ApplicationPrefs.SyncServerPort = 4403;
            pApp.startServer();
            MIROLIX_SocketServer_TPC pServer = pApp.SyncMgr.TPConnectServer;
            // With commands accepted the response lists the devices and without it does not;
            // either way the client has to disconnect, which waitFor checks through ClientCount.
            foreach (bool bAccept in new[] { true, false })
            {
                pServer.AcceptCommandMessages = bAccept;
                Form pWindow = show(new MIROLIX.TPConnect.ManagementStudio.src.core.frmCommandWindow());
                ((Button)find(pWindow, "btnSend")).PerformClick();
                Assert.Equal(bAccept, find(pWindow, "txtResponse").Text.Contains("DeviceList"));
                waitFor(() => pServer.ServerStatus.ClientCount == 0);
            }
        }

        [Fact]
        public void aServerStartOnATakenPortIsLogged()
        {
            MIROLIX_Application_TPC pApp = newMain().TheApp;
            // Port 0 gives a free port, and the listener keeps it bound while startServer runs, so
            // the server's bind fails and the SocketException goes to the log file.
            TcpListener pTaken = new TcpListener(IPAddress.Loopback, 0);
            pTaken.Start();
            pApp.ApplicationPrefs.SyncServerPort = ((IPEndPoint)pTaken.LocalEndpoint).Port;
            pApp.startServer();
            pTaken.Stop();
            Assert.Contains("SocketException", File.ReadAllText(pApp.EventLogger.LogFilenameWithPath));
        }
    }
}

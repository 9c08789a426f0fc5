using System;
using System.Windows.Forms;

using MIROLIX.TPConnect.ManagementStudio;

namespace MIROLIX.TracerPlus.IO
{
    public partial class MIROLIX_ProfileMgr_ReaderStartStop_Viewer : Form
    {
        #region CONTROLLER

        /// <summary>
        /// Controller
        /// </summary>
        private MIROLIX_ProfileMgr_ReaderStartStop_Controller m_pController;

        /// <summary>
        /// Controller
        /// </summary>
        public MIROLIX_ProfileMgr_ReaderStartStop_Controller Controller
        {
            get
            {
                return m_pController;
            }
            set
            {
                m_pController = value;
            }
        }
        #endregion
      
        #region NON-CONTROLLER

        /// <summary>
        /// activity monitor form
        /// </summary>
        private frmActivityMonitor m_frmActivity;
        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="pController">controller</param>
        public MIROLIX_ProfileMgr_ReaderStartStop_Viewer(MIROLIX_ProfileMgr_ReaderStartStop_Controller pController)
        {
            // Controller has to be set before _initForm runs, because _initForm reads it. If it is
            // null, the form opens with no reader tab and no activity monitor.
            Controller = pController;
            InitializeComponent();
            // This must run after InitializeComponent, since it uses tabProfiles and the splitter
            // panels created there.
            _initForm();
        }

        /// <summary>
        /// set sync splitter collapsed
        /// </summary>
        /// <param name="bCollapsed">bCollapsed</param>
        public void setSyncSplitterCollapsed(bool bCollapsed)
        {
            // Panel1 holds the reader tab; collapsing it hides the tab and gives its space to the
            // activity monitor.
            splitSyncForm_SyncActivity.Panel1Collapsed = bCollapsed;
        }

        /// <summary>
        /// if sync all button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnSyncAll_Click(object sender, EventArgs e)
        {
            //NO CONTROLLER, RETURN
            if (Controller == null) { return; }

            //NO SYNC PROFILE MGR, RETURN
            if (Controller.SyncProfileMgr == null) { return; }

            //NO SYNC PROFILES
            if (Controller.SyncProfileMgr.Profiles == null) { return; }

            //HAVE PROFILES, TRIGGER SYNC
            if (Controller.SyncProfileMgr.Profiles.Count > 0)
            {
                foreach (MIROLIX_SyncProfile_TP profile in Controller.SyncProfileMgr.Profiles)
                {
                    // Each profile is started in list order, one call per profile.
                    Controller.SyncProfileMgr.SyncMgr.doSyncProfile_ServerInitiated(profile, true);
                }
            }
            else
            {
                // This is reached only when the profile list exists but is empty. A null manager
                // or list returns without a message.
                MessageBox.Show("There are no profiles currently defined");
            }
        }
        
        /// <summary>
        /// initialize form
        /// </summary>
        private void _initForm()
        {
            //NO CONTROLLER, RETURN
            if (Controller == null) { return; }

            //NO SYNC PROFILE MGR, RETURN
            if (Controller.SyncProfileMgr == null) { return; }

            //CREATE PROFILE SYNC FORM TAB
            TabPage oProfileSyncTab = new TabPage("Start Stop Readers");
            MIROLIX.CS.frmReaderListStartStop startStopForm = new MIROLIX.CS.frmReaderListStartStop();
            startStopForm.ReaderList = Controller.SyncProfileMgr.DeviceMgr.ReaderList;
            startStopForm.ProfileMgr = Controller.SyncProfileMgr;
            // A Form can only be added to another control's Controls when TopLevel is false;
            // otherwise WinForms throws.
            startStopForm.TopLevel = false;
            startStopForm.FormBorderStyle = FormBorderStyle.None;
            startStopForm.Show();
            oProfileSyncTab.Controls.Add(startStopForm);
            startStopForm.Dock = DockStyle.Fill;
            tabProfiles.TabPages.Add(oProfileSyncTab);
            
            //CREATE ACTIVITY MONITOR
            m_frmActivity = new frmActivityMonitor(
                Controller.SyncProfileMgr.SyncMgr.SyncMgrController,
                Controller.SyncProfileMgr.SyncMgr.TPConnectServer);

            m_frmActivity.FormBorderStyle = FormBorderStyle.None;
            m_frmActivity.BackColor = this.BackColor;
            m_frmActivity.TopLevel = false;
            // Panel2 is the lower half of the horizontal splitter, so collapsing Panel1 leaves the
            // monitor filling the whole area.
            m_frmActivity.Parent = splitSyncForm_SyncActivity.Panel2;
            m_frmActivity.Dock = DockStyle.Fill;
            m_frmActivity.Show();
        }

        /// <summary>
        /// if tree detail panal is resized
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void splitProfileMain_Panel2_Resize(object sender, EventArgs e)
        {
            // pnlProfilesBorder is not docked and has a 640x600 minimum size. It follows Panel2's
            // size, and Panel2's AutoScroll shows scroll bars once the panel is smaller than that
            // minimum.
            pnlProfilesBorder.Width = splitProfileMain.Panel2.Width;
            pnlProfilesBorder.Height = splitProfileMain.Panel2.Height;
        }

        /// <summary>
        /// if viewer backcolor changed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void MIROLIX_SyncProfileMgr_SyncViewer_BackColorChanged(object sender, EventArgs e)
        {
            //NO ACTIVITY MONITOR, RETURN
            if (m_frmActivity == null) { return; }

            // Keeps the embedded monitor matching the viewer. m_frmActivity stays null when
            // _initForm returned early.
            m_frmActivity.BackColor = this.BackColor;
        }

        /// <summary>
        /// if start all is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStartAll_Click(object sender, EventArgs e)
        {
            //NO CONTROLLER, RETURN
            if (Controller == null) { return; }

            //NO SYNC PROFILE MGR, RETURN
            if (Controller.SyncProfileMgr == null) { return; }
        }

        /// <summary>
        /// if stop all is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btnStopAll_Click(object sender, EventArgs e)
        {
            //NO CONTROLLER, RETURN
            if (Controller == null) { return; }

            //NO SYNC PROFILE MGR, RETURN
            if (Controller.SyncProfileMgr == null) { return; }
        }
    }
}

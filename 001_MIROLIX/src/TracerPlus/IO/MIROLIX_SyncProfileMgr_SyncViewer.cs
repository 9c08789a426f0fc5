/*
 * Builds a form that hosts a sync editor for each non-live profile in a tab and an activity
 * monitor below them. The constructor stores the controller before layout, then _initForm reads it
 * to build the tabs and the monitor. Each tab's editor comes from its own per-profile controller.
 * The activity monitor takes the server and sync controller from the manager's sync manager, and
 * its back color follows this form's color.
 */
using System;
using System.Timers;
using System.Data.OleDb;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using MIROLIX.TracerPlus.IO;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Lifetime;

namespace MIROLIX.TracerPlus.IO
{
    public partial class MIROLIX_SyncProfileMgr_SyncViewer : System.Windows.Forms.Form
    {
        MIROLIX_SyncProfileMgr_Sync_Controller m_pController = null;
        public MIROLIX_SyncProfileMgr_Sync_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }
        MIROLIX.TPConnect.ManagementStudio.frmActivityMonitor m_frmActivity = null;
        /// <summary>
        /// The controller is set before _initForm runs, because _initForm returns early without it
        /// and builds nothing.
        /// </summary>
        public MIROLIX_SyncProfileMgr_SyncViewer( MIROLIX_SyncProfileMgr_Sync_Controller pController )
        {
            this.Controller = pController;
            InitializeComponent();
            _initForm();
        }
        /// <summary>
        /// Collapsing the top panel hides the profile tabs, so the activity monitor fills the whole
        /// split.
        /// </summary>
        public void setSyncSplitterCollapsed( bool bCollapsed )
        {
            this.splitSyncForm_SyncActivity.Panel1Collapsed = bCollapsed; 
        }
        /// <summary>
        /// An empty profile list shows a message instead of syncing. Each profile is passed on in
        /// list order.
        /// </summary>
        private void btnSyncAll_Click(object sender, EventArgs e)
        {
            if (Controller == null) { return; }
            if (Controller.SyncProfileMgr == null) { return; }
            if (Controller.SyncProfileMgr.Profiles == null) { return; }
            if (Controller.SyncProfileMgr.Profiles.Count > 0)
            {
                foreach (MIROLIX_SyncProfile_TP pProfile in Controller.SyncProfileMgr.Profiles)
                {
                    Controller.SyncProfileMgr.SyncMgr.doSyncProfile_ServerInitiated(pProfile, true); 
                }
            }
            else { MessageBox.Show("There are no profiles currently defined"); }
        }
        private void _initForm()
        {
            if (Controller == null) { return; }
            if (Controller.SyncProfileMgr == null) { return; }
            // Live profiles get no tab, so the tab count can be lower than the profile count.
            foreach (MIROLIX_SyncProfile_TP pProfile in Controller.SyncProfileMgr.Profiles)
            {
                if (pProfile.IsLiveProfile == false)
                {
                    TabPage tabPage = new TabPage(pProfile.Name);
                    tabPage.Tag = pProfile;
                    MIROLIX_SyncProfile_Sync_Controller pPSStudio_Controller = new MIROLIX_SyncProfile_Sync_Controller(pProfile);
                    // A form must be non-top-level before it can be added to a tab page's
                    // controls.
                    pPSStudio_Controller.EditForm.TopLevel = false;
                    pPSStudio_Controller.EditForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                    pPSStudio_Controller.EditForm.Show();
                    tabPage.Controls.Add(pPSStudio_Controller.EditForm);
                    pPSStudio_Controller.EditForm.Dock = System.Windows.Forms.DockStyle.Fill;
                    tabProfiles.TabPages.Add(tabPage);
                }
            }
            // The designer hides the tab control, so it appears only when at least one tab was
            // added.
            if (tabProfiles.TabPages.Count > 0) { tabProfiles.Visible = true; }
            m_frmActivity = new MIROLIX.TPConnect.ManagementStudio.frmActivityMonitor(Controller.SyncProfileMgr.SyncMgr.SyncMgrController, Controller.SyncProfileMgr.SyncMgr.TPConnectServer);
            m_frmActivity.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            m_frmActivity.BackColor = this.BackColor;
            m_frmActivity.TopLevel = false;
            m_frmActivity.Parent = this.splitSyncForm_SyncActivity.Panel2;
            m_frmActivity.Dock = System.Windows.Forms.DockStyle.Fill; 
            m_frmActivity.Show();
        }
        /// <summary>
        /// The border panel has a 640x600 minimum size. If Panel2 shrinks to 500 wide, the panel
        /// stays 640 wide and Panel2's auto-scroll shows scroll bars.
        /// </summary>
        private void splitProfileMain_Panel2_Resize(object sender, EventArgs e)
        {
            pnlProfilesBorder.Width = splitProfileMain.Panel2.Width;
            pnlProfilesBorder.Height = splitProfileMain.Panel2.Height;
        }
        /// <summary>
        /// Copies the form's new back color onto the embedded activity monitor.
        /// </summary>
        private void MIROLIX_SyncProfileMgr_SyncViewer_BackColorChanged(object sender, EventArgs e)
        {
            m_frmActivity.BackColor = this.BackColor;
        }

        private void btnStartAll_Click(object sender, EventArgs e)
        {
            if (Controller == null) { return; }
            if (Controller.SyncProfileMgr == null) { return; }
        }

        private void btnStopAll_Click(object sender, EventArgs e)
        {
            if (Controller == null) { return; }
            if (Controller.SyncProfileMgr == null) { return; }
        }
    }   // class MIROLIX_SyncProfileMgr_SyncViewer
}   // namespace MIROLIX.TracerPlus.IO

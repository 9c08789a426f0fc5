/*
 * Lists the sync processes of the application's profiles in a grouped list and lets the user sync
 * one of them on demand. The constructor takes the application from the first open
 * frmMainContainer and then fills the list. Each row carries its process in Tag, and each group
 * carries its profile, so Run Now reads both back from the selected row, hands them to the sync
 * manager and refreshes only that row's status cell. With no main window open, the list stays
 * empty and Run Now does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using MIROLIX.TracerPlus.IO;

namespace MIROLIX.TPConnect.ManagementStudio
{
    /// <summary>
    /// Manage Tasks (Tools ▸ Manage Tasks, shown when the ShowExtras preference is set): the open
    /// project's sync processes, each with its last status, and Run Now, which syncs the selected
    /// one through the sync manager. It is made with no arguments, so it takes the application
    /// from the open main window.
    /// </summary>
    public class frmTasks : Form
    {
        #region Private Fields
        /// <summary>
        /// Stays null when no frmMainContainer is open; both _fillTasks and btnRunNow_Click check
        /// for that and then do nothing.
        /// </summary>
        private MIROLIX_Application_TPC m_pApplication = null;
        private ListView lstTasks;
        private ColumnHeader colProfile;
        private ColumnHeader colProcess;
        private ColumnHeader colStatus;
        private Panel pnlButtons;
        private Button btnRunNow;
        private Button btnClose;
        #endregion

        #region Constructor
        public frmTasks()
        {
            // Must come before _fillTasks, which writes into lstTasks, the control this creates.
            InitializeComponent();
            foreach (Form pForm in Application.OpenForms)
            {
                if (pForm is frmMainContainer)
                {
                    m_pApplication = ((frmMainContainer)pForm).TheApp;
                    break;
                }
            }
            _fillTasks();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Syncs the selected process now; its row then shows the new status.
        /// </summary>
        private void btnRunNow_Click(object sender, EventArgs e)
        {
            // MultiSelect is off, so at most one row is selected; with no row selected, or no
            // application, the click is ignored.
            if (m_pApplication == null || lstTasks.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem pItem = lstTasks.SelectedItems[0];
            // The row's Tag holds its process and its group's Tag holds the profile, both set by
            // _fillTasks; these casts rely on that.
            MIROLIX_SyncProcess_TP pProcess = (MIROLIX_SyncProcess_TP)pItem.Tag;
            m_pApplication.SyncMgr.doSyncProcess_ServerInitiated(pProcess, (MIROLIX_SyncProfile_TP)pItem.Group.Tag);
            // Index 2 is the Last Status cell; the status is whatever the process holds once the
            // sync call returns, and the other rows are not re-read.
            pItem.SubItems[2].Text = pProcess.LastSyncStatus;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// One row per process (the key processes of live sessions too), grouped by profile.
        /// </summary>
        private void _fillTasks()
        {
            // Cleared before the null check, so without an application the list is shown empty.
            lstTasks.Items.Clear();
            lstTasks.Groups.Clear();
            if (m_pApplication == null)
            {
                return;
            }
            foreach (MIROLIX_SyncProfile_TP pProfile in m_pApplication.ProfileMgr.Profiles)
            {
                ListViewGroup pGroup = new ListViewGroup(pProfile.Name);
                pGroup.Tag = pProfile;
                lstTasks.Groups.Add(pGroup);
                foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.getProcesses())
                {
                    // The three cells follow the column order Profile, Process, Last Status;
                    // btnRunNow_Click relies on the status being at index 2.
                    ListViewItem pItem = new ListViewItem(new string[] { pProfile.Name, pProcess.Name, pProcess.LastSyncStatus }, pGroup);
                    pItem.Tag = pProcess;
                    lstTasks.Items.Add(pItem);
                }
            }
        }

        private void InitializeComponent()
        {
            this.lstTasks = new ListView();
            this.colProfile = new ColumnHeader();
            this.colProcess = new ColumnHeader();
            this.colStatus = new ColumnHeader();
            this.pnlButtons = new Panel();
            this.btnRunNow = new Button();
            this.btnClose = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstTasks
            // 
            this.lstTasks.Columns.AddRange(new ColumnHeader[] { this.colProfile, this.colProcess, this.colStatus });
            this.lstTasks.Dock = DockStyle.Fill;
            this.lstTasks.FullRowSelect = true;
            this.lstTasks.HideSelection = false;
            this.lstTasks.MultiSelect = false;
            this.lstTasks.Name = "lstTasks";
            this.lstTasks.View = View.Details;
            this.colProfile.Text = "Profile";
            this.colProfile.Width = 150;
            this.colProcess.Text = "Process";
            this.colProcess.Width = 150;
            this.colStatus.Text = "Last Status";
            this.colStatus.Width = 300;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnRunNow);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(620, 35);
            // 
            // btnRunNow
            // 
            this.btnRunNow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRunNow.Location = new Point(452, 6);
            this.btnRunNow.Name = "btnRunNow";
            this.btnRunNow.Size = new Size(75, 23);
            this.btnRunNow.Text = "Run Now";
            this.btnRunNow.Click += new EventHandler(this.btnRunNow_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(533, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmTasks
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(620, 320);
            this.Controls.Add(this.lstTasks);
            this.Controls.Add(this.pnlButtons);
            this.Name = "frmTasks";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Manage Tasks";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

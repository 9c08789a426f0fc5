/*
 * Keeps a WinForms viewer of sync profiles in step with a profile manager. The constructor wraps
 * the manager's Profiles list in a BindingSource and listens to its ListChanged events, and the
 * SyncProfileMgr setter subscribes to the manager's CollectionChanged event. Reading EditForm
 * first creates the viewer and runs _initForm. That builds a tree of profiles with their processes
 * or live sessions, chooses between sync and start/stop buttons, sets the splitter, and gives each
 * non-live profile a tab holding a per-profile controller's form. Later events rebuild the tree,
 * rename tabs or add and remove tabs, and selecting a profile node moves the binding source's
 * current position.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

using MIROLIX;
using MIROLIX.Data;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// Controls on the viewer are found by name (tabProfiles, treeProfiles, btnSyncAll,
    /// btnStartAll, btnStopAll, lblSyncFormHeader); when a lookup finds nothing, the step that
    /// needs it returns without changes.
    /// </summary>
    public class MIROLIX_SyncProfileMgr_Sync_Controller
    {
        /// <summary>
        /// Backing field for EditForm; it stays null until the property is first read or set.
        /// </summary>
        private Form              m_pEditForm = null;

        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;
        private MIROLIX_SyncProfile_TP    m_pProfile = null;

        private BindingList<MIROLIX_SyncProfile_TP>   m_aProfileList = null;
        /// <summary>
        /// BindingSource over SyncProfileMgr.Profiles, created in the constructor; its Position
        /// marks the profile chosen in the tree.
        /// </summary>
        private BindingSource                 m_pBSSyncProfiles = null;

        #region constructors

        public MIROLIX_SyncProfileMgr_Sync_Controller(MIROLIX_SyncProfileMgr_TP pProfMgr)
        {
            // Assigning through the property subscribes to the manager's CollectionChanged event,
            // so tab pages follow profiles added to or removed from the manager.
            SyncProfileMgr = pProfMgr;

            BindingSource temp = new BindingSource();
            temp.DataSource = SyncProfileMgr.Profiles;
            m_pBSSyncProfiles = temp;

            // On this new BindingSource only ListChanged is wired; CurrentChanged is wired only in
            // the lazy branch of SyncProfilesBindingSource, which does not run while this field is
            // set.
            m_pBSSyncProfiles.ListChanged -= new ListChangedEventHandler(_handleSyncProfileListChanged);
            m_pBSSyncProfiles.ListChanged += new ListChangedEventHandler(_handleSyncProfileListChanged);
        }

        #endregion

        #region accessors

        public Form EditForm
        {
            get
            {
                if (m_pEditForm == null)
                {
                    // The first read constructs the viewer with this controller and assigns it
                    // through the setter, so _initForm runs for it.
                    EditForm = new MIROLIX_SyncProfileMgr_SyncViewer(this);
                }
                return m_pEditForm;
            }
            set
            {
                if (value != m_pEditForm)
                {
                    // The field is set before _initForm so that the EditForm reads inside
                    // _initForm return this form instead of creating another viewer.
                    m_pEditForm = value;
                    _initForm();
                }
            }
        }
        public MIROLIX_SyncProfileMgr_TP SyncProfileMgr
        {
            get
            {
                // This getter never returns null: a missing manager is replaced by a new, empty
                // one, assigned through the setter so its CollectionChanged event is wired too.
                if (m_pProfileMgr == null)
                {
                    SyncProfileMgr = new MIROLIX_SyncProfileMgr_TP();
                }
                return m_pProfileMgr;
            }
            set
            {
                m_pProfileMgr = value;
                m_pProfileMgr.CollectionChanged += new CollectionChangeEventHandler(_handleSyncProfileMgr_CollectionChanged);
            }
        }
        public BindingSource SyncProfilesBindingSource
        {
            get
            {
                // Reached only after the setter has assigned null, since the constructor creates
                // the binding source.
                if (m_pBSSyncProfiles == null)
                {
                    BindingSource temp = new BindingSource();
                    temp.DataSource = SyncProfileMgr.Profiles;
                    m_pBSSyncProfiles = temp;

                    m_pBSSyncProfiles.CurrentChanged -= new EventHandler(_handleCurrentSyncProfileChanged);
                    m_pBSSyncProfiles.CurrentChanged += new EventHandler(_handleCurrentSyncProfileChanged);
                    m_pBSSyncProfiles.ListChanged -= new ListChangedEventHandler(_handleSyncProfileListChanged);
                    m_pBSSyncProfiles.ListChanged += new ListChangedEventHandler(_handleSyncProfileListChanged);
                }
                return m_pBSSyncProfiles;
            }
            set
            {
                if (value != m_pBSSyncProfiles)
                {
                    m_pBSSyncProfiles = value;
                }
            }
        }

        #endregion

        #region event handlers

        /*
         * List-Handlers
         */
        private void _handleSyncProfileListChanged(object sender, ListChangedEventArgs e)
        {
            // A non-null PropertyDescriptor means one property of one profile changed; a null one
            // covers items added, removed or a list reset, which fall through to the rebuild.
            if (e.PropertyDescriptor != null)
            {
                // A DataSet_Source change re-runs the sync or start/stop button choice and then
                // returns, because only a Name change goes on to rebuild the tree and tab titles.
                if (e.PropertyDescriptor.DisplayName.Equals("DataSet_Source"))
                {
                    _setSyncFormToSyncMode();
                }
                if (!e.PropertyDescriptor.DisplayName.Equals("Name"))
                    return;
            }
            _initProfileTree();
            _initTabPageNames();

            _setSyncListPanelVisible();
        }

        /// <summary>
        /// Requires EditForm to be a MIROLIX_SyncProfileMgr_SyncViewer, because the result of the
        /// cast is used without a null check.
        /// </summary>
        private void _setSyncListPanelVisible()
        {
            // Stays true only while every profile is live, so an empty list also gives true.
            // Example: profiles live, live, non-live yield false.
            Boolean bVisible = true;
            foreach(MIROLIX_SyncProfile_TP pProf in SyncProfileMgr.Profiles)
            {
                bVisible = bVisible && pProf.IsLiveProfile;
            }
            
            (EditForm as MIROLIX_SyncProfileMgr_SyncViewer).setSyncSplitterCollapsed(bVisible);
        }

        private void _initTabPageNames()
        {
            TabControl pTabControl = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm,"tabProfiles");

            if (pTabControl == null)
                return;

            MIROLIX_SyncProfile_TP pSyncProf;
            foreach (TabPage pTabPage in pTabControl.TabPages)
            {
                // Tag holds the profile set by _addProfile; pages whose Tag is null keep their
                // title, the others take the profile's current name.
                pSyncProf = (MIROLIX_SyncProfile_TP)pTabPage.Tag;
                if (pSyncProf != null)
                {
                    pTabPage.Text = pSyncProf.Name;
                }
            }
        }

        private void _initProfileTree()
        {
            // Reads the field rather than EditForm, so rebuilding the tree never triggers creation
            // of the viewer.
            TreeView pProfileTreeView = (TreeView)MIROLIX_FormHelper.getControlByName(m_pEditForm, "treeProfiles");

            if (pProfileTreeView == null) return;

            // The tree is cleared and rebuilt from the manager's current profiles, so earlier
            // nodes and their selection are discarded.
            pProfileTreeView.Nodes.Clear();

            // Removing before adding keeps one AfterSelect subscription however often the tree
            // is rebuilt.
            pProfileTreeView.AfterSelect -= new TreeViewEventHandler(pTreeList_AfterSelect);
            pProfileTreeView.AfterSelect += new TreeViewEventHandler(pTreeList_AfterSelect);

            TreeNode pProjNode = new TreeNode();
            pProjNode.Name = "ProjectNode";
            pProjNode.Text = "Profiles";
            // Image indexes in this tree: 2 for the root, 0 for profiles, 1 for sync processes, 3
            // for live sessions.
            pProjNode.ImageIndex = 2;
            pProjNode.SelectedImageIndex = 2;
            pProfileTreeView.Nodes.Add(pProjNode);

            _initSyncProfileNodeList(pProjNode);

            pProfileTreeView.ExpandAll();
        }



        private void pTreeList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only profile nodes change the active profile; the root, process and session nodes
            // are ignored.
            if (e.Node.Tag is MIROLIX_SyncProfile_TP)
            {
                setActiveProfile((MIROLIX_SyncProfile_TP)e.Node.Tag);
            }
        }
        private void _initSyncProfileNodeList(TreeNode pParentNode)
        {
            if (pParentNode == null) return;

            TreeNode pProfNode;

            foreach (MIROLIX_SyncProfile_TP pProf in SyncProfileMgr.Profiles)
            {
                pProfNode = new TreeNode();
                pProfNode.Name = pProf.Name;
                pProfNode.Text = pProf.Name;
                pProfNode.Tag = pProf;
                pProfNode.ImageIndex = 0;
                pProfNode.SelectedImageIndex = 0;

                pParentNode.Nodes.Add(pProfNode);

                // Non-live profiles list their sync processes as children; live profiles list
                // their live sessions instead.
                if (!pProf.IsLiveProfile)
                {
                    _initSyncProcessNodeList(pProfNode);
                }
                else
                {
                    _initLiveProcessNodeList(pProfNode);
                }
            }
        }

        private void _initSyncProcessNodeList(TreeNode pProfileNode)
        {
            if (pProfileNode == null) return;

            MIROLIX_SyncProfile_TP pSyncProf = pProfileNode.Tag as MIROLIX_SyncProfile_TP;

            if (pSyncProf == null) return;

            TreeNode pProcNode;
            foreach (MIROLIX_SyncProcess_TP pProc in pSyncProf.SyncProcessList)
            {
                pProcNode = new TreeNode();     
                pProcNode.Name = pProc.Name;
                pProcNode.Text = pProc.Name;
                pProcNode.Tag = pProc;
                pProcNode.ImageIndex = 1;
                pProcNode.SelectedImageIndex = 1;

                pProfileNode.Nodes.Add(pProcNode);
            }
        }

        private void _initLiveProcessNodeList(TreeNode pProfileNode)
        {
            if (pProfileNode == null) return;

            MIROLIX_SyncProfile_TP pSyncProf = pProfileNode.Tag as MIROLIX_SyncProfile_TP;

            if (pSyncProf == null) return;

            if (!pSyncProf.IsLiveProfile)
                return;

            foreach(MIROLIX_Session_Live pSession in pSyncProf.LiveSessionList)
            {
                _addLiveSessionToTreeNode(pSession, pProfileNode);
            }
        }

        private void _addLiveSessionToTreeNode(MIROLIX_Session_Live pSession, TreeNode pProfNode)
        {
            if (pSession == null) return;
            if (pProfNode == null) return;

            TreeNode pSessionNode = new TreeNode();
            pSessionNode.Name = pSession.Name;
            pSessionNode.Text = pSession.Name;
            // The session is kept in Tag, so selecting this node is ignored by
            // pTreeList_AfterSelect.
            pSessionNode.Tag = pSession;
            pSessionNode.ImageIndex = 3;
            pSessionNode.SelectedImageIndex = 3;

            if (!pProfNode.Nodes.Contains(pSessionNode))
            {
                pProfNode.Nodes.Add(pSessionNode);
            }
        }

        #region manage active profile



        public void setActiveProfile(MIROLIX_SyncProfile_TP pProf)
        {
            // A profile not in the binding source's list leaves the position unchanged.
            if (SyncProfilesBindingSource.Contains(pProf))
            {
                int temp = SyncProfilesBindingSource.IndexOf(pProf);
                // Setting Position makes this profile the binding source's current item.
                SyncProfilesBindingSource.Position = temp;
            }
        }
 
        #endregion

        #endregion

        #region init form bindings and view

        public void bindControls()
        {
        }
        private void _initForm()
        {
            if (SyncProfileMgr == null) return;
            if (EditForm == null) return;

            // The tree, button mode and splitter are set from the profiles as they stand when the
            // form is assigned.
            _initProfileTree();
            _setSyncFormToSyncMode();
            _setSyncListPanelVisible();

            bindControls();

            TabControl pTabControl = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");

            if (pTabControl == null) return;

            // _addProfile skips live profiles and profiles that already have a tab, so this loop
            // yields one tab per non-live profile.
            foreach (MIROLIX_SyncProfile_TP pProf in SyncProfileMgr.Profiles)
            {
                _addProfile(pProf);
            }
        }
        private void _setSyncFormToSyncMode()
        {
            // All four controls must exist; if any lookup fails, the buttons and header are left
            // as they are.
            Button temp1 = (Button)MIROLIX_FormHelper.getControlByName(EditForm, "btnSyncAll");
            if (temp1 == null) return;

            Button temp2 = (Button)MIROLIX_FormHelper.getControlByName(EditForm, "btnStartAll");
            if (temp2 == null) return;

            Button temp3 = (Button)MIROLIX_FormHelper.getControlByName(EditForm, "btnStopAll");
            if (temp3 == null) return;

            Label lblHdr = (Label)MIROLIX_FormHelper.getControlByName(EditForm, "lblSyncFormHeader");
            if (lblHdr == null) return;

            Boolean bActiveProfileExists = false;

            // One profile with an active process is enough, and the loop stops at the first.
            // Example: of three profiles only the second has one, so it breaks there and
            // start/stop mode is chosen; with no profiles, sync mode is chosen.
            foreach (MIROLIX_SyncProfile_TP pProf in SyncProfileMgr.Profiles)
            {
                if (pProf.ActiveProcessExists)
                {
                    bActiveProfileExists = true;
                    break;
                }
            }

            // In start/stop mode the sync-all button is hidden; the start and stop buttons are
            // shown, docked left side by side.
            if(bActiveProfileExists)
            {
                temp1.Visible = false;
                temp2.Visible = true;
                temp3.Visible = true;
                temp2.Dock = DockStyle.Left;
                temp3.Dock = DockStyle.Left;

                lblHdr.Text = "Start/Stop";
            }
            else
            {
                temp1.Visible = true;
                temp2.Visible = false;
                temp3.Visible = false;

                // In sync mode the single sync-all button fills its container.
                temp1.Dock = DockStyle.Fill;
                lblHdr.Text = "Profile Synchronization";
            }
        }

        private void _addProfile(MIROLIX_SyncProfile_TP pProfile)
        {
            if (pProfile == null) return;

            // Live profiles never get a tab page; they appear only in the tree.
            if (pProfile.IsLiveProfile)
                return;

            TabControl pTabControl = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");

            if (pTabControl == null) return;

            // Tabs are matched by reference on Tag, so a profile already shown is not added twice.
            foreach (TabPage pTabPage in pTabControl.TabPages)
            {
                if (pTabPage.Tag == pProfile) return;
            }

            TabPage pTabPage2 = new TabPage(pProfile.Name);
            pTabPage2.Tag = pProfile;

            // Each tab gets its own per-profile controller, whose form is embedded in the page.
            MIROLIX_SyncProfile_Sync_Controller pCon = new MIROLIX_SyncProfile_Sync_Controller(pProfile);

            
            // WinForms does not accept a top-level form as a child control, so TopLevel is cleared
            // before the form is added to the tab page.
            pCon.EditForm.TopLevel = false;
            pCon.EditForm.FormBorderStyle = FormBorderStyle.None;
            pCon.EditForm.Show();
            pTabPage2.Controls.Add(pCon.EditForm);

            // Docking to fill lets the embedded form resize with the tab page.
            pCon.EditForm.Dock = DockStyle.Fill;

            pTabControl.TabPages.Add(pTabPage2);
            // The tab control is made visible once it holds a page.
            pTabControl.Visible = true;
        }



        private void _removeProfile(MIROLIX_SyncProfile_TP pProfile)
        {
            if (pProfile == null) return;

            TabControl pTabControl = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");

            if (pTabControl == null) return;

            foreach (TabPage pTabPage in pTabControl.TabPages)
            {
                // Matched by reference on Tag, as in _addProfile.
                if (pTabPage.Tag == pProfile)
                {
                    pTabControl.TabPages.Remove(pTabPage);
                    // Disposing the page also disposes its child controls, including the embedded
                    // per-profile form.
                    pTabPage.Dispose();
                }
            }
        }
        #endregion

        #region objects event handlers

        private void _handleCurrentSyncProfileChanged(object sender, EventArgs e)
        {
        }

        private void _handleSyncProfileMgr_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Add and Remove map to tab creation and removal; Refresh and elements that are not
            // profiles are ignored.
            if (e.Action == CollectionChangeAction.Add)
            {
                MIROLIX_SyncProfile_TP pProfile = e.Element as MIROLIX_SyncProfile_TP;
                if (pProfile == null) return;

                _addProfile(pProfile);
                return;
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                MIROLIX_SyncProfile_TP pProfile = e.Element as MIROLIX_SyncProfile_TP;
                if (pProfile == null) return;

                _removeProfile(pProfile);
            }
        }
        #endregion
    }
}

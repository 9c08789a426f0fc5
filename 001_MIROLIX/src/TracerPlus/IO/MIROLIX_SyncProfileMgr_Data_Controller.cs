/*
 * Drives the sync profile manager window: a tree lists each profile with its sync processes or
 * live sessions beneath it, and a tab control holds one page per profile with that profile's own
 * edit form embedded. The controller listens to the manager's add and remove notifications to add
 * or drop tab pages, and to the binding source's list changes to rebuild the tree and retitle the
 * tabs. Assigning a form runs _initForm, which fills the tree and creates pages for profiles
 * already present. Selecting a profile node moves the binding source to that profile.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;


using MIROLIX;
using MIROLIX.Data;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.IO
{
    public class MIROLIX_SyncProfileMgr_Data_Controller
    {
        #region -------------------------- private fields ----------------------------------------
        Form m_pEditForm = null;

        MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;

        MIROLIX_SyncProfile_TP m_pProfile = null;

        BindingList<MIROLIX_SyncProfile_TP> m_aProfileList = null;

        BindingSource m_pBSSyncProfiles = null;

        #endregion

        #region -------------------------- constructor(s) ----------------------------------------

        /// <summary>
        /// Wires the manager first so the binding source can point at its Profiles list; removing
        /// the handler before adding it keeps a single subscription.
        /// </summary>
        public MIROLIX_SyncProfileMgr_Data_Controller(MIROLIX_SyncProfileMgr_TP pProfMgr)
        {
            SyncProfileMgr = pProfMgr;

            m_pBSSyncProfiles = new BindingSource();
            m_pBSSyncProfiles.DataSource = SyncProfileMgr.Profiles;

            m_pBSSyncProfiles.ListChanged -= new ListChangedEventHandler(_handleSyncProfileListChanged);
            m_pBSSyncProfiles.ListChanged += new ListChangedEventHandler(_handleSyncProfileListChanged);
        }

        #endregion

        #region -------------------------- public properties -------------------------------------

        public Form EditForm
        {
            get
            {
                // Assigns through the setter rather than the field so _initForm runs for the new
                // viewer; inside _initForm the getter then returns the stored form, so the viewer
                // is not created twice.
                if (m_pEditForm == null)
                {
                    EditForm = new MIROLIX_SyncProfileMgr_DataViewer(this);
                }
                return m_pEditForm;
            }
            set
            {
                if (value != m_pEditForm)
                {
                    m_pEditForm = value;
                    // Each time a different form is stored, its tree and tab pages are filled from
                    // the current profiles.
                    _initForm();
                }
            }
        }

        public MIROLIX_SyncProfileMgr_TP SyncProfileMgr
        {
            get
            {
                if (m_pProfileMgr == null)
                {
                    SyncProfileMgr = new MIROLIX_SyncProfileMgr_TP();
                }
                return m_pProfileMgr;
            }
            set
            {
                // Every assignment attaches the collection handler to the new manager; that
                // handler keeps tab pages in step with profiles the manager adds or removes.
                m_pProfileMgr = value;
                // and add a listener for updates
                m_pProfileMgr.CollectionChanged += new CollectionChangeEventHandler(_handleSyncProfileMgr_CollectionChanged);

            }
        }

        public BindingSource SyncProfilesBindingSource
        {
            get
            {
                // The constructor already creates this binding source, so this branch runs only
                // after the property was set to null; only this path subscribes to CurrentChanged.
                if (m_pBSSyncProfiles == null)
                {
                    m_pBSSyncProfiles = new BindingSource();
                    m_pBSSyncProfiles.DataSource = SyncProfileMgr.Profiles;

                    m_pBSSyncProfiles.CurrentChanged -= new EventHandler(_handleCurrentSyncProfileChanged);
                    m_pBSSyncProfiles.CurrentChanged += new EventHandler(_handleCurrentSyncProfileChanged);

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

        #region -------------------------- private methods ---------------------------------------

        /// <summary>
        /// Maps manager notifications onto tab pages: Add creates a page through _addProfile, which
        /// skips profiles already shown, and Remove drops it through _removeProfile; other actions,
        /// and elements that are not profiles, are ignored.
        /// </summary>
        void _handleSyncProfileMgr_CollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Add)
            {
                // new profile added
                MIROLIX_SyncProfile_TP pProfile = e.Element as MIROLIX_SyncProfile_TP;
                if (pProfile != null)
                {
                    _addProfile(pProfile);
                }
                return;
            }

            if (e.Action == CollectionChangeAction.Remove)
            {
                // profile removed
                MIROLIX_SyncProfile_TP pProfile = e.Element as MIROLIX_SyncProfile_TP;
                if (pProfile != null)
                {
                    _removeProfile(pProfile);
                }
                return;
            }
        }

        void _handleSyncProfileListChanged(object sender, ListChangedEventArgs e)
        {
            // A null descriptor means the list itself changed (items added, removed or reset), so
            // everything is rebuilt; a property change rebuilds only when that property is Name.
            // For example, renaming a profile retitles its tree node and tab, while changing any
            // other property does nothing here.
            if ((e.PropertyDescriptor != null) &&
                (!e.PropertyDescriptor.DisplayName.Equals("Name")))
                return;

            _initProfileTree();
            _initTabPageNames();
        }

        /// <summary>
        /// The tree is built before the tab pages, and pages are added only when the tab control
        /// exists; because _addProfile checks for existing pages, running this again does not
        /// duplicate them.
        /// </summary>
        void _initForm()
        {
            if (SyncProfileMgr == null) return;
            if (EditForm == null) return;

            // setup the listeners and references
            _initProfileTree();

            bindControls();

            TabControl pTabbedPanel = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");
            if (pTabbedPanel == null) return;

            foreach(MIROLIX_SyncProfile_TP pProfile in SyncProfileMgr.Profiles)
            {
                _addProfile(pProfile);
            }
        }

        void _addProfile(MIROLIX_SyncProfile_TP pProfile)
        {
            if (pProfile == null) return;

            TabControl pTabbedPanel = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");
            if (pTabbedPanel == null) return;
            
            // Tags are compared by reference, so a profile counts as already shown only if its own
            // instance is on a page, not another profile with the same name.
            foreach (TabPage pTabPage in pTabbedPanel.TabPages)
            {
                // profile has already been added
                if (pTabPage.Tag == pProfile) return;
            }

            TabPage pPage = new TabPage(pProfile.Name);
            pPage.Tag = pProfile;
            pTabbedPanel.TabPages.Add(pPage);

            MIROLIX_SyncProfile_Data_Controller pCntlr = new MIROLIX_SyncProfile_Data_Controller(pProfile);
            // The profile's form is embedded as a child control; a form must stop being top-level
            // before it can be added to a tab page. It is shown once inside its page, which is already
            // in the tab control, so that a tab not shown yet makes no window of its own.
            pCntlr.EditForm.TopLevel = false;
            pCntlr.EditForm.FormBorderStyle = FormBorderStyle.None;

            pPage.Controls.Add(pCntlr.EditForm);
            pCntlr.EditForm.Show();
            pCntlr.EditForm.Dock = DockStyle.Fill;

            pTabbedPanel.Visible = true;
        }

        /// <summary>
        /// Drops each page whose Tag is this exact profile instance; nothing happens when no page
        /// matches or the tab control is missing.
        /// </summary>
        void _removeProfile(MIROLIX_SyncProfile_TP pProfile)
        {
            if (pProfile == null) return;

            TabControl pTabbedPanel = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");
            if (pTabbedPanel == null) return;

            foreach (TabPage pTabPage in pTabbedPanel.TabPages)
            {
                // found the tab page for the sync profile
                if (pTabPage.Tag == pProfile)
                {
                    pTabbedPanel.TabPages.Remove(pTabPage);
                }
            }
        }

        /// <summary>
        /// Retitles each tab from its profile's current Name; pages with no profile in Tag are
        /// skipped.
        /// </summary>
        void _initTabPageNames()
        {
            TabControl pTabbedPanel = (TabControl)MIROLIX_FormHelper.getControlByName(EditForm, "tabProfiles");
            if (pTabbedPanel == null) return;

            foreach (TabPage pTabPage in pTabbedPanel.TabPages)
            {
                MIROLIX_SyncProfile_TP pProfile = (MIROLIX_SyncProfile_TP)pTabPage.Tag;
                if (pProfile == null) continue;

                pTabPage.Text = pProfile.Name;
            }
        }


        void _initProfileTree()
        {
            // Reads the field, not EditForm, so rebuilding the tree never creates a form.
            TreeView pTree = (TreeView)MIROLIX_FormHelper.getControlByName(m_pEditForm, "treeProfiles");
            if (pTree == null) return;

            // Rebuilds from scratch: old nodes are cleared and the select handler is removed
            // before being added, so repeated rebuilds leave one subscription.
            pTree.Nodes.Clear();
            pTree.AfterSelect -= new TreeViewEventHandler(pTreeList_AfterSelect);
            pTree.AfterSelect += new TreeViewEventHandler(pTreeList_AfterSelect);

            TreeNode pNode = new TreeNode();
            pNode.Name = "ProjectNode";
            pNode.Text = "Profiles";
            // Each kind of node uses its own image index: 2 for the root, 0 for profiles, 1 for
            // sync processes and 3 for live sessions.
            pNode.ImageIndex = 2;
            pNode.SelectedImageIndex = 2;

            pTree.Nodes.Add(pNode);

            _initSyncProfileNodeList(pNode);
            pTree.ExpandAll();
        }

        void pTreeList_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only profile nodes change the current profile; the root, process and live session
            // nodes are ignored.
            if (e.Node.Tag is MIROLIX_SyncProfile_TP)
            {
                setActiveProfile((MIROLIX_SyncProfile_TP)e.Node.Tag);
            }
        }

        void _initSyncProfileNodeList(TreeNode pParentNode)
        {
            if (pParentNode == null) return;

            foreach (MIROLIX_SyncProfile_TP pProfile in SyncProfileMgr.Profiles)
            {
                TreeNode pNode = new TreeNode();
                pNode.Name = pProfile.Name;
                pNode.Text = pProfile.Name;
                pNode.Tag = pProfile;
                pNode.ImageIndex = 0;
                pNode.SelectedImageIndex = 0;

                pParentNode.Nodes.Add(pNode);

                // A profile shows either its sync processes or its live sessions below it, chosen
                // by IsLiveProfile, never both.
                if (!pProfile.IsLiveProfile)
                {
                    _initSyncProcessNodeList(pNode);
                }
                else
                {
                    _initLiveProcessNodeList(pNode);
                }

            }
        }

        void _initSyncProcessNodeList(TreeNode pProfileNode)
        {
            if (pProfileNode == null) return;

            // The profile comes from the node's Tag, set by _initSyncProfileNodeList; a node
            // without a profile Tag gets no children.
            MIROLIX_SyncProfile_TP pProfile = pProfileNode.Tag as MIROLIX_SyncProfile_TP;
            if (pProfile == null) return;

            foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.SyncProcessList)
            {
                TreeNode pNode = new TreeNode();
                pNode.Name = pProcess.Name;
                pNode.Text = pProcess.Name;
                pNode.Tag = pProcess;
                pNode.ImageIndex = 1;
                pNode.SelectedImageIndex = 1;

                pProfileNode.Nodes.Add(pNode);
            }
        }

        void _initLiveProcessNodeList(TreeNode pProfileNode)
        {
            if (pProfileNode == null) return;

            MIROLIX_SyncProfile_TP pProfile = pProfileNode.Tag as MIROLIX_SyncProfile_TP;
            if (pProfile == null) return;

            // not a live profile, return
            if (!pProfile.IsLiveProfile) return;

            foreach (MIROLIX_Session_Live pSession in pProfile.LiveSessionList)
            {
                _addLiveSessionToTreeNode(pSession, pProfileNode);
            }
        }

        void _addLiveSessionToTreeNode(MIROLIX_Session_Live pSession, TreeNode pProfNode)
        {
            if (pSession == null) return;
            if (pProfNode == null) return;

            TreeNode pNode = new TreeNode();
            pNode.Name = pSession.Name;
            pNode.Text = pSession.Name;
            pNode.Tag = pSession;
            pNode.ImageIndex = 3;
            pNode.SelectedImageIndex = 3;

            // add new live session to the profile
            if (!pProfNode.Nodes.Contains(pNode))
            {
                pProfNode.Nodes.Add(pNode);
            }
        }

        /// <summary>
        /// Tells the currency manager to set the active profile to point to the SyncProfile
        /// we specify.
        /// </summary>
        public void setActiveProfile(MIROLIX_SyncProfile_TP pProf)
        {
            // Profiles not in the binding source are ignored; otherwise the position becomes the
            // profile's index, so the third profile in the list moves Position to 2, making it
            // current for every control bound to this source.
            if (SyncProfilesBindingSource.Contains(pProf))
            {
                int index = SyncProfilesBindingSource.IndexOf(pProf);
                SyncProfilesBindingSource.Position = index;
            }
        }

        void _handleCurrentSyncProfileChanged(object sender, EventArgs e)
        {

        }

        public void bindControls()
        {
            
        }

        #endregion
    }
}

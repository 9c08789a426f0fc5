/*
 * Drives a profile viewer form from a sync profile manager: it builds a tree of profiles with
 * their sync processes or live sessions, keeps tab captions in step with profile names, and
 * collapses the sync list panel when every profile is live. A BindingSource over the manager's
 * Profiles list feeds ListChanged events into _handleSyncProfileListChanged, which rebuilds the
 * tree, the tab names and the panel state. The manager's CollectionChanged event passes removed
 * profiles on to _removeProfile. Setting EditForm runs _initForm, and reading EditForm before any
 * form is set creates a MIROLIX_ProfileMgr_ReaderStartStop_Viewer constructed with this
 * controller. The three property getters create their object when it is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Helpers;
using MIROLIX.IO;
using MIROLIX.Data;

 namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// Controller for the Live/Testing process edit form.
    /// 
    /// Auto displays and fills data for the form.
    /// </summary>
    public
        class 
        MIROLIX_ProfileMgr_ReaderStartStop_Controller
    {
        #region private members

        /// <summary>
        /// Backing field for EditForm; only the setter assigns it, so each new form goes through
        /// _initForm.
        /// </summary>
        private
            Form
            m_pEditForm;

        /// <summary>
        /// Backing field for SyncProfileMgr; its Profiles list is both the data source of
        /// m_pBSSyncProfiles and the list the tree is built from.
        /// </summary>
        private
            MIROLIX_SyncProfileMgr_TP
            m_pProfileMgr;

        private
            MIROLIX_SyncProfile_TP
            m_pProfile;

        private
            BindingList<MIROLIX_SyncProfile_TP>
            m_aProfileList;

        /// <summary>
        /// Binding source over the manager's Profiles; its ListChanged event drives the rebuilds,
        /// and its Position marks the profile chosen by setActiveProfile.
        /// </summary>
        private
            BindingSource
            m_pBSSyncProfiles;

        #endregion

        #region global functions
        #region constructors

        public
            MIROLIX_ProfileMgr_ReaderStartStop_Controller(MIROLIX_SyncProfileMgr_TP pProfMgr)
        {
            // The manager is set before the binding source is built, because the binding source
            // reads SyncProfileMgr.Profiles; going through the property also subscribes to
            // CollectionChanged.
            SyncProfileMgr = pProfMgr;
            m_pBSSyncProfiles = 
                new BindingSource();
            m_pBSSyncProfiles.DataSource = SyncProfileMgr.Profiles;
            // Removing the handler before adding it keeps it from being attached twice; on a new
            // BindingSource the removal does nothing.
            m_pBSSyncProfiles.ListChanged -=
                _handleSyncProfileListChanged;
            m_pBSSyncProfiles.ListChanged +=
                _handleSyncProfileListChanged;
        }
        #endregion

        #region public properties

        public
            Form
            EditForm
        {
            get
            {
                // The first read with no form creates the viewer and assigns it through the
                // setter, so _initForm runs for it before it is returned.
                if(m_pEditForm == null)
                {
                    this.EditForm = new MIROLIX_ProfileMgr_ReaderStartStop_Viewer(this);
                }
                return m_pEditForm;
            }
            set
            {
                // Assigning the current form again does not reinitialize it. Setting null also
                // runs _initForm, whose read of EditForm then creates and initializes a new
                // viewer, so the property is not left null after a set.
                if(value != m_pEditForm)
                {
                    m_pEditForm = value;
                    _initForm();
                }
            }
        }

        public
            MIROLIX_SyncProfileMgr_TP
            SyncProfileMgr
        {
            get
            {
                // With no manager, a new one is created and hooked up through the setter, so the
                // getter does not return null.
                if( m_pProfileMgr == null )
                {
                    this.SyncProfileMgr = new MIROLIX_SyncProfileMgr_TP();
                }
                return m_pProfileMgr;
            }

            set
            {
                // The value must not be null, since the CollectionChanged handler is attached to
                // it straight away.
                m_pProfileMgr = value;
                m_pProfileMgr.CollectionChanged +=
                    _handleSyncProfileMgr_CollectionChanged;
            }
        }

        public
            BindingSource 
            SyncProfilesBindingSource
        {
            get
            {
                // A new source is built only when none exists; the constructor already makes one,
                // so this path runs only after the setter has been given null.
                if( m_pBSSyncProfiles == null )
                {
                    m_pBSSyncProfiles = 
                        new BindingSource();
                    m_pBSSyncProfiles.DataSource = SyncProfileMgr.Profiles;
                    m_pBSSyncProfiles.ListChanged -=
                        _handleSyncProfileListChanged;
                    m_pBSSyncProfiles.ListChanged +=
                        _handleSyncProfileListChanged;
                }
                return m_pBSSyncProfiles;
            }

            set
            {
                // A source assigned here gets no ListChanged handler from this class, so its
                // changes do not trigger the rebuilds.
                if( value != m_pBSSyncProfiles )
                {
                   m_pBSSyncProfiles = value; 
                }
            }
        }
        #endregion
        #region event handlers
        private
            void
            _handleSyncProfileListChanged(
                object sender,
                ListChangedEventArgs e)
        {
            // A reset, add or remove has no property descriptor and always rebuilds the view. A
            // data source change switches the sync mode first; a property change goes on only
            // when it is the Name property.
            if(e.PropertyDescriptor != null)
            {
                if(e.PropertyDescriptor.DisplayName.Equals("DataSet_Source"))
                {
                    _setSyncFormToSyncMode();
                }
                if(!e.PropertyDescriptor.DisplayName.Equals("Name"))
                {
                    return;
                }
            }
            // The three rebuilds read the current Profiles list, so after a rename the tree node
            // and the tab caption show the new name, and the panel state is worked out again.
            _initProfileTree();
            _initTabPageNames();
            _setSyncListPanelVisible();
        }

        private
            void
            _setSyncListPanelVisible()
        {
            // Starts true so that an empty profile list collapses the panel; any profile that is
            // not live makes it false, e.g. live, sync, live gives false.
            bool bCollapsed = true;

            foreach(MIROLIX_SyncProfile_TP syncProfTemp in SyncProfileMgr.Profiles)
            {
                bCollapsed = bCollapsed && syncProfTemp.IsLiveProfile;
            }
            (EditForm as MIROLIX_ProfileMgr_ReaderStartStop_Viewer).setSyncSplitterCollapsed(bCollapsed);
        }

        private
            void
            _initTabPageNames()
        {
            // Looks up the tab control by name on the form; a form without tabProfiles leaves all
            // captions unchanged. Pages whose Tag is null keep their text, and any other Tag must
            // be a profile because it is cast directly.
            TabControl tabControl =
                (TabControl)MIROLIX_FormHelper.getControlByName(
                EditForm, "tabProfiles");

            if(tabControl == null)
            {
                return;
            }

            MIROLIX_SyncProfile_TP prof;
            foreach(TabPage page in tabControl.TabPages)
            {
                prof = ((MIROLIX_SyncProfile_TP)page.Tag);
                if(prof != null)
                {
                    page.Text = prof.Name;
                }
            }
        }

        #region Profile Tree
        private
            void
            _initProfileTree()
        {
            //Reset the contents of the tree.
            TreeView tv =
                (TreeView)MIROLIX_FormHelper.getControlByName(
                m_pEditForm, "treeProfiles");

            if(tv == null)
            {
                return;
            }
            // Clearing first makes each call a full rebuild; removing the AfterSelect handler
            // before adding it keeps repeated rebuilds from attaching it more than once.
            tv.Nodes.Clear();
            tv.AfterSelect -= new TreeViewEventHandler(pTreeList_AfterSelect);
            tv.AfterSelect += new TreeViewEventHandler(pTreeList_AfterSelect);

            TreeNode nodeProjectNode = new TreeNode();
            nodeProjectNode.Name = "ProjectNode";
            nodeProjectNode.Text = "Profiles";
            // Image indexes into the tree's ImageList by node kind: 2 for the root, 0 for
            // profiles, 1 for sync processes and 3 for live sessions.
            nodeProjectNode.ImageIndex = 2;
            nodeProjectNode.SelectedImageIndex = 2;

            // Add the root node to the tree view
            tv.Nodes.Add(nodeProjectNode);

            //Get a list of all the SyncProfiles and create tags off of them.
            _initSyncProfileNodeList(nodeProjectNode);

            // ExpandAll leaves every profile open with its processes or sessions showing after
            // each rebuild.
            tv.ExpandAll();
        }
        private 
            void 
            pTreeList_AfterSelect(
            object sender, 
            TreeViewEventArgs e)
        {
        }

        private
            void
            _initSyncProfileNodeList(
                TreeNode pParentNode)
        {
            //Make sure we got a valid treenode.
            if (pParentNode == null)
            {
                return;
            }

            //Go through each SyncProfile and add a node to the list.
            TreeNode nodeSyncProfile;

            foreach (MIROLIX_SyncProfile_TP syncProfTemp in this.SyncProfileMgr.Profiles)
            {
                nodeSyncProfile = new TreeNode();
                nodeSyncProfile.Name = syncProfTemp.Name;
                nodeSyncProfile.Text = syncProfTemp.Name;
                nodeSyncProfile.Tag = syncProfTemp;
                nodeSyncProfile.ImageIndex = 0;
                nodeSyncProfile.SelectedImageIndex = 0;
                pParentNode.Nodes.Add(nodeSyncProfile);
                //If this profile contains Sync Processes, then initialize the tree nodes
                //under it as such.
                if (!syncProfTemp.IsLiveProfile)
                {
                    // Profiles that are not live list their sync processes and live ones list
                    // their live sessions; _initLiveProcessNodeList checks IsLiveProfile again on
                    // its own.
                    _initSyncProcessNodeList(nodeSyncProfile);
                }
                else
                {
                    _initLiveProcessNodeList(nodeSyncProfile);
                }
            }

        }

        private
            void
            _initSyncProcessNodeList(
                TreeNode pProfileNode)
        {
            if (pProfileNode == null)
            {
                return;
            }

            // The profile comes from the node's Tag, set by _initSyncProfileNodeList, so a node
            // tagged with anything else gets no children.
            MIROLIX_SyncProfile_TP profileTemp = pProfileNode.Tag as MIROLIX_SyncProfile_TP;

            if (profileTemp == null)
            {
                return;
            }

            TreeNode nodeProcTemp;

            foreach (MIROLIX_SyncProcess_TP procTemp in profileTemp.SyncProcessList)
            {
                nodeProcTemp = new TreeNode();
                nodeProcTemp.Name = procTemp.Name;
                nodeProcTemp.Text = procTemp.Name;
                nodeProcTemp.Tag = procTemp;
                nodeProcTemp.ImageIndex = 1;
                nodeProcTemp.SelectedImageIndex = 1;
                pProfileNode.Nodes.Add(nodeProcTemp);
            }
        }

        private
            void
            _initLiveProcessNodeList(TreeNode pProfileNode)
        {
            if (pProfileNode == null)
            {
                return;
            }

            MIROLIX_SyncProfile_TP profileTemp = pProfileNode.Tag as MIROLIX_SyncProfile_TP;

            if (profileTemp == null)
            {
                return;
            }
            if (!profileTemp.IsLiveProfile)
            {
                return;
            }
            //For each tag, create a node for the treeview.
            foreach (MIROLIX_Session_Live sessionLiveTemp in profileTemp.LiveSessionList)
            {
                _addLiveSessionToTreeNode(sessionLiveTemp, pProfileNode);
            }
        }

        private
            void
            _addLiveSessionToTreeNode(MIROLIX_Session_Live pSession,
            TreeNode pProfNode)
        {
            if (pSession == null)
            {
                return;
            }
            if (pProfNode == null)
            {
                return;
            }
            TreeNode nodeSessionTemp = new TreeNode();
            nodeSessionTemp.Name = pSession.Name;
            nodeSessionTemp.Text = pSession.Name;
            nodeSessionTemp.Tag = pSession;
            nodeSessionTemp.ImageIndex = 3;
            nodeSessionTemp.SelectedImageIndex = 3;
            //If it's not already in our tree, add it to the tree.
            if (!pProfNode.Nodes.Contains(nodeSessionTemp))
            {
                pProfNode.Nodes.Add(nodeSessionTemp);
            }
        }
        #endregion //Profile Tree

        public void setActiveProfile(MIROLIX_SyncProfile_TP pProf)
        {
            // A profile not in the binding source leaves the current position unchanged; otherwise
            // moving Position makes it the current item for controls bound to this source.
            if (SyncProfilesBindingSource.Contains(pProf))
            {
                int nIndex = SyncProfilesBindingSource.IndexOf(pProf);
                SyncProfilesBindingSource.Position = nIndex;
            }
        }

        public
            void
            bindControls()
        {
        }
        
        #endregion
        #region private functions

        private
            void
            _initForm()
        {
            if( SyncProfileMgr == null )
            {
                return;
            }
            if( EditForm == null )
            {
                return;
            }

            _initProfileTree();
            _setSyncFormToSyncMode();
            // _setSyncListPanelVisible casts EditForm to the viewer type and calls it, so any form
            // assigned through EditForm must be a MIROLIX_ProfileMgr_ReaderStartStop_Viewer.
            _setSyncListPanelVisible();

            this.bindControls();
            
            // Once the tree, mode and panel are set up, each profile is passed to _addProfile in
            // list order.
            foreach( MIROLIX_SyncProfile_TP profTemp in SyncProfileMgr.Profiles )
            {
                _addProfile(profTemp);
            }
        }

        private
            void
            _setSyncFormToSyncMode()
        {
        }

        private
            void
            _addProfile(MIROLIX_SyncProfile_TP pProfile)
        {
        }
        private
            void
            _removeProfile(MIROLIX_SyncProfile_TP pProfile)
        {
        }

        private
            void
            _handleCurrentSyncProfileChanged(
                object sender,
                EventArgs e)
        {
            
        }

        private
            void
            _handleSyncProfileMgr_CollectionChanged(
                object sender,
                CollectionChangeEventArgs e)
        {
            // Only removed profiles are passed on, to _removeProfile; an added profile is checked
            // but goes no further, and an element that is not a profile is ignored in both
            // branches.
            if(e.Action == CollectionChangeAction.Add)
            {
                MIROLIX_SyncProfile_TP profileTemp = e.Element as MIROLIX_SyncProfile_TP;
                if(profileTemp == null)
                {
                    return;
                }
            }
            else if(e.Action == CollectionChangeAction.Remove)
            {
                MIROLIX_SyncProfile_TP profileTemp = e.Element as MIROLIX_SyncProfile_TP;
                if(profileTemp == null)
                {
                    return;
                }
                _removeProfile(profileTemp);
            }
        }
        #endregion
        #endregion
    }
}

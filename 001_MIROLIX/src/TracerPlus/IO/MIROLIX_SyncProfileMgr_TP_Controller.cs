/*
 * Keeps the Configure pane's tree in step with the profile manager's profiles and readers, and
 * adds and removes those items for the pane. The constructor subscribes to the profile list and
 * the reader list, so adding or removing a profile or reader rebuilds the tree through
 * _handleListChanged. Each profile owns its own process and session lists, which this class does
 * not watch, so the methods that add or remove processes and sessions rebuild the tree themselves.
 * The edit form is created on the first read of EditForm, and setting it fills the tree. A rebuild
 * ends by asking the viewer to select the item that was selected before.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// Controller of the Configure pane: adds and removes the project's profiles, sync
    /// processes, live sessions and readers, and keeps the pane's tree of them in step with the
    /// project.
    /// </summary>
    public class MIROLIX_SyncProfileMgr_TP_Controller
    {
        #region Private Fields
        /// <summary>
        /// Null until EditForm is first read or set. initProfileTree casts it to
        /// MIROLIX_SyncProfileMgr_TP_Viewer once a tree is found, so any form set here must be that
        /// viewer.
        /// </summary>
        private Form m_pEditForm = null;
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;
        #endregion

        #region Constructor
        public MIROLIX_SyncProfileMgr_TP_Controller(MIROLIX_SyncProfileMgr_TP pProfMgr)
        {
            m_pProfileMgr = pProfMgr;
            // Only these two lists are watched; process and session lists of each profile are not,
            // hence the explicit rebuilds below.
            m_pProfileMgr.Profiles.ListChanged += new ListChangedEventHandler(_handleListChanged);
            m_pProfileMgr.DeviceMgr.ReaderList.ListChanged += new ListChangedEventHandler(_handleListChanged);
        }
        #endregion

        #region Properties
        public Form EditForm
        {
            get
            {
                if (m_pEditForm == null)
                {
                    // Assigns through the setter rather than the field, so the new viewer's tree
                    // is filled at once. InitializeComponent has already run in the viewer's
                    // constructor, so "treeProfiles" exists by then.
                    EditForm = new MIROLIX_SyncProfileMgr_TP_Viewer(this);
                }
                return m_pEditForm;
            }
            set
            {
                if (value != m_pEditForm)
                {
                    m_pEditForm = value;
                    initProfileTree();
                }
            }
        }

        public MIROLIX_SyncProfileMgr_TP SyncProfileMgr
        {
            get { return m_pProfileMgr; }
        }
        #endregion

        #region Public Methods
        public MIROLIX_SyncProfile_TP addProfile()
        {
            MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP();
            // The number is the count plus one, so with two profiles the new one is "Profile 3".
            // Names are not checked against each other: removing "Profile 1" of two and adding
            // again gives a second "Profile 2".
            pProfile.Name = "Profile " + (m_pProfileMgr.Profiles.Count + 1);
            // Adding raises ItemAdded on the watched list, which rebuilds the tree; no explicit
            // rebuild is needed here.
            m_pProfileMgr.Profiles.Add(pProfile);
            return pProfile;
        }

        /// <summary>
        /// A process copying one text data set into another; the Configure pane sets their files.
        /// </summary>
        public MIROLIX_SyncProcess_TP addProcess(MIROLIX_SyncProfile_TP pProfile)
        {
            // Named from the count of sync processes only, e.g. with one process the new one is
            // "Process 2".
            MIROLIX_SyncProcess_TP pProcess = _newProcess(pProfile, "Process " + (pProfile.SyncProcessList.Count + 1));
            pProfile.SyncProcessList.Add(pProcess);
            // The profile's process list is not watched here, so the tree is rebuilt explicitly
            // before the viewer selects the new node.
            initProfileTree();
            return pProcess;
        }

        public MIROLIX_Session_Live addLiveSession(MIROLIX_SyncProfile_TP pProfile)
        {
            MIROLIX_Session_Live pSession = new MIROLIX_Session_Live();
            pSession.Name = "Live Session " + (pProfile.LiveSessionList.Count + 1);
            // The key process gets the session's name and is attached before the session is added.
            // The profile's ItemAdded handler can then find it and set its parent profile.
            pSession.KeySyncProcess = _newProcess(pProfile, pSession.Name);
            pProfile.LiveSessionList.Add(pSession);
            initProfileTree();
            return pSession;
        }

        public MIROLIX_Device_Rfid addReader(bool bEmulated)
        {
            MIROLIX_Device_Rfid pReader = bEmulated ? new MIROLIX_Device_EmulatedRfid() : new MIROLIX_Device_Rfid();
            // The id comes from the device manager and also builds the name, e.g. id 5 gives
            // "Reader 5".
            pReader.DeviceId = m_pProfileMgr.DeviceMgr.getNextDeviceId();
            pReader.Name = "Reader " + pReader.DeviceId;
            m_pProfileMgr.DeviceMgr.ReaderList.Add(pReader);
            return pReader;
        }

        /// <summary>
        /// Removes a profile, process, live session or reader from the project; a reader is
        /// stopped first.
        /// </summary>
        public void removeItem(object pItem)
        {
            // Profiles and readers leave watched lists, so their removal rebuilds through the
            // handler; only the last branch rebuilds explicitly.
            if (pItem is MIROLIX_SyncProfile_TP)
            {
                m_pProfileMgr.Profiles.Remove((MIROLIX_SyncProfile_TP)pItem);
            }
            else if (pItem is MIROLIX_Device_Rfid)
            {
                ((MIROLIX_Device_Rfid)pItem).stop();
                // The reader is stopped before it leaves the list and the tree.
                m_pProfileMgr.DeviceMgr.ReaderList.Remove((MIROLIX_Device_Rfid)pItem);
            }
            else
            {
                // Every profile is tried, because the item does not say which list holds it.
                // Remove on a list without the item leaves that list unchanged, and an item of
                // another type removes nothing but still rebuilds the tree.
                foreach (MIROLIX_SyncProfile_TP pProfile in m_pProfileMgr.Profiles)
                {
                    if (pItem is MIROLIX_SyncProcess_TP)
                    {
                        pProfile.SyncProcessList.Remove((MIROLIX_SyncProcess_TP)pItem);
                    }
                    else if (pItem is MIROLIX_Session_Live)
                    {
                        pProfile.LiveSessionList.Remove((MIROLIX_Session_Live)pItem);
                    }
                }
                initProfileTree();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Each new process gets two fresh, empty data sets, so the property grid has a source and
        /// a destination to open.
        /// </summary>
        private MIROLIX_SyncProcess_TP _newProcess(MIROLIX_SyncProfile_TP pProfile, string sName)
        {
            MIROLIX_SyncProcess_TP pProcess = new MIROLIX_SyncProcess_TP(pProfile);
            pProcess.Name = sName;
            pProcess.DataSet_Source = new MIROLIX_DataSet();
            pProcess.DataSet_Dest = new MIROLIX_DataSet();
            return pProcess;
        }

        /// <summary>
        /// Items added or removed rebuild the tree; the pane rebuilds it after its own edits, and
        /// run-state changes of profiles and readers, which may come from other threads, are left
        /// alone.
        /// </summary>
        private void _handleListChanged(object sender, ListChangedEventArgs e)
        {
            // Every other change type, including adds, deletes, moves and resets, rebuilds.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                return;
            }
            initProfileTree();
        }

        /// <summary>
        /// Rebuilds the tree as the sibling views do (image indexes 2 root, 0 profile, 1 sync
        /// process, 3 live session), with the readers (4) under a second root, and selects the
        /// item selected before.
        /// </summary>
        public void initProfileTree()
        {
            // Nothing happens until a tree control named "treeProfiles" can be found on the edit
            // form.
            TreeView pTree = (TreeView)MIROLIX_FormHelper.getControlByName(m_pEditForm, "treeProfiles");
            if (pTree == null)
            {
                return;
            }
            // The selected item is taken before Clear discards the nodes; it is matched again by
            // reference after the rebuild.
            object pSelected = pTree.SelectedNode == null ? null : pTree.SelectedNode.Tag;
            // BeginUpdate and EndUpdate keep the tree from redrawing for each added node.
            pTree.BeginUpdate();
            pTree.Nodes.Clear();

            TreeNode pProfilesNode = _addNode(pTree.Nodes, "Profiles", null, 2);
            // Replaces the "Profiles" name that _addNode set from the text.
            pProfilesNode.Name = "ProjectNode";
            foreach (MIROLIX_SyncProfile_TP pProfile in m_pProfileMgr.Profiles)
            {
                TreeNode pProfileNode = _addNode(pProfilesNode.Nodes, pProfile.Name, pProfile, 0);
                // A profile shows only one kind of child. A live profile shows its sessions, and
                // any other profile shows its sync processes; items in the other list stay in the
                // project but get no node.
                if (!pProfile.IsLiveProfile)
                {
                    foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.SyncProcessList)
                    {
                        _addNode(pProfileNode.Nodes, pProcess.Name, pProcess, 1);
                    }
                }
                else
                {
                    foreach (MIROLIX_Session_Live pSession in pProfile.LiveSessionList)
                    {
                        _addNode(pProfileNode.Nodes, pSession.Name, pSession, 3);
                    }
                }
            }

            TreeNode pReadersNode = _addNode(pTree.Nodes, "Readers", null, 2);
            pReadersNode.Name = "ReadersNode";
            foreach (MIROLIX_Device_Rfid pReader in m_pProfileMgr.DeviceMgr.ReaderList)
            {
                _addNode(pReadersNode.Nodes, pReader.Name, pReader, 4);
            }
            // Expansion happens before EndUpdate, so the whole tree appears opened in one redraw.
            pTree.ExpandAll();
            pTree.EndUpdate();
            ((MIROLIX_SyncProfileMgr_TP_Viewer)m_pEditForm).selectItem(pSelected);
        }

        private TreeNode _addNode(TreeNodeCollection aNodes, string sText, object pTag, int nImageIndex)
        {
            TreeNode pNode = new TreeNode(sText);
            // The node's key name is its display text.
            pNode.Name = sText;
            pNode.Tag = pTag;
            pNode.ImageIndex = nImageIndex;
            // The same index is used for both states, so a node keeps its icon when selected.
            pNode.SelectedImageIndex = nImageIndex;
            aNodes.Add(pNode);
            return pNode;
        }
        #endregion
    }
}

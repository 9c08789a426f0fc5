using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Data;
using MIROLIX.Device.Rfid;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// The Configure pane: the project's tree (built by the controller), a property grid
    /// editing the selected profile, process, live session or reader, and buttons that add and
    /// remove them.
    /// </summary>
    public partial class MIROLIX_SyncProfileMgr_TP_Viewer : Form
    {
        #region Private Fields
        private MIROLIX_SyncProfileMgr_TP_Controller m_pController = null;
        #endregion

        #region Constructor
        public MIROLIX_SyncProfileMgr_TP_Viewer(MIROLIX_SyncProfileMgr_TP_Controller pController)
        {
            m_pController = pController;
            InitializeComponent();
            _updateButtons();
        }
        #endregion

        #region Properties
        public MIROLIX_SyncProfileMgr_TP_Controller Controller
        {
            get { return m_pController; }
            set { m_pController = value; }
        }

        /// <summary>
        /// The item of the selected node; null for none or a root node.
        /// </summary>
        public object SelectedItem
        {
            get { return treeProfiles.SelectedNode == null ? null : treeProfiles.SelectedNode.Tag; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Selects the node of pItem and edits it; with no such node nothing is edited.
        /// </summary>
        public void selectItem(object pItem)
        {
            TreeNode pNode = pItem == null ? null : _findNode(treeProfiles.Nodes, pItem);
            treeProfiles.SelectedNode = pNode;
            _showItem(pNode == null ? null : pNode.Tag);
        }
        #endregion

        #region Event Handlers
        private void btnAddProfile_Click(object sender, EventArgs e)
        {
            selectItem(Controller.addProfile());
        }

        private void btnAddProcess_Click(object sender, EventArgs e)
        {
            MIROLIX_SyncProfile_TP pProfile = _getSelectedProfile();
            if (pProfile != null && !pProfile.IsLiveProfile)
            {
                selectItem(Controller.addProcess(pProfile));
            }
        }

        private void btnAddLiveSession_Click(object sender, EventArgs e)
        {
            MIROLIX_SyncProfile_TP pProfile = _getSelectedProfile();
            if (pProfile != null && pProfile.IsLiveProfile)
            {
                selectItem(Controller.addLiveSession(pProfile));
            }
        }

        private void btnAddReader_Click(object sender, EventArgs e)
        {
            selectItem(Controller.addReader(false));
        }

        private void btnAddEmulatedReader_Click(object sender, EventArgs e)
        {
            selectItem(Controller.addReader(true));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (SelectedItem != null)
            {
                Controller.removeItem(SelectedItem);
            }
        }

        private void treeProfiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            _showItem(e.Node.Tag);
        }

        /// <summary>
        /// Marks the project changed and rebuilds the tree for a new name or kind of profile. A data
        /// set edited below a process is read again from its new settings, and the process raises
        /// its change, so that the other panes show it.
        /// </summary>
        private void gridProperties_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            Controller.SyncProfileMgr.setChanged(false);
            MIROLIX_SyncProcess_TP pProcess = SelectedItem is MIROLIX_Session_Live ? ((MIROLIX_Session_Live)SelectedItem).KeySyncProcess : SelectedItem as MIROLIX_SyncProcess_TP;
            for (GridItem pItem = e.ChangedItem.Parent; pItem != null && pProcess != null; pItem = pItem.Parent)
            {
                MIROLIX_DataSet pDataSet = pItem.Value as MIROLIX_DataSet;
                if (pItem.PropertyDescriptor != null && pDataSet != null)
                {
                    if (!pDataSet.IsReader)
                    {
                        pDataSet.load();
                    }
                    pProcess.FirePropertyChanged(pItem.PropertyDescriptor.Name);
                    break;
                }
            }
            Controller.initProfileTree();
        }
        #endregion

        #region Private Methods
        private void _showItem(object pItem)
        {
            MIROLIX_EditView pView = gridProperties.SelectedObject as MIROLIX_EditView;
            if (pView == null ? pItem != null : pView.Item != pItem)
            {
                gridProperties.SelectedObject = pItem == null ? null : new MIROLIX_EditView(pItem);
            }
            _updateButtons();
        }

        private void _updateButtons()
        {
            MIROLIX_SyncProfile_TP pProfile = _getSelectedProfile();
            btnAddProcess.Enabled = pProfile != null && !pProfile.IsLiveProfile;
            btnAddLiveSession.Enabled = pProfile != null && pProfile.IsLiveProfile;
            btnRemove.Enabled = SelectedItem != null;
        }

        /// <summary>
        /// The selected profile, or the profile of the selected process or live session.
        /// </summary>
        private MIROLIX_SyncProfile_TP _getSelectedProfile()
        {
            for (TreeNode pNode = treeProfiles.SelectedNode; pNode != null; pNode = pNode.Parent)
            {
                if (pNode.Tag is MIROLIX_SyncProfile_TP)
                {
                    return (MIROLIX_SyncProfile_TP)pNode.Tag;
                }
            }
            return null;
        }

        private TreeNode _findNode(TreeNodeCollection aNodes, object pItem)
        {
            foreach (TreeNode pNode in aNodes)
            {
                TreeNode pFound = pNode.Tag == pItem ? pNode : _findNode(pNode.Nodes, pItem);
                if (pFound != null)
                {
                    return pFound;
                }
            }
            return null;
        }

        /// <summary>
        /// The values the property grid edits: an item's writable text, numbers, flags and
        /// choices, with its data sets and key process opened below it.
        /// </summary>
        internal static PropertyDescriptorCollection getEditableProperties(object pItem)
        {
            List<PropertyDescriptor> aProperties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor pProperty in TypeDescriptor.GetProperties(pItem))
            {
                Type pType = pProperty.PropertyType;
                if (pProperty.IsReadOnly)
                {
                    continue;
                }
                if (pType == typeof(MIROLIX_DataSet) || pType == typeof(MIROLIX_SyncProcess_TP))
                {
                    aProperties.Add(TypeDescriptor.CreateProperty(pItem.GetType(), pProperty, new TypeConverterAttribute(typeof(MIROLIX_EditConverter))));
                }
                else if (pType == typeof(string) || pType.IsPrimitive || pType.IsEnum)
                {
                    aProperties.Add(pProperty);
                }
            }
            return new PropertyDescriptorCollection(aProperties.ToArray());
        }
        #endregion

        #region MIROLIX_EditView
        /// <summary>
        /// The selected item as the property grid sees it: its editable values only.
        /// </summary>
        internal class MIROLIX_EditView : CustomTypeDescriptor
        {
            private readonly object m_pItem;

            public MIROLIX_EditView(object pItem) : base(TypeDescriptor.GetProvider(pItem).GetTypeDescriptor(pItem))
            {
                m_pItem = pItem;
            }

            public object Item
            {
                get { return m_pItem; }
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return getEditableProperties(m_pItem);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] aAttributes)
            {
                return getEditableProperties(m_pItem);
            }

            public override object GetPropertyOwner(PropertyDescriptor pProperty)
            {
                return m_pItem;
            }
        }

        /// <summary>
        /// Opens a data set or key process below its owner, with its editable values.
        /// </summary>
        internal class MIROLIX_EditConverter : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext pContext, object pValue, Attribute[] aAttributes)
            {
                return getEditableProperties(pValue);
            }
        }
        #endregion
    }
}

/*
 * Connects a sync profile to a viewer form from which its sync processes are run. The profile's
 * process list is exposed through one lazily created BindingSource, which feeds both the process
 * grid and the detail labels, while profile-level flags drive the start, stop and sync buttons.
 * Reading EditForm the first time builds the viewer and calls bindControls, which binds the
 * labels, switches the buttons between activate and synchronize mode, and rebuilds the grid
 * columns. Changes to the profile's Name or DataSet_Source reach the form through a
 * PropertyChanged handler. Sync requests go to the profile manager's SyncMgr only after the
 * manager and sync manager are found non-null.
 */
using System;
using System.Windows.Forms;
using MIROLIX.Helpers;
using MIROLIX.Data;
using System.ComponentModel;


namespace MIROLIX.TracerPlus.IO
{
    public class MIROLIX_SyncProfile_Sync_Controller
    {
        /// <summary>
        /// Compared with the clicked column index in pProcGrid_CellContentClick; a content click in
        /// the column at this index starts a sync of the current process.
        /// </summary>
        private const int COLINDEX_SYNCBUTTON = 1;
        /// <summary>
        /// Created on first read of EditForm; the Name handler checks this field directly, so a
        /// name change alone never builds the form.
        /// </summary>
        private Form m_pEditForm = null;
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;
        private MIROLIX_SyncProfile_TP m_pProfile = null;
        private BindingSource m_pBSSyncProcess = null;

        private bool m_bActiveProcessExists = false;

        /// <summary>
        /// The argument goes through the SyncProfile setter so the PropertyChanged handler gets
        /// attached. Passing null leaves the field null, since null equals the unset field, and the
        /// getter later supplies an empty profile.
        /// </summary>
        public MIROLIX_SyncProfile_Sync_Controller(MIROLIX_SyncProfile_TP pSyncProfile)
        {
            this.SyncProfile = pSyncProfile;
        }

        /// <summary>
        /// The getter builds the viewer with this controller and stores it before calling
        /// bindControls, so the EditForm reads inside bindControls see the stored form and do not
        /// build a second one. Assigning the same instance again does nothing; a different form is
        /// rebound.
        /// </summary>
        public Form EditForm
        {
            get
            {
                if (m_pEditForm == null)
                {
                    m_pEditForm = new MIROLIX_SyncProfile_Sync_Viewer(this);
                    bindControls();
                }
                return m_pEditForm;
            }
            set
            {
                if (value != m_pEditForm)
                {
                    m_pEditForm = value;
                    bindControls();
                }
            }
        }

        /// <summary>
        /// The getter never returns null. A profile it creates as a fallback has no PropertyChanged
        /// handler, because only the setter attaches one.
        /// </summary>
        public MIROLIX_SyncProfile_TP SyncProfile
        {
            get
            {
                if (m_pProfile == null)
                {
                    m_pProfile = new MIROLIX_SyncProfile_TP();
                }
                return m_pProfile;
            }
            set
            {
                if (value != m_pProfile)
                {
                    // The replaced profile loses the handler, so its changes no longer reach this
                    // controller.
                    if (m_pProfile != null) { m_pProfile.PropertyChanged -= new PropertyChangedEventHandler(_handleProfilePropertyChanged); }
                    m_pProfile = value;
                    // Removing before adding keeps the new profile at one subscription even if it
                    // already carried this handler from an earlier assignment; delegates with the
                    // same target and method compare equal, so the removal matches.
                    m_pProfile.PropertyChanged -= new PropertyChangedEventHandler(_handleProfilePropertyChanged);
                    m_pProfile.PropertyChanged += new PropertyChangedEventHandler(_handleProfilePropertyChanged);
                    // A binding source already made follows the new profile's processes.
                    if (m_pBSSyncProcess != null) { m_pBSSyncProcess.DataSource = m_pProfile.SyncProcessList; }
                }
            }
        }

        /// <summary>
        /// Only the getter attaches the ListChanged handler. An instance assigned through the
        /// setter keeps its own data source and subscriptions, and assigning null makes the next
        /// read build a fresh source from the current profile's list.
        /// </summary>
        public BindingSource SyncProcessBindingSource
        {
            get
            {
                if (m_pBSSyncProcess == null)
                {
                    BindingSource bs = new BindingSource();
                    // The source is created once and kept after that; the SyncProfile setter
                    // points it at a new profile's process list.
                    bs.DataSource = this.SyncProfile.SyncProcessList;
                    m_pBSSyncProcess = bs;
                    // Remove-then-add leaves exactly one ListChanged subscription on the new
                    // source.
                    m_pBSSyncProcess.ListChanged -= new ListChangedEventHandler(_handleSyncProcBSChanged);
                    m_pBSSyncProcess.ListChanged += new ListChangedEventHandler(_handleSyncProcBSChanged);
                }
                return m_pBSSyncProcess;
            }
            set
            {
                if (value != m_pBSSyncProcess)
                {
                    m_pBSSyncProcess = value;
                }
            }
        }

        public MIROLIX_SyncProcess_TP CurrentProcess
        {
            get
            {
                // Reading the property here creates the binding source if it does not exist yet.
                if (this.SyncProcessBindingSource == null) { return null; }
                // This returns null when there is no current row, or when the current item is not
                // an MIROLIX_SyncProcess_TP.
                return (this.SyncProcessBindingSource.Current as MIROLIX_SyncProcess_TP);
            }
        }

        /// <summary>
        /// Reacts to only two property names; changes to any other property are ignored.
        /// </summary>
        private void _handleProfilePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_pProfile == null) { return; }
            if (e.PropertyName.Equals("Name"))
            {
                if (this.m_pEditForm != null)
                {
                    // Keeps the form's caption equal to the profile name.
                    this.m_pEditForm.Text = m_pProfile.Name;
                }
            }
            else if (e.PropertyName.Equals("DataSet_Source"))
            {
                // This path reads EditForm, so unlike the Name branch it creates and binds the
                // viewer if none exists yet.
                _setSyncViewerForSyncMode();
            }
        }

        private void _handleSyncProcBSChanged(object sender, ListChangedEventArgs e)
        {
        }

        /// <summary>
        /// Every binding gets its own new BindingContext. The label bindings read from the process
        /// binding source, so they show whichever row is current, while the button bindings read
        /// from the profile itself. Calling this again reruns the mode switch and rebuilds the grid
        /// columns.
        /// </summary>
        public void bindControls()
        {
            if (this.SyncProcessBindingSource == null) { return; }
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblProcessName", "Text", this.SyncProcessBindingSource, "Name", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblSyncProcessComment", "Text", this.SyncProcessBindingSource, "SyncProcessComment", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblSourceDetail_DSN", "Text", this.SyncProcessBindingSource, "SourceDSNName", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblSourceDetail_DataSet", "Text", this.SyncProcessBindingSource, "SourceDataSetDisplayName", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblSourceDetail_DAT", "Text", this.SyncProcessBindingSource, "DeleteSourceAfterTransfer", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblDestDetail_DSN", "Text", this.SyncProcessBindingSource, "DestDSNName", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblDestDetail_DataSet", "Text", this.SyncProcessBindingSource, "DestinationDataSetDisplayName", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "lblDestDetail_PostType", "Text", this.SyncProcessBindingSource, "SyncUpdateTypeDescriptor", new BindingContext(), true);
            // The two image controls use the overload without a target property name and are bound
            // to the source and destination hash-code values.
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "DSNSource_Image", this.SyncProcessBindingSource, "DSNSourceEnumHashCode", new BindingContext(), false);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "DSNDest_Image", this.SyncProcessBindingSource, "DSNDestEnumHashCode", new BindingContext(), false);
            // Both buttons' Visible is bound to ActiveProcessExists, and _setSyncViewerForSyncMode
            // below also sets Visible directly from the same flag.
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "btnStartAll", "Visible", this.SyncProfile, "ActiveProcessExists", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "btnStopAll", "Visible", this.SyncProfile, "ActiveProcessExists", new BindingContext(), true);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "btnStartAll", "Enabled", this.SyncProfile, "ActiveProcessesNotRunning", new BindingContext(), false);
            MIROLIX_FormHelper.bindControlToSimpleObject(this.EditForm, "btnStopAll", "Enabled", this.SyncProfile, "ActiveProcessesRunning", new BindingContext(), false);
            // The mode switch runs before the grid setup, and both read ActiveProcessExists from
            // the profile.
            this._setSyncViewerForSyncMode();
            this._initSyncProcsGrid();
        }

        private void _initSyncProcsGrid()
        {
            // When the helper returns null, the grid is left as it was and no columns are set up.
            DataGridView pGrid = (DataGridView)MIROLIX_FormHelper.getControlByName(this.EditForm, "gridSyncProcs");
            if (pGrid == null) { return; }
            // With auto-generation off, only the columns built below appear, not one per public
            // property of the process type.
            pGrid.AutoGenerateColumns = false;
            pGrid.DataSource = this.SyncProcessBindingSource;
            pGrid.RowHeadersWidth = 30;
            pGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;

            // "Enabled" column
            DataGridViewTextBoxColumn column0 = new DataGridViewTextBoxColumn();
            column0.ValueType = typeof(String);
            column0.DataPropertyName = "Enabled_YesNoString";
            column0.HeaderText = "Enabled";
            column0.Resizable = DataGridViewTriState.False;
            column0.Width = 75;
            column0.ReadOnly = true;

            // "Active" column
            DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
            column1.ValueType = typeof(String);
            column1.DataPropertyName = "Active_YesNoString";
            column1.HeaderText = "Active";
            column1.Resizable = DataGridViewTriState.False;
            column1.Width = 75;
            column1.ReadOnly = true;

            // "SyncProcessName" column
            DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
            column2.ValueType = typeof(String);
            column2.Width = 250;
            column2.DataPropertyName = "Name";
            column2.HeaderText = "Name";
            column2.ReadOnly = true;

            // "SyncProcessComment" column
            DataGridViewTextBoxColumn column3 = new DataGridViewTextBoxColumn();
            column3.ValueType = typeof(String);
            column3.Width = 300;
            column3.DataPropertyName = "SyncProcessComment";
            column3.HeaderText = "Comment";
            column3.ReadOnly = true;

            // "LastSyncStatus" column
            DataGridViewTextBoxColumn column4 = new DataGridViewTextBoxColumn();
            column4.ValueType = typeof(String);
            column4.Width = 300;
            column4.DataPropertyName = "LastSyncStatus";
            column4.HeaderText = "Last Sync";
            column4.ReadOnly = true;
            // The last column takes whatever width remains after the fixed 75, 75, 250 and 300
            // pixel columns.
            column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // Clearing first keeps repeated bindControls calls from stacking duplicate columns.
            // With ActiveProcessExists true the order is Enabled, Active, Name, Comment, Last Sync
            // at indices 0 to 4; with it false the Active column is left out and Name moves to
            // index 1.
            pGrid.Columns.Clear();
            pGrid.Columns.Add(column0);
            if (this.SyncProfile.ActiveProcessExists)
            {
                pGrid.Columns.Add(column1);
            }
            pGrid.Columns.Add(column2);
            pGrid.Columns.Add(column3);
            pGrid.Columns.Add(column4);
        }

        /// <summary>
        /// Switches the viewer between activate mode, with Start All and Stop All shown, and
        /// synchronize mode, with Sync Selected and Sync All shown. Each lookup returns early on a
        /// missing control, so every control after the first missing one keeps its previous state
        /// and the label text is not changed.
        /// </summary>
        private void _setSyncViewerForSyncMode()
        {
            Button pButton = null;

            pButton = (Button)MIROLIX_FormHelper.getControlByName(this.EditForm, "btnStopAll");
            if (pButton == null) { return; }
            pButton.SendToBack();
            pButton.Visible = this.SyncProfile.ActiveProcessExists;
            pButton = (Button)MIROLIX_FormHelper.getControlByName(this.EditForm, "btnStartAll");
            if (pButton == null) { return; }
            pButton.SendToBack();
            pButton.Visible = this.SyncProfile.ActiveProcessExists;
            pButton = (Button)MIROLIX_FormHelper.getControlByName(this.EditForm, "btnSyncSelected");
            if (pButton == null) { return; }
            pButton.SendToBack();
            pButton.Visible = !this.SyncProfile.ActiveProcessExists;
            pButton = (Button)MIROLIX_FormHelper.getControlByName(this.EditForm, "btnSyncAll");
            if (pButton == null) { return; }
            pButton.SendToBack();
            pButton.Visible = !this.SyncProfile.ActiveProcessExists;

            Label pLabel = (Label)MIROLIX_FormHelper.getControlByName(this.EditForm, "lblSyncLabel");
            if (pLabel == null) { return; }
            pLabel.SendToBack();

            DataGridView pGrid = (DataGridView)MIROLIX_FormHelper.getControlByName(this.EditForm, "gridSyncProcs");
            if (pGrid == null) { return; }

            if (this.SyncProfile.ActiveProcessExists == true)
            {
                pLabel.Text = "Activate";
                // In activate mode the grid's context menu is removed; synchronize mode leaves
                // whatever menu the grid already has.
                pGrid.ContextMenuStrip = null;
            }
            else
            {
                pLabel.Text = "Synchronize";
            }
        }

        /// <summary>
        /// Handles a click on a cell's content, such as a button cell, and checks only the column
        /// index, not the row.
        /// </summary>
        private void pProcGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == COLINDEX_SYNCBUTTON)
            {
                syncCurrentSyncProcess();
            }
        }

        private void _handleGridColumnHeaderClick(object sender, DataGridViewCellMouseEventArgs e)
        {

            DataGridView pGrid = (DataGridView)MIROLIX_FormHelper.getControlByName(this.EditForm, "gridSyncProcs");
            if (pGrid == null) { return; }
            // The header cell of column 0 is cast to MIROLIX_ColumnHeader_CheckBox before the
            // column index is checked. Every header click therefore performs this cast.
            MIROLIX_ColumnHeader_CheckBox headerCell = (MIROLIX_ColumnHeader_CheckBox)pGrid.Columns[0].HeaderCell;

            // A click on column 0's header copies the header cell's CheckAll value into cell 0 of
            // every row, unless the named column is read-only.
            if (e.ColumnIndex == 0)
            {
                //loop through rows and apply the header check state
                for (int i = 0; i < pGrid.Rows.Count; i++)
                {
                    if (!pGrid.Columns["EnabledForCurrentSyncSession"].ReadOnly)
                    {
                        pGrid.Rows[i].Cells[0].Value = headerCell.CheckAll;
                    }
                }
            }
        }

        /// <summary>
        /// Runs one process, the current grid row, through the sync manager. Unlike
        /// syncCurrentProfile, every failed check here returns without any message, including when
        /// the manager holds no profiles.
        /// </summary>
        public void syncCurrentSyncProcess()
        {
            if (this.CurrentProcess == null) { return; }
            if (this.SyncProfile == null) { return; }
            if (this.SyncProfile.ProfileMgr == null) { return; }
            if (this.SyncProfile.ProfileMgr.SyncMgr == null) { return; }

            if (this.SyncProfile.ProfileMgr.Profiles.Count > 0)
            {
                this.SyncProfile.ProfileMgr.SyncMgr.doSyncProcess_ServerInitiated(this.CurrentProcess, SyncProfile);
            }
        }

        public void activateCurrentSyncProcess()
        {
            if (this.CurrentProcess == null) { return; }
            MIROLIX_DataSet pSourceDataSet = ((MIROLIX.IO.MIROLIX_SyncProcess)this.CurrentProcess).DataSet_Source;
        }

        /// <summary>
        /// Runs all of the profile's enabled processes through the sync manager, passing true as
        /// the second argument. When EnabledSyncProcessCount is zero, the user sees a message box
        /// instead and nothing is sent.
        /// </summary>
        public void syncCurrentProfile()
        {
            if (this.SyncProfile == null) { return; }
            if (this.SyncProfile.ProfileMgr == null) { return; }
            if (this.SyncProfile.ProfileMgr.SyncMgr == null) { return; }

            if (this.SyncProfile.EnabledSyncProcessCount > 0)
            {
                this.SyncProfile.ProfileMgr.SyncMgr.doSyncProfile_ServerInitiated(this.SyncProfile, true);
            }
            else
            {
                MessageBox.Show("There are no sync processes currently enabled for sync.");
            }
        }
    }
}

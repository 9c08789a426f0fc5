using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using MIROLIX.Helpers;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// Data controller for the MIROLIX_SyncProfile_TP and MIROLIX_SyncProfile_Data_Viewer
    /// </summary>
    public class MIROLIX_SyncProfile_Data_Controller
    {
    #region --- Private Variables ---

        // Main form for data sync profiles
        private Form m_pEditForm;
        // Data viewer for the syncproc's dataset source 
        private Form m_fSourceData;
        // Data viewer for the syncproc's dataset dest
        private Form m_fDestinationData;

        // profile mgr for saving/loading
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr;
        // profile data to edit
        private MIROLIX_SyncProfile_TP m_pProfile;

        // binding souch for sync procs in the Syncprofile
        private BindingSource m_pBSSyncProcess;
        // binding source for live sessions in the syncprofile
        private BindingSource m_pBSLiveSession;

    #endregion

    #region --- [CTor] ---

        /// <summary>
        /// CTor
        /// </summary>
        /// <param name="pSyncProfile"></param>
        public MIROLIX_SyncProfile_Data_Controller( MIROLIX_SyncProfile_TP pSyncProfile )
        {
            // Goes through the SyncProfile setter, so the profile's PropertyChanged handler is
            // hooked before any form exists to mirror its name.
            SyncProfile = pSyncProfile;
            
        }

    #endregion

        #region --- Public Properties ---
        /// <summary>
        /// Form with controls for data syncprofiles
        /// </summary>
        public Form EditForm
        {
            get
            {
                // Created lazily on first access. The viewer gets this controller, and
                // bindControls then reads EditForm again, which by then returns the new form
                // instead of recursing.
                if ( m_pEditForm == null )
                {
                    m_pEditForm = new MIROLIX_SyncProfile_Data_Viewer( this );
                    bindControls();
                }
                return m_pEditForm;
            }
            set
            {
                if ( value != m_pEditForm )
                {
                    // A form assigned from outside is rebound right away, so the grid always
                    // reflects the current profile kind.
                    m_pEditForm = value;
                    bindControls();
                }
            }

        }

        /// <summary>
        /// SourceDataSet form of current syncproc
        /// </summary>
        public Form SourceDataSetForm
        {
            get
            {
                // With no current sync process there is nothing to show, and callers get null
                // instead of an empty viewer.
                if ( CurrentProcess == null )
                    return null;

                if ( m_fSourceData == null )
                {
                    m_fSourceData = new MIROLIX.Data.MIROLIX_DataSet_Data_Viewer();
                    // Non-top-level and borderless so the viewer can be hosted as a child control
                    // inside another form. It is shown once here and reused for later processes.
                    m_fSourceData.TopLevel = false;
                    m_fSourceData.FormBorderStyle = FormBorderStyle.None;
                    m_fSourceData.Show();
                }

                // bind Dataset to viewer data
                ((MIROLIX.Data.MIROLIX_DataSet_Data_Viewer)m_fSourceData).DataSet = ((MIROLIX.IO.MIROLIX_SyncProcess)CurrentProcess).DataSet_Source;

                return m_fSourceData;
            }
        }

        /// <summary>
        /// Destination DataSet form of the current syncproc
        /// </summary>
        public Form DestDataSetForm
        {
            get
            {
                // Same rule as the source viewer: no current process, no viewer.
                if ( CurrentProcess == null )
                    return null;

                if ( m_fDestinationData == null )
                {
                    // A separate instance from the source viewer, so source and destination data
                    // can be shown side by side.
                    m_fDestinationData = new MIROLIX.Data.MIROLIX_DataSet_Data_Viewer();
                    m_fDestinationData.TopLevel = false;
                    m_fDestinationData.FormBorderStyle = FormBorderStyle.None;
                    m_fDestinationData.Show();
                }

                // bind Dataset to viewer data
                ((MIROLIX.Data.MIROLIX_DataSet_Data_Viewer)m_fDestinationData).DataSet = ((MIROLIX.IO.MIROLIX_SyncProcess)CurrentProcess).DataSet_Dest;

                return m_fDestinationData;
            }
        }
        /// <summary>
        /// Sync profile being edited
        /// </summary>
        public MIROLIX_SyncProfile_TP SyncProfile
        {
            get
            {
                if ( m_pProfile == null )
                {
                    // Never returns null. Reading before any assignment yields an empty profile,
                    // but no PropertyChanged handler is attached to it.
                    m_pProfile = new MIROLIX_SyncProfile_TP();
                }
                return m_pProfile;
            }
            set
            {
                if ( value != m_pProfile )
                {
                    // The handler moves from a replaced profile to the new one. Reassigning the same
                    // instance is skipped, so the handler is not added twice.
                    if ( m_pProfile != null )
                        m_pProfile.PropertyChanged -= new PropertyChangedEventHandler( Profile_PropertyChanged );
                    m_pProfile = value;
                    m_pProfile.PropertyChanged += new PropertyChangedEventHandler( Profile_PropertyChanged );
                    // Binding sources already made follow the new profile's lists.
                    if ( m_pBSSyncProcess != null )
                        m_pBSSyncProcess.DataSource = m_pProfile.SyncProcessList;
                    if ( m_pBSLiveSession != null )
                        m_pBSLiveSession.DataSource = m_pProfile.LiveSessionList;
                }
            }
        }

        /// <summary>
        /// Catch any profile name changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Profile_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if ( m_pProfile == null )
                return;

           // Only a Name change is mirrored to the form title, and only once EditForm has been
           // created.
           if ( e.PropertyName.Equals( "Name" ) && m_pEditForm != null )
            {
                m_pEditForm.Text = m_pProfile.Name;
            }
        }


        /// <summary>
        /// Binding source for syncprocesses in syncprofile
        /// </summary>
        public BindingSource SyncProcessBindingSource
        {
            get
            {
                if ( m_pBSSyncProcess == null )
                {
                    m_pBSSyncProcess = new BindingSource();

                    // Removing before adding keeps the handler attached exactly once.
                    m_pBSSyncProcess.CurrentChanged -= new EventHandler( _handleCurrentSyncProcChanged );
                    m_pBSSyncProcess.CurrentChanged += new EventHandler( _handleCurrentSyncProcChanged );

                    // Bound to the current profile; the SyncProfile setter rebinds it to a new one.
                    m_pBSSyncProcess.DataSource = this.SyncProfile.SyncProcessList;
                }
                return m_pBSSyncProcess;
            }
            set
            {
                if ( value != m_pBSSyncProcess )
                {
                    // An assigned BindingSource does not get the current-changed handler, so
                    // selection changes on it do not update the process viewer.
                    m_pBSSyncProcess = value;
                }
            }
        }

        /// <summary>
        /// Binding source for live sessions in syncprofile
        /// </summary>
        public BindingSource LiveSessionBindingSource
        {
            get
            {
                if ( m_pBSLiveSession == null )
                {
                    m_pBSLiveSession = new BindingSource();

                    m_pBSLiveSession.CurrentChanged -= new EventHandler( _handleCurrentLiveSessionChanged );
                    // The removal right before this keeps the handler from being added twice.
                    m_pBSLiveSession.CurrentChanged += new EventHandler( _handleCurrentLiveSessionChanged );

                    // Bind to LiveSessionList in live session profile
                    m_pBSLiveSession.DataSource = this.SyncProfile.LiveSessionList;
                }
                return m_pBSLiveSession;
            }
            set
            {
                if ( value != m_pBSLiveSession )
                {
                    m_pBSLiveSession = value;
                }
            }
        }

        public MIROLIX_SyncProcess_TP CurrentProcess
        {
            get
            {
                // The getter never returns null, so this check only matters if the property is
                // overridden by a null assignment.
                if ( SyncProcessBindingSource == null )
                    return null;

                // Yields null when the list is empty or the current item is not a sync process.
                return SyncProcessBindingSource.Current as MIROLIX_SyncProcess_TP;
            }
        }

        public MIROLIX.Data.MIROLIX_Session_Live CurrentLiveSession
        {
            get
            {
                if ( LiveSessionBindingSource == null )
                    return null;

                // Yields null when there is no current session or the item has another type.
                return LiveSessionBindingSource.Current as MIROLIX.Data.MIROLIX_Session_Live;
            }
        }

        #endregion

        #region --- Public Methods ---

        /// <summary>
        /// Bind controls on the editform
        /// </summary>
        public void bindControls()
        {
            // SyncProcess_YesNo gridview could be in either a data or live profile
            DataGridView dgrid = (DataGridView)( MIROLIX_FormHelper.getControlByName( EditForm, "gridSyncProcs" ) );

            // Forms without a grid named "gridSyncProcs" are left unbound.
            if ( dgrid == null )
                return;

            // SyncProfile  (not live)
            if (! SyncProfile.IsLiveProfile )
            {
                if ( SyncProcessBindingSource == null )
                    return;

                // Columns are defined by hand, so data properties other than the ones listed here
                // never appear in the grid.
                dgrid.AutoGenerateColumns = false;
                dgrid.DataSource = SyncProcessBindingSource;

                // Enabled column
                DataGridViewTextBoxColumn colEnabled = new DataGridViewTextBoxColumn();
                colEnabled.ValueType = typeof( string );         // Yes/No
                colEnabled.DataPropertyName = "Enabled_YesNoString";
                colEnabled.HeaderText = "Enabled";
                // Enabled is shown as text from Enabled_YesNoString, so it cannot be edited in the
                // grid.
                colEnabled.ReadOnly = true;

                // Name column
                DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
                colName.ValueType = typeof( string );
                colName.Width = 250;
                colName.DataPropertyName = "Name";
                colName.HeaderText = "Name";

                // Comment column
                DataGridViewTextBoxColumn colComment = new DataGridViewTextBoxColumn();
                colComment.ValueType = typeof( string );
                colComment.Width = 300;
                colComment.DataPropertyName = "SyncProcessComment";
                colComment.HeaderText = "Comment";

                // Clearing first makes repeated calls, such as on each EditForm assignment,
                // replace the columns instead of duplicating them.
                dgrid.Columns.Clear();
                dgrid.Columns.Add( colEnabled );
                dgrid.Columns.Add( colName );
                dgrid.Columns.Add( colComment );
            }
            // Live sync profile
            else
            {
                if ( LiveSessionBindingSource == null )
                    return;

                dgrid.AutoGenerateColumns = false;
                dgrid.DataSource = LiveSessionBindingSource;

                // A single read-only Name column. The variable name is reused from the other
                // branch.
                DataGridViewTextBoxColumn colEnabled = new DataGridViewTextBoxColumn();
                colEnabled.ValueType = typeof( string );
                colEnabled.Width = 250;
                colEnabled.DataPropertyName = "Name";
                colEnabled.HeaderText = "Name";
                colEnabled.ReadOnly = true;

                // Clearing here also removes columns left from the non-live layout.
                dgrid.Columns.Clear();
                dgrid.Columns.Add( colEnabled );
                
            }
        }

        private void _handleCurrentSyncProcChanged( object sender, EventArgs e )
        {
            MIROLIX_SyncProcess_TP cur = CurrentProcess;
            if ( cur == null )
            {
                return;
            }

            // The viewer is created once per process and cached on the process, so switching back
            // to it reuses the same form and its state.
            if ( cur.DataViewerForm == null )
            {
                cur.DataViewerForm = new MIROLIX_SyncProcess_Data_Viewer( new MIROLIX_SyncProcess_Data_Controller( cur ) );
            }
            // Set sync_proc
            ((MIROLIX_SyncProfile_Data_Viewer)EditForm).setSyncProcDataViewer( cur.DataViewerForm );

        }

        /// <summary>
        /// When BindingSource has handled the new current live session, show the data viewer
        /// of its keyed syncproc on the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _handleCurrentLiveSessionChanged( object sender, EventArgs e )
        {
            MIROLIX.Data.MIROLIX_Session_Live cur = CurrentLiveSession;
            if ( cur == null )
            {
                return;
            }

            // Sessions without a keyed sync process leave the previously shown viewer in place.
            if ( cur.KeySyncProcess == null )
                return;

            // dataviewer for current keyed syncproc
            if ( cur.KeySyncProcess.DataViewerForm == null )
            {
                // Cached on the keyed process, and shared with the non-live path if the same
                // process is selected there.
                cur.KeySyncProcess.DataViewerForm = new MIROLIX_SyncProcess_Data_Viewer( new MIROLIX_SyncProcess_Data_Controller( cur.KeySyncProcess ) );
            }
            // Set sync_proc
            ((MIROLIX_SyncProfile_Data_Viewer)EditForm).setSyncProcDataViewer( cur.KeySyncProcess.DataViewerForm );
        
        }

        #endregion

    }
}

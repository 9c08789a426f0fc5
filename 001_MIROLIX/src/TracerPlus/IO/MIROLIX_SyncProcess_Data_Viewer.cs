/*
 * Shows the controller's source and destination data-set forms in two tab pages, adding or
 * removing each tab according to its data set's DataGridVisible flag. The constructor stores the
 * controller, builds the designer controls, then subscribes to the sync process's PropertyChanged
 * and fills both tabs. When DataSet_Source or DataSet_Dest changes, the matching form held by the
 * controller is closed and cleared, then that tab is rebuilt. The designer's Dispose removes the
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MIROLIX.TracerPlus.IO
{
    public partial class MIROLIX_SyncProcess_Data_Viewer : Form
    {
        private MIROLIX_SyncProcess_Data_Controller m_pController;
        public MIROLIX_SyncProcess_Data_Controller Controller
        {
            get { return m_pController; }
            // Assigning only swaps the reference: the handler stays on the old sync process and
            // the tabs are not rebuilt.
            set { m_pController = value; }
        }

        public MIROLIX_SyncProcess_Data_Viewer(MIROLIX_SyncProcess_Data_Controller pController)
        {
            // Stored before InitializeComponent and _initForm, because _initForm reads it through
            // Controller.
            m_pController = pController;
            InitializeComponent();
            _initForm();
        }

        private void _initForm()
        {
            if (Controller == null)
                return;

            if (Controller.SyncProcess == null)
                return;

            // Removing first means a second call cannot register the handler twice; removing one
            // that was never added does nothing.
            Controller.SyncProcess.PropertyChanged -= new PropertyChangedEventHandler(_handleSyncProcess_PropertyChanged);
            Controller.SyncProcess.PropertyChanged += new PropertyChangedEventHandler(_handleSyncProcess_PropertyChanged);
            _initSourceViewer();
            _initDestViewer();
        }

        private void _initSourceViewer()
        {
            if (Controller == null)
                return;

            // An exception here leaves the tab pages unchanged and goes to the profile's event
            // logger.
            try
            {
                Form pForm = Controller.SourceDataSetForm;
                if (pForm == null)
                    return;

                pForm.Dock = DockStyle.Fill;

                // When visible, the form goes into the tab and the tab is added back if an earlier
                // hidden state removed it; when hidden, the tab is removed and the form is not
                // added.
                if (Controller.SyncProcess.DataSet_Source.DataGridVisible)
                {
                    tabSource.Controls.Add(pForm);
                    if (tabControlSyncProfileData.TabPages.Contains(tabSource) == false)
                        tabControlSyncProfileData.TabPages.Add(tabSource);
                }
                else
                {
                    if (tabControlSyncProfileData.TabPages.Contains(tabSource))
                        tabControlSyncProfileData.TabPages.Remove(tabSource);
                }
            }
            catch (System.Exception ex)
            {
                // Logged only when both the parent profile and its logger exist; otherwise the
                // exception is dropped.
                if (Controller.SyncProcess.ParentProfile != null && Controller.SyncProcess.ParentProfile.EventLogger != null)
                    Controller.SyncProcess.ParentProfile.EventLogger.logException(ex);
            }
        }

        private void _initDestViewer()
        {
            if (Controller == null)
                return;

            // Same steps as the source viewer, applied to the destination tab and DataSet_Dest.
            try
            {
                Form pForm = Controller.DestDataSetForm;
                if (pForm == null)
                    return;

                pForm.Dock = DockStyle.Fill;
                if (Controller.SyncProcess.DataSet_Dest.DataGridVisible)
                {
                    tabDestination.Controls.Add(pForm);
                    if (tabControlSyncProfileData.TabPages.Contains(tabDestination) == false)
                        tabControlSyncProfileData.TabPages.Add(tabDestination);
                }
                else
                {
                    if (tabControlSyncProfileData.TabPages.Contains(tabDestination))
                        tabControlSyncProfileData.TabPages.Remove(tabDestination);
                }

            }
            catch (System.Exception ex)
            {
                if (Controller.SyncProcess.ParentProfile != null && Controller.SyncProcess.ParentProfile.EventLogger != null)
                    Controller.SyncProcess.ParentProfile.EventLogger.logException(ex);
            }
        }
        private void _handleSyncProcess_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (Controller == null)
                return;

            // Any other property name leaves both tabs untouched.
            if (e.PropertyName.Equals("DataSet_Source"))
            {
                if (Controller.SourceDataSetForm != null)
                {
                    Controller.SourceDataSetForm.Close();
                    // Cleared after closing so the rebuild below reads the controller afresh; if
                    // it then returns null, the tab page is left as it is.
                    Controller.SourceDataSetForm = null;
                }
                _initSourceViewer();
            }
            else if (e.PropertyName.Equals("DataSet_Dest"))
            {
                if (Controller.DestDataSetForm != null)
                {
                    Controller.DestDataSetForm.Close();
                    Controller.DestDataSetForm = null;
                }
                _initDestViewer();
            }
        }

    }
}

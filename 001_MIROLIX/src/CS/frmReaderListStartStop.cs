/*
 * Shows the RFID reader list in a grid and lets the user start or stop every reader or only the
 * selected rows. Assigning ReaderList calls bindReaderList, which points the grid at the
 * CurrentReader binding source and adds five read-only columns. Both start handlers pass the same
 * license check, prepare data sets once, then hand each device to _startReader. _startReader
 * validates the device, starts it, and writes any failure reason into LastLoginResult, which the
 * grid shows. The stop handlers call stop on each device with no checks, and ProfileMgr must be
 * assigned before either start button is used because the license check reads through it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using MIROLIX.Device.Rfid;
using MIROLIX.TracerPlus.IO;

namespace MIROLIX.CS
{
    public partial class frmReaderListStartStop : Form
    {
        public frmReaderListStartStop()
        {
            InitializeComponent();
        }

        private void bindReaderList()
        {
            this.gridReaderList.AutoGenerateColumns = false;
            // Binding through CurrentReader rather than the raw list lets the Reader property move
            // the grid's current row by setting Position.
            this.gridReaderList.DataSource = CurrentReader;

            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.HeaderText = "Name";
            col.DataPropertyName = "Name";
            col.Width = 200;
            col.ReadOnly = true;

            this.gridReaderList.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "Running";
            // DataPropertyName must match a property on the device, and the headers differ from
            // it: "Running" shows Started and "Reader Status" shows LastLoginResult, the field
            // _startReader fills with its error text.
            col.DataPropertyName = "Started";
            col.Width = 200;
            col.ReadOnly = true;

            this.gridReaderList.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "Inventory In Progress";
            col.DataPropertyName = "InventoryInProgress";
            col.Width = 200;
            col.ReadOnly = true;

            this.gridReaderList.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "Reader Status";
            col.DataPropertyName = "LastLoginResult";
            col.Width = 200;
            col.ReadOnly = true;

            this.gridReaderList.Columns.Add(col);

            col = new DataGridViewTextBoxColumn();
            col.HeaderText = "Comment";
            col.DataPropertyName = "Comment";
            col.Width = 200;
            col.ReadOnly = true;
            // Fill gives this last column whatever width the four fixed 200-pixel columns leave.
            col.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            this.gridReaderList.Columns.Add(col);
        }

        private void _bindControls()
        {
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks trial status when the readers are being started and returns
        /// true if the readers should be allowed to start
        /// </summary>
        private bool _canReadersBeStarted()
        {
            bool bIssue = false;
            string sMessageToDisplay = "";

            // The expired-trial test runs first, so a trial that is also licensed is still blocked
            // once expired. A licensed install not in trial mode, or a trial that has not expired,
            // passes both tests.
            if (this.ProfileMgr.SyncMgr.LicenseMgr.TrialMode &&
                this.ProfileMgr.SyncMgr.LicenseMgr.TrialExpired)
            {
                bIssue = true;
                sMessageToDisplay = "Readers cannot be started because your trial has expired. Please contact technical support.";
            }
            else if (!this.ProfileMgr.SyncMgr.LicenseMgr.Licensed_TPConnect &&
                     !this.ProfileMgr.SyncMgr.LicenseMgr.TrialMode)
            {
                bIssue = true;
                sMessageToDisplay = "Readers cannot be started because no trial key has been entered. Use the Tools->Registration form to request a trial key.";
            }

            if (bIssue)
            {
                // Only one warning is shown, and it appears before any reader is touched, so a
                // blocked start changes no device state.
                MessageBox.Show(sMessageToDisplay, "Trial", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Show a message if the emulated site survey environment has not been
        /// started and the user tries to start one or more emulated readers
        /// </summary>
        private void _notifyEmulatedReadersStatus()
        {
            // When the environment exists, the method returns without a message. The start
            // handlers call it once after their loop, so there is at most one warning however many
            // emulated readers were started.
            if (this.ProfileMgr.EmulatedEnvironment != null)
            {
                return;
            }

            MessageBox.Show("The virtual site survey environment has not been " +
                            "started. Please start by selecting Tools->Virtual Site Survey.",
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void btnStartAllReaders_Click(object sender, EventArgs e)
        {
            if (!_canReadersBeStarted())
            {
                return;
            }

            if (this.ReaderList.Count == 0)
            {
                MessageBox.Show("No readers configured. Please add a reader to " +
                    "start it.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Called only after the license check and the empty-list check pass, and once for the
            // whole batch rather than once per reader.
            this.ProfileMgr.initDataSetsForRead();

            bool bEmulatedReaderStarted = false;

            foreach (MIROLIX_Device_Rfid device in this.ReaderList)
            {
                // The flag is set whenever an emulated device is present, even if its start later
                // fails, so the warning depends on device type rather than on the start result.
                if (device is MIROLIX_Device_EmulatedRfid)
                {
                    (device as MIROLIX_Device_EmulatedRfid).setEmulatedEnvironment(this.ProfileMgr.EmulatedEnvironment);
                    bEmulatedReaderStarted = true;
                }
                // The bool result is ignored. A failing reader shows its own message and the loop
                // goes on to the next device.
                this._startReader(device);
            }

            if (bEmulatedReaderStarted)
            {
                this._notifyEmulatedReadersStatus();
            }
        }

        private void btnStopAllReaders_Click(object sender, EventArgs e)
        {
            // Stopping needs no license check, and an empty list simply does nothing.
            foreach (MIROLIX_Device_Rfid rfidReader in this.ReaderList)
            {
                rfidReader.stop();
            }
        }

        private void frmReaderList_Shown(object sender, EventArgs e)
        {
            this._bindControls();
        }

        // CurrentChanged handler for reader list
        private void _handleReaderBindSourceCurrentChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fired when a user tries to edit the grid directly
        /// </summary>
        private void grdReaderList_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
        }

        /// <summary>
        /// Fired when a user edits the grid directly
        /// </summary>
        private void gridReaderList_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void btnStartSelectedReaders_Click(object sender, EventArgs e)
        {
            if (!_canReadersBeStarted())
            {
                return;
            }

            // With FullRowSelect, selecting any cell selects its row, so SelectedRows counts the
            // readers the user picked.
            if (this.gridReaderList.SelectedRows.Count == 0)
            {
                MessageBox.Show("No readers selected. Please select a reader to " +
                    "start it.", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            this.ProfileMgr.initDataSetsForRead();

            bool bEmulatedReaderStarted = false;

            foreach (DataGridViewRow rfidRow in this.gridReaderList.SelectedRows)
            {
                MIROLIX_Device_Rfid oDevice = (MIROLIX_Device_Rfid)rfidRow.DataBoundItem;
                // Rows without a bound device are skipped and do not count as started.
                if (oDevice != null)
                {
                    if (oDevice is MIROLIX_Device_EmulatedRfid)
                    {
                        (oDevice as MIROLIX_Device_EmulatedRfid).setEmulatedEnvironment(this.ProfileMgr.EmulatedEnvironment);
                        bEmulatedReaderStarted = true;
                    }
                    this._startReader(oDevice);
                }
            }

            if (bEmulatedReaderStarted)
            {
                this._notifyEmulatedReadersStatus();
            }
        }

        private bool _startReader(MIROLIX_Device_Rfid pReader)
        {
            // Returns false without a message, unlike the configuration failures below, which both
            // show a message and set LastLoginResult.
            if (pReader == null || this.ProfileMgr == null)
            {
                return false;
            }

            if (pReader.HostName == string.Empty)
            {
                MessageBox.Show(pReader.Name + " does not have a host name. This " +
                    "reader cannot be started. Please configure the reader.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                pReader.LastLoginResult = "Error. Please configure reader host name.";
                return false;
            }

            if (pReader.ReaderID == null)
            {
                MessageBox.Show(pReader.Name + " does not have a Reader ID. This " +
                    "reader cannot be started. Please configure the reader.", "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                pReader.LastLoginResult = "Error. Please configure Reader ID.";
                return false;
            }

            // The process lookup is keyed on DeviceId, while the messages use Name for display.
            if (!this.ProfileMgr.getReaderAttachedToProcess(pReader.DeviceId))
            {
                MessageBox.Show("No processes for device '" + pReader.Name +
                    "'. Please configure a process for this reader before " +
                    "starting it.", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                pReader.LastLoginResult = "Error. No process defined for reader.";
                return false;
            }

            if (pReader is MIROLIX_Device_EmulatedRfid)
            {
                (pReader as MIROLIX_Device_EmulatedRfid).setEmulatedEnvironment(this.ProfileMgr.EmulatedEnvironment);
                // The environment is assigned even when it is null, and then the method fails with
                // no message box. The caller's single _notifyEmulatedReadersStatus call reports
                // the missing environment instead of one dialog per reader.
                if (this.ProfileMgr.EmulatedEnvironment == null)
                {
                    pReader.LastLoginResult = "Error. Emulated environment not found use Tools->Virtual Site Survey.";
                    return false;
                }
            }

            // The description is set before start so it is already in place while the device
            // starts.
            pReader.DeviceStartedDescription = "Management Studio Start/Stop Form";

            if (!pReader.start())
            {
                // A failed start only updates LastLoginResult, so the user sees the failure in the
                // Reader Status column rather than in a dialog.
                pReader.LastLoginResult = "Error. Failed to start reader.";
                return false;
            }

            return true;
        }

        private void btnStopSelectedReaders_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow rfidRow in this.gridReaderList.SelectedRows)
            {
                MIROLIX_Device_Rfid oDevice = (MIROLIX_Device_Rfid)rfidRow.DataBoundItem;
                if (oDevice != null)
                {
                    // Stop is called on every selected device without checking whether it is
                    // running.
                    oDevice.stop();
                }
            }
        }

        private void gridReaderList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Because a DataError handler is attached, the grid does not show its default error
            // dialog. Errors are logged here, or dropped when no profile manager is set.
            if (this.ProfileMgr == null)
            {
                return;
            }
            this.ProfileMgr.EventLogger.logMessage(e.Exception.Message,
                                                   MIROLIX.Helpers.eMIROLIX_SSLoggingLevel.ReaderError);
        }
    }
}

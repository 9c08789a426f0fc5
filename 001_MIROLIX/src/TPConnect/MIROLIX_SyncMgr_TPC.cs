using System;
using System.Collections.Generic;
using System.Data;

using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.Helpers;
using MIROLIX.IO;
using MIROLIX.TracerPlus.IO;
using TPConnect_SyncServer;

namespace MIROLIX.TPConnect
{
    /// <summary>
    /// The application's sync manager: it owns the sync server (TPConnectServer, made in the
    /// constructor so that it is never null), whose settings and project are the manager's,
    /// syncs the project's processes on demand, and records each sync and each reader start or
    /// stop in the activity list of its controller (the Sync Activity view).
    /// </summary>
    public class MIROLIX_SyncMgr_TPC
    {
        #region Private Fields
        private readonly MIROLIX_SocketServer_TPC m_pTPConnectServer = new MIROLIX_SocketServer_TPC();
        private MIROLIX_SyncMgr_TPC_Controller m_pSyncMgrController = null;
        #endregion

        #region Properties
        public MIROLIX_SocketServer_TPC TPConnectServer
        {
            get { return m_pTPConnectServer; }
        }

        /// <summary>
        /// The controller this manager was added to (addSyncMgr); it holds the activity list.
        /// </summary>
        public MIROLIX_SyncMgr_TPC_Controller SyncMgrController
        {
            get { return m_pSyncMgrController; }
            set { m_pSyncMgrController = value; }
        }

        /// <summary>
        /// The project the manager syncs and the server serves; its readers' starts and stops are
        /// recorded.
        /// </summary>
        public MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get { return m_pTPConnectServer.ProfileMgr; }
            set
            {
                if (value == ProfileMgr)
                {
                    return;
                }
                if (ProfileMgr != null)
                {
                    ProfileMgr.DeviceMgr.DeviceStartedStopped -= new DeviceStartStopEventHandler(_handleDeviceStartedStopped);
                }
                m_pTPConnectServer.ProfileMgr = value;
                if (value != null)
                {
                    value.DeviceMgr.DeviceStartedStopped += new DeviceStartStopEventHandler(_handleDeviceStartedStopped);
                }
            }
        }

        public MIROLIX_LicenseMgr_TPConnect LicenseMgr
        {
            get { return m_pTPConnectServer.LicenseMgr; }
            set { m_pTPConnectServer.LicenseMgr = value; }
        }

        public MIROLIX_EventLogger EventLogger
        {
            get { return m_pTPConnectServer.EventLogger; }
            set { m_pTPConnectServer.EventLogger = value; }
        }

        public string Name
        {
            get { return m_pTPConnectServer.Name; }
            set { m_pTPConnectServer.Name = value; }
        }

        public bool EncryptData
        {
            get { return m_pTPConnectServer.EncryptData; }
            set { m_pTPConnectServer.EncryptData = value; }
        }

        public bool AcceptCommandMessages
        {
            get { return m_pTPConnectServer.AcceptCommandMessages; }
            set { m_pTPConnectServer.AcceptCommandMessages = value; }
        }

        public bool TrialMode
        {
            get { return m_pTPConnectServer.TrialMode; }
            set { m_pTPConnectServer.TrialMode = value; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Syncs the processes of a profile in their order; with bEnabledOnly only those enabled for
        /// sync. Active processes run with their reader and are left out.
        /// </summary>
        public void doSyncProfile_ServerInitiated(MIROLIX_SyncProfile_TP pProfile, bool bEnabledOnly)
        {
            if (pProfile == null)
            {
                return;
            }
            foreach (MIROLIX_SyncProcess_TP pProcess in new List<MIROLIX_SyncProcess_TP>(pProfile.SyncProcessList))
            {
                if ((bEnabledOnly && !pProcess.Enabled) || pProcess.IsActive)
                {
                    continue;
                }
                doSyncProcess_ServerInitiated(pProcess, pProfile);
            }
        }

        /// <summary>
        /// Moves the source data set's rows into the destination by the destination's update type,
        /// and empties the source when DeleteSourceAfterTransfer is set. The outcome goes to the
        /// process's LastSyncStatus and to the activity list; true when the rows were moved.
        /// </summary>
        public bool doSyncProcess_ServerInitiated(MIROLIX_SyncProcess_TP pProcess, MIROLIX_SyncProfile_TP pProfile)
        {
            if (pProcess == null)
            {
                return false;
            }
            string sProfileName = (pProfile != null) ? pProfile.Name : "";
            bool bSuccess = false;
            string sResult;
            try
            {
                eMIROLIX_ProcessValidation eValid = pProcess.validateSettings();
                if (eValid != eMIROLIX_ProcessValidation.ProcValidate_Valid)
                {
                    sResult = "Error. " + pProcess.getValidationErrorAsString(eValid);
                }
                else
                {
                    MIROLIX_DataSet pSource = pProcess.DataSet_Source;
                    MIROLIX_DataSet pDest = pProcess.DataSet_Dest;
                    // A reader's data set holds its reads in memory; loading would empty it.
                    if (!pSource.IsReader)
                    {
                        pSource.load();
                    }
                    DataTable pRows = pSource.Data.Copy();
                    pDest.load();
                    pDest.postRows(pRows);
                    pDest.save();
                    if (pProcess.DeleteSourceAfterTransfer)
                    {
                        pSource.Data.Rows.Clear();
                        pSource.save();
                    }
                    bSuccess = true;
                    sResult = "Success. " + pRows.Rows.Count + " row(s) transferred.";
                }
            }
            catch (Exception ex)
            {
                sResult = "Error. " + ex.Message;
                if (EventLogger != null)
                {
                    EventLogger.logException(ex, sProfileName + " - " + pProcess.Name);
                }
            }

            pProcess.LastSyncStatus = sResult;
            _addActivity(sProfileName, pProcess.Name, sResult);
            return bSuccess;
        }
        #endregion

        #region Private Methods
        private void _addActivity(string sName, string sProcess, string sResult)
        {
            if (m_pSyncMgrController != null)
            {
                m_pSyncMgrController.addActivity(sName, sProcess, sResult);
            }
        }

        private void _handleDeviceStartedStopped(object sender, bool bStarted)
        {
            MIROLIX_Device_Rfid pReader = sender as MIROLIX_Device_Rfid;
            if (pReader == null)
            {
                return;
            }
            string sResult = bStarted ? "Reader started" : "Reader stopped";
            if (bStarted && !String.IsNullOrEmpty(pReader.DeviceStartedDescription))
            {
                sResult += " (" + pReader.DeviceStartedDescription + ")";
            }
            _addActivity(pReader.Name, "", sResult);
        }
        #endregion
    }
}

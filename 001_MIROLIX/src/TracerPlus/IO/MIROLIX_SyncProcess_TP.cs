using System;
using System.Windows.Forms;

using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.IO;
using MIROLIX.TracerPlus.Session;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// A sync process of a profile. A process whose source is a reader is active: it runs while
    /// its reader runs instead of being synced on demand. The string and number properties are
    /// what the sync and data views bind by name.
    /// </summary>
    public class MIROLIX_SyncProcess_TP : MIROLIX_SyncProcess
    {
        #region Private Fields
        private MIROLIX_SyncProfile_TP m_pParentProfile;
        private Form m_pDataViewerForm = null;
        #endregion

        #region Constructor
        /// <summary>
        /// pParentProfile may be null for a process that belongs to no profile yet.
        /// </summary>
        public MIROLIX_SyncProcess_TP(MIROLIX_SyncProfile_TP pParentProfile)
        {
            m_pParentProfile = pParentProfile;
        }
        #endregion

        #region Properties
        public MIROLIX_SyncProfile_TP ParentProfile
        {
            get { return m_pParentProfile; }
            set { m_pParentProfile = value; }
        }

        /// <summary>
        /// The data viewer built for this process, kept for the next time it is selected.
        /// </summary>
        public Form DataViewerForm
        {
            get { return m_pDataViewerForm; }
            set { m_pDataViewerForm = value; }
        }

        public bool IsActive
        {
            get { return DataSet_Source != null && DataSet_Source.IsReader; }
        }

        /// <summary>
        /// An active process runs while its reader is started.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                MIROLIX_Device_Rfid pReader = IsActive ? _getReader(DataSet_Source.DeviceId) : null;
                return pReader != null && pReader.Started;
            }
        }

        public string SourceDSNName
        {
            get { return DataSet_Source == null ? "" : DataSet_Source.DSNName; }
        }

        public string SourceDataSetDisplayName
        {
            get { return _getDisplayName(DataSet_Source); }
        }

        public string DestDSNName
        {
            get { return DataSet_Dest == null ? "" : DataSet_Dest.DSNName; }
        }

        public string DestinationDataSetDisplayName
        {
            get { return _getDisplayName(DataSet_Dest); }
        }

        public string SyncUpdateTypeDescriptor
        {
            get
            {
                if (DataSet_Dest == null)
                {
                    return "";
                }
                switch (DataSet_Dest.UpdateType)
                {
                    case eMIROLIX_UpdateType.UpdateExisting:
                        return "Update existing rows by " + DataSet_Dest.KeyField;
                    case eMIROLIX_UpdateType.UpdateExistingAppendIfNotFound:
                        return "Update existing rows by " + DataSet_Dest.KeyField + ", append the others";
                }
                return "Append";
            }
        }

        /// <summary>
        /// The source's DSN type as the index of its image.
        /// </summary>
        public int DSNSourceEnumHashCode
        {
            get { return DataSet_Source == null ? (int)eMIROLIX_DSNType.DSN_Generic : (int)DataSet_Source.DSNType; }
        }

        public int DSNDestEnumHashCode
        {
            get { return DataSet_Dest == null ? (int)eMIROLIX_DSNType.DSN_Generic : (int)DataSet_Dest.DSNType; }
        }

        public string Enabled_YesNoString
        {
            get { return Enabled ? "Yes" : "No"; }
        }

        public string Active_YesNoString
        {
            get { return IsActive ? "Yes" : "No"; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Also tells the profile, which keeps the project's change flags and its active state.
        /// </summary>
        public override void FirePropertyChanged(string sPropertyName)
        {
            base.FirePropertyChanged(sPropertyName);
            if (m_pParentProfile != null)
            {
                m_pParentProfile.handleProcessPropertyChanged(this, sPropertyName);
            }
        }

        /// <summary>
        /// Adds to the base checks that a reader source is one of the project's readers.
        /// </summary>
        public override eMIROLIX_ProcessValidation validateSettings()
        {
            eMIROLIX_ProcessValidation eResult = base.validateSettings();
            if (eResult == eMIROLIX_ProcessValidation.ProcValidate_Valid && IsActive && _getReader(DataSet_Source.DeviceId) == null)
            {
                eResult = eMIROLIX_ProcessValidation.ProcValidate_ReaderNotInProject;
            }
            return eResult;
        }
        #endregion

        #region Private Methods
        private MIROLIX_Device_Rfid _getReader(int nDeviceId)
        {
            if (m_pParentProfile == null || m_pParentProfile.ProfileMgr == null)
            {
                return null;
            }
            return m_pParentProfile.ProfileMgr.DeviceMgr.getReader(nDeviceId);
        }

        /// <summary>
        /// A reader data set shows its reader's name.
        /// </summary>
        private string _getDisplayName(MIROLIX_DataSet pDataSet)
        {
            if (pDataSet == null)
            {
                return "";
            }
            MIROLIX_Device_Rfid pReader = pDataSet.IsReader ? _getReader(pDataSet.DeviceId) : null;
            return pReader != null ? pReader.Name : pDataSet.DisplayName;
        }
        #endregion
    }
}

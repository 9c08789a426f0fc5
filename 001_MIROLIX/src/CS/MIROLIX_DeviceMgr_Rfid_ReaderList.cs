using MIROLIX.CS;

namespace MIROLIX.Device.Rfid
{
    /// <summary>
    /// The device manager's reader list window; kept beside the window it opens.
    /// </summary>
    public partial class MIROLIX_DeviceMgr_Rfid
    {
        /// <summary>
        /// Shows the readers with their Start and Stop buttons.
        /// </summary>
        public void showDeviceMgrDeviceList()
        {
            using (frmReaderListStartStop frmReaders = new frmReaderListStartStop())
            {
                frmReaders.ProfileMgr = m_pProfileMgr;
                frmReaders.ReaderList = m_aReaderList;
                frmReaders.ShowDialog();
            }
        }
    }
}

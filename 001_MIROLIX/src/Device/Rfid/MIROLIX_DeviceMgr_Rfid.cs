using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;

using MIROLIX.TracerPlus.IO;

namespace MIROLIX.Device.Rfid
{
    public delegate void DeviceStartStopEventHandler(object sender, bool bStarted);

    /// <summary>
    /// The project's RFID readers. Raises DeviceStartedStopped, with the reader as sender,
    /// whenever a reader's Started changes, and hands each tag a reader of the list reads to the
    /// project.
    /// </summary>
    public partial class MIROLIX_DeviceMgr_Rfid
    {
        #region Const/Static Fields
        public const string XML_NODE_READERS = "readers";
        #endregion

        #region Private Fields
        private readonly BindingList<MIROLIX_Device_Rfid> m_aReaderList = new BindingList<MIROLIX_Device_Rfid>();
        private readonly MIROLIX_SyncProfileMgr_TP m_pProfileMgr;
        #endregion

        public event DeviceStartStopEventHandler DeviceStartedStopped;

        #region Constructor
        public MIROLIX_DeviceMgr_Rfid(MIROLIX_SyncProfileMgr_TP pProfileMgr)
        {
            m_pProfileMgr = pProfileMgr;
            m_aReaderList.ListChanged += new ListChangedEventHandler(_handleReaderListChanged);
        }
        #endregion

        #region Properties
        public BindingList<MIROLIX_Device_Rfid> ReaderList
        {
            get { return m_aReaderList; }
        }

        public MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get { return m_pProfileMgr; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// The reader with this DeviceId, or null.
        /// </summary>
        public MIROLIX_Device_Rfid getReader(int nDeviceId)
        {
            foreach (MIROLIX_Device_Rfid pReader in m_aReaderList)
            {
                if (pReader.DeviceId == nDeviceId)
                {
                    return pReader;
                }
            }
            return null;
        }

        /// <summary>
        /// A DeviceId no reader of the list has.
        /// </summary>
        public int getNextDeviceId()
        {
            int nMax = 0;
            foreach (MIROLIX_Device_Rfid pReader in m_aReaderList)
            {
                nMax = Math.Max(nMax, pReader.DeviceId);
            }
            return nMax + 1;
        }

        public void stopAll()
        {
            foreach (MIROLIX_Device_Rfid pReader in m_aReaderList)
            {
                pReader.stop();
            }
        }

        public void stopAll_EmulatedReaders()
        {
            foreach (MIROLIX_Device_Rfid pReader in m_aReaderList)
            {
                if (pReader is MIROLIX_Device_EmulatedRfid)
                {
                    pReader.stop();
                }
            }
        }

        public void toXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_READERS);
            foreach (MIROLIX_Device_Rfid pReader in m_aReaderList)
            {
                pReader.toXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Adds the readers of a readers element. With bNewIds each reader gets a DeviceId not
        /// yet in the list; the returned map gives each read DeviceId its id in the list.
        /// </summary>
        public Dictionary<int, int> fromXml(XmlNode xmlReaders, bool bNewIds)
        {
            Dictionary<int, int> aIdMap = new Dictionary<int, int>();
            if (xmlReaders == null)
            {
                return aIdMap;
            }
            foreach (XmlNode xmlReader in xmlReaders.SelectNodes(MIROLIX_Device_Rfid.XML_NODE_READER))
            {
                MIROLIX_Device_Rfid pReader = MIROLIX_Device_Rfid.createFromXml(xmlReader);
                int nReadId = pReader.DeviceId;
                if (bNewIds)
                {
                    pReader.DeviceId = getNextDeviceId();
                }
                aIdMap[nReadId] = pReader.DeviceId;
                m_aReaderList.Add(pReader);
            }
            return aIdMap;
        }
        #endregion

        #region Private Methods
        private void _handleReaderListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                MIROLIX_Device_Rfid pAdded = m_aReaderList[e.NewIndex];
                pAdded.TagRead -= new MIROLIX_TagReadEventHandler(_handleTagRead);
                pAdded.TagRead += new MIROLIX_TagReadEventHandler(_handleTagRead);
                return;
            }
            if (e.ListChangedType != ListChangedType.ItemChanged || e.PropertyDescriptor == null || e.PropertyDescriptor.Name != "Started")
            {
                return;
            }
            MIROLIX_Device_Rfid pReader = m_aReaderList[e.NewIndex];
            if (DeviceStartedStopped != null)
            {
                DeviceStartedStopped(pReader, pReader.Started);
            }
        }

        /// <summary>
        /// A reader removed from the list keeps this handler, so only readers still in it count.
        /// </summary>
        private void _handleTagRead(MIROLIX_Device_Rfid pReader, string sTagId)
        {
            if (m_pProfileMgr != null && m_aReaderList.Contains(pReader))
            {
                m_pProfileMgr.postTagRead(pReader, sTagId);
            }
        }
        #endregion
    }
}

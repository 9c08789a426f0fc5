using System;
using System.Xml;

using MIROLIX.Helpers;
using MIROLIX.IO;

namespace MIROLIX.Device.Rfid
{
    /// <summary>
    /// A fixed RFID reader of the project: a network device with the reader id it logs in with,
    /// and its run state, which the reader grids show and follow through PropertyChanged.
    /// </summary>
    public class MIROLIX_Device_Rfid : MIROLIX_Device_IP
    {
        #region Const/Static Fields
        public const string XML_NODE_READER = "reader";
        private const string XML_ATTRIB_TYPE = "type";
        private const string XML_ATTRIB_ID = "id";
        private const string XML_ATTRIB_NAME = "name";
        private const string XML_ATTRIB_DEVICETYPE = "devicetype";
        private const string XML_ATTRIB_HOSTNAME = "host";
        private const string XML_ATTRIB_PORT = "port";
        private const string XML_ATTRIB_COMMENT = "comment";
        private const string XML_ATTRIB_READERID = "readerid";
        public const string STR_TYPE_NETWORK = "network";
        public const string STR_TYPE_EMULATED = "emulated";
        #endregion

        #region Private Fields
        private string m_sReaderID = null;
        private bool m_bStarted = false;
        private bool m_bInventoryInProgress = false;
        private string m_sLastLoginResult = "";
        private string m_sDeviceStartedDescription = "";
        #endregion

        #region Properties
        /// <summary>
        /// The id the reader logs in with; null until configured.
        /// </summary>
        public string ReaderID
        {
            get { return m_sReaderID; }
            set
            {
                if (value != m_sReaderID)
                {
                    m_sReaderID = value;
                    FirePropertyChanged("ReaderID");
                }
            }
        }

        public bool Started
        {
            get { return m_bStarted; }
            protected set
            {
                if (value != m_bStarted)
                {
                    m_bStarted = value;
                    FirePropertyChanged("Started");
                }
            }
        }

        public bool InventoryInProgress
        {
            get { return m_bInventoryInProgress; }
            protected set
            {
                if (value != m_bInventoryInProgress)
                {
                    m_bInventoryInProgress = value;
                    FirePropertyChanged("InventoryInProgress");
                }
            }
        }

        /// <summary>
        /// The outcome of the last start, shown as the reader's status.
        /// </summary>
        public string LastLoginResult
        {
            get { return m_sLastLoginResult; }
            set
            {
                if (value != m_sLastLoginResult)
                {
                    m_sLastLoginResult = value;
                    FirePropertyChanged("LastLoginResult");
                }
            }
        }

        /// <summary>
        /// Who started the reader.
        /// </summary>
        public string DeviceStartedDescription
        {
            get { return m_sDeviceStartedDescription; }
            set
            {
                if (value != m_sDeviceStartedDescription)
                {
                    m_sDeviceStartedDescription = value;
                    FirePropertyChanged("DeviceStartedDescription");
                }
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Stops a running reader; a reader that is only held by the project has nothing to stop.
        /// </summary>
        public virtual void stop()
        {
        }

        public void toXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_READER);
            xmlWriter.WriteAttributeString(XML_ATTRIB_TYPE, (this is MIROLIX_Device_EmulatedRfid) ? STR_TYPE_EMULATED : STR_TYPE_NETWORK);
            xmlWriter.WriteAttributeString(XML_ATTRIB_ID, DeviceId.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_NAME, Name);
            xmlWriter.WriteAttributeString(XML_ATTRIB_DEVICETYPE, DeviceType);
            xmlWriter.WriteAttributeString(XML_ATTRIB_HOSTNAME, HostName);
            xmlWriter.WriteAttributeString(XML_ATTRIB_PORT, Port.ToString());
            xmlWriter.WriteAttributeString(XML_ATTRIB_COMMENT, Comment);
            if (m_sReaderID != null)
            {
                xmlWriter.WriteAttributeString(XML_ATTRIB_READERID, m_sReaderID);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// A network or an emulated reader, as the element's type says.
        /// </summary>
        public static MIROLIX_Device_Rfid createFromXml(XmlNode xmlReader)
        {
            MIROLIX_Device_Rfid pReader = xmlReader.AttributeAsString(XML_ATTRIB_TYPE) == STR_TYPE_EMULATED ? new MIROLIX_Device_EmulatedRfid() : new MIROLIX_Device_Rfid();
            pReader.DeviceId = xmlReader.AttributeAsInt(XML_ATTRIB_ID);
            pReader.Name = xmlReader.AttributeAsString(XML_ATTRIB_NAME);
            pReader.DeviceType = xmlReader.AttributeAsString(XML_ATTRIB_DEVICETYPE);
            pReader.HostName = xmlReader.AttributeAsString(XML_ATTRIB_HOSTNAME);
            pReader.Port = xmlReader.AttributeAsInt(XML_ATTRIB_PORT);
            pReader.Comment = xmlReader.AttributeAsString(XML_ATTRIB_COMMENT);
            pReader.ReaderID = xmlReader.AttributeAsString(XML_ATTRIB_READERID, null);
            return pReader;
        }
        #endregion
    }

    /// <summary>
    /// A reader that reads the tags of the Virtual Site Survey instead of a network device.
    /// </summary>
    public class MIROLIX_Device_EmulatedRfid : MIROLIX_Device_Rfid
    {
    }
}

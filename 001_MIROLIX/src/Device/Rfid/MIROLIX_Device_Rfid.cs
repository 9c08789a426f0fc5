using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;

using MIROLIX.Helpers;
using MIROLIX.IO;

namespace MIROLIX.Device.Rfid
{
    public delegate void MIROLIX_TagReadEventHandler(MIROLIX_Device_Rfid pReader, string sTagId);

    /// <summary>
    /// A fixed RFID reader of the project: a network device with the reader id it logs in with,
    /// and its run state, which the reader grids show and follow through PropertyChanged.
    /// A network reader talks one line per message (ASCII): it sends "LOGIN readerid" and
    /// "START", each answered by "OK" or "ERROR reason"; during the inventory the reader sends
    /// "TAG tagid" for each tag it reads; "STOP" ends the inventory before the connection closes.
    /// Run-state changes and tag reads are raised on the SynchronizationContext of the thread that
    /// made or last started the reader, so that bound grids are updated on their own thread.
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
        public const string CMD_LOGIN = "LOGIN";
        public const string CMD_START = "START";
        public const string CMD_STOP = "STOP";
        public const string RSP_OK = "OK";
        public const string RSP_TAG = "TAG";
        private const int TIMEOUT_MS = 5000;
        #endregion

        #region Private Fields
        private string m_sReaderID = null;
        private bool m_bStarted = false;
        private bool m_bInventoryInProgress = false;
        private string m_sLastLoginResult = "";
        private string m_sDeviceStartedDescription = "";
        private SynchronizationContext m_pSyncContext = SynchronizationContext.Current;
        private readonly object m_pLock = new object();
        private TcpClient m_pClient = null;
        private StreamWriter m_pWriter = null;
        private Thread m_pReadThread = null;
        #endregion

        /// <summary>
        /// A tag the running reader read.
        /// </summary>
        public event MIROLIX_TagReadEventHandler TagRead;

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
                    _fireOnContext("Started");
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
                    _fireOnContext("InventoryInProgress");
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
                    _fireOnContext("LastLoginResult");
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
        /// Connects to HostName:Port, logs in with ReaderID and starts an inventory. False, with
        /// LastLoginResult saying why, when the reader cannot be reached or refuses.
        /// </summary>
        public virtual bool start()
        {
            if (Started)
            {
                return true;
            }
            captureContext();
            TcpClient pClient = new TcpClient();
            try
            {
                IAsyncResult pConnect = pClient.BeginConnect(HostName, Port, null, null);
                if (!pConnect.AsyncWaitHandle.WaitOne(TIMEOUT_MS))
                {
                    throw new TimeoutException("no answer within " + (TIMEOUT_MS / 1000) + " seconds");
                }
                pClient.EndConnect(pConnect);
            }
            catch (Exception ex)
            {
                pClient.Close();
                LastLoginResult = "Error. Cannot reach " + HostName + ":" + Port + ": " + ex.Message;
                return false;
            }

            string sRefused = null;
            StreamReader pReader = new StreamReader(pClient.GetStream(), Encoding.ASCII);
            StreamWriter pWriter = new StreamWriter(pClient.GetStream(), Encoding.ASCII);
            pWriter.NewLine = "\n";
            pWriter.AutoFlush = true;
            try
            {
                pClient.ReceiveTimeout = TIMEOUT_MS;
                sRefused = _request(pReader, pWriter, CMD_LOGIN + " " + ReaderID, "Login refused");
                if (sRefused == null)
                {
                    sRefused = _request(pReader, pWriter, CMD_START, "Inventory refused");
                }
                pClient.ReceiveTimeout = 0;
            }
            catch (Exception ex)
            {
                sRefused = "No answer to the login: " + ex.Message;
            }
            if (sRefused != null)
            {
                pClient.Close();
                LastLoginResult = "Error. " + sRefused;
                return false;
            }

            lock (m_pLock)
            {
                m_pClient = pClient;
                m_pWriter = pWriter;
                m_pReadThread = new Thread(_readTags);
                m_pReadThread.IsBackground = true;
                m_pReadThread.Name = "Reader " + Name;
            }
            LastLoginResult = "Logged in";
            Started = true;
            InventoryInProgress = true;
            m_pReadThread.Start(pReader);
            return true;
        }

        /// <summary>
        /// Ends the inventory and the connection; a reader that is not running has nothing to stop.
        /// </summary>
        public virtual void stop()
        {
            Thread pReadThread;
            lock (m_pLock)
            {
                if (m_pClient == null)
                {
                    return;
                }
                try
                {
                    m_pWriter.WriteLine(CMD_STOP);
                }
                catch (Exception)
                {
                    // The connection is already gone; it is closed below all the same.
                }
                _close();
                pReadThread = m_pReadThread;
                m_pReadThread = null;
            }
            if (pReadThread != null && pReadThread != Thread.CurrentThread)
            {
                pReadThread.Join(TIMEOUT_MS);
            }
            InventoryInProgress = false;
            Started = false;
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

        #region Protected Methods
        /// <summary>
        /// Events go to the starting thread's SynchronizationContext when it has one.
        /// </summary>
        protected void captureContext()
        {
            if (SynchronizationContext.Current != null)
            {
                m_pSyncContext = SynchronizationContext.Current;
            }
        }

        protected void reportTag(string sTagId)
        {
            _onContext(delegate(object pState)
            {
                MIROLIX_TagReadEventHandler pHandler = TagRead;
                if (pHandler != null)
                {
                    pHandler(this, sTagId);
                }
            });
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sends one command; null when the reader answers OK, else why not.
        /// </summary>
        private string _request(StreamReader pReader, StreamWriter pWriter, string sCommand, string sRefusal)
        {
            pWriter.WriteLine(sCommand);
            string sReply = pReader.ReadLine();
            if (sReply == null)
            {
                return sRefusal + ": the reader closed the connection.";
            }
            if (sReply.Trim() == RSP_OK)
            {
                return null;
            }
            return sRefusal + ": " + sReply.Trim();
        }

        /// <summary>
        /// The inventory: reports each TAG line until the connection ends. An end that stop() did
        /// not ask for stops the reader and says so.
        /// </summary>
        private void _readTags(object pState)
        {
            StreamReader pReader = (StreamReader)pState;
            string sReason = "The reader closed the connection.";
            try
            {
                string sLine;
                while ((sLine = pReader.ReadLine()) != null)
                {
                    if (sLine.StartsWith(RSP_TAG + " "))
                    {
                        reportTag(sLine.Substring(RSP_TAG.Length + 1).Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                sReason = "Connection lost: " + ex.Message;
            }
            lock (m_pLock)
            {
                if (m_pReadThread != Thread.CurrentThread)
                {
                    return;
                }
                _close();
                m_pReadThread = null;
            }
            InventoryInProgress = false;
            Started = false;
            LastLoginResult = "Error. " + sReason;
        }

        private void _close()
        {
            try
            {
                m_pClient.Client.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
                // Already shut.
            }
            m_pClient.Close();
            m_pClient = null;
            m_pWriter = null;
        }

        private void _fireOnContext(string sPropertyName)
        {
            _onContext(delegate(object pState)
            {
                FirePropertyChanged(sPropertyName);
            });
        }

        /// <summary>
        /// Runs pCallback now on the captured context's thread (or with no context), else posts it
        /// there; posting, not sending, so that a stop() waiting for the read thread cannot block it.
        /// </summary>
        private void _onContext(SendOrPostCallback pCallback)
        {
            SynchronizationContext pContext = m_pSyncContext;
            if (pContext == null || pContext == SynchronizationContext.Current)
            {
                pCallback(null);
            }
            else
            {
                pContext.Post(pCallback, null);
            }
        }
        #endregion
    }

    /// <summary>
    /// A reader that reads the tags of the Virtual Site Survey instead of a network device.
    /// </summary>
    public class MIROLIX_Device_EmulatedRfid : MIROLIX_Device_Rfid
    {
        #region Private Fields
        private frmRfidEmulator m_pEmulatedEnvironment = null;
        private frmRfidEmulator m_pRunningIn = null;
        #endregion

        #region Public Methods
        public void setEmulatedEnvironment(frmRfidEmulator pEmulatedEnvironment)
        {
            m_pEmulatedEnvironment = pEmulatedEnvironment;
        }

        /// <summary>
        /// Reports the tags the environment has in this reader's range, then each tag placed
        /// there while it runs. False without an environment.
        /// </summary>
        public override bool start()
        {
            if (Started)
            {
                return true;
            }
            if (m_pEmulatedEnvironment == null)
            {
                LastLoginResult = "Error. No Virtual Site Survey environment.";
                return false;
            }
            captureContext();
            m_pRunningIn = m_pEmulatedEnvironment;
            m_pRunningIn.TagAdded += new MIROLIX_TagInRangeEventHandler(_handleTagAdded);
            LastLoginResult = "Emulated";
            Started = true;
            InventoryInProgress = true;
            foreach (string sTagId in m_pRunningIn.getTagsInRange(DeviceId))
            {
                reportTag(sTagId);
            }
            return true;
        }

        public override void stop()
        {
            if (m_pRunningIn == null)
            {
                return;
            }
            m_pRunningIn.TagAdded -= new MIROLIX_TagInRangeEventHandler(_handleTagAdded);
            m_pRunningIn = null;
            InventoryInProgress = false;
            Started = false;
        }
        #endregion

        #region Private Methods
        private void _handleTagAdded(int nDeviceId, string sTagId)
        {
            if (nDeviceId == DeviceId)
            {
                reportTag(sTagId);
            }
        }
        #endregion
    }
}

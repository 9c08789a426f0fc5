/*
 * Pairs a live session's name with the sync process whose destination data set it shows, and
 * stores both in one livesession element. toXml writes the name attribute, then lets the process
 * write itself inside the element. fromXml reads the name, then builds a fresh process for the
 * given profile from the first process child. Both setters raise PropertyChanged only when the
 * value differs, and LiveDataSet is read through the current process each time rather than stored.
 */
using System;
using System.ComponentModel;
using System.Xml;

using MIROLIX.Helpers;
using MIROLIX.IO;
using MIROLIX.TracerPlus.IO;

namespace MIROLIX.Data
{
    /// <summary>
    /// A session of a live profile: the data set it shows live, filled by its key sync process.
    /// </summary>
    public class MIROLIX_Session_Live : INotifyPropertyChanged
    {
        #region Const/Static Fields
        public const string XML_NODE_LIVESESSION = "livesession";
        private const string XML_ATTRIB_NAME = "name";
        #endregion

        #region Private Fields
        private string m_sName = "";
        private MIROLIX_SyncProcess_TP m_pKeySyncProcess = null;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties
        public string Name
        {
            get { return m_sName; }
            set
            {
                if (value != m_sName)
                {
                    m_sName = value;
                    FirePropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The process that fills the session's data set.
        /// </summary>
        public MIROLIX_SyncProcess_TP KeySyncProcess
        {
            get { return m_pKeySyncProcess; }
            set
            {
                // Compares references, so assigning a different process with the same settings
                // still raises the event. LiveDataSet has no event of its own and changes along
                // with this one.
                if (value != m_pKeySyncProcess)
                {
                    m_pKeySyncProcess = value;
                    FirePropertyChanged("KeySyncProcess");
                }
            }
        }

        /// <summary>
        /// The destination of the key process; null without one.
        /// </summary>
        public MIROLIX_DataSet LiveDataSet
        {
            get { return m_pKeySyncProcess == null ? null : m_pKeySyncProcess.DataSet_Dest; }
        }
        #endregion

        #region Public Methods
        public void FirePropertyChanged(string sPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
        }

        public void toXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_LIVESESSION);
            xmlWriter.WriteAttributeString(XML_ATTRIB_NAME, m_sName);
            // Without a process only the name attribute is written, so a new session read back
            // from it has a null LiveDataSet.
            if (m_pKeySyncProcess != null)
            {
                m_pKeySyncProcess.toXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Reads the session; its key process belongs to pProfile.
        /// </summary>
        public void fromXml(XmlNode xmlSession, MIROLIX_SyncProfile_TP pProfile)
        {
            Name = xmlSession.AttributeAsString(XML_ATTRIB_NAME);
            XmlNode xmlProcess = xmlSession.SelectSingleNode(MIROLIX_SyncProcess.XML_NODE_PROCESS);
            // When the element has no process child, any process set earlier is kept rather than
            // cleared.
            if (xmlProcess != null)
            {
                // The process is tied to pProfile before its fromXml runs and is assigned only
                // once fully read, so listeners see one change that already holds a loaded
                // process.
                MIROLIX_SyncProcess_TP pProcess = new MIROLIX_SyncProcess_TP(pProfile);
                pProcess.fromXml(xmlProcess);
                KeySyncProcess = pProcess;
            }
        }
        #endregion
    }
}

using System;
using System.ComponentModel;
using System.IO;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.TPConnect
{
    /// <summary>
    /// Keeps the registration code in the registration file (XmlFilePath + XmlFilename). The rule
    /// that validates a registration or trial key is not in the sources and none is made, so no
    /// code is accepted: Licensed_TPConnect and TrialMode stay false whatever is entered.
    /// </summary>
    public class MIROLIX_LicenseMgr_TPConnect : INotifyPropertyChanged
    {
        #region Const/Static Fields
        public const string XML_NODE_REGISTRATION = "registration";
        public const string XML_ATTRIB_CODE = "code";
        #endregion

        #region Private Fields
        private string m_sXmlFilePath = "";
        private string m_sXmlFilename = "";
        private string m_sRegistrationCode = "";
        private bool m_bDataChanged;
        #endregion

        #region Event Handling
        public event PropertyChangedEventHandler PropertyChanged;

        private void _firePropertyChanged(string sPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The folder of the registration file.
        /// </summary>
        public string XmlFilePath
        {
            get { return m_sXmlFilePath; }
            set { m_sXmlFilePath = value; }
        }

        /// <summary>
        /// The registration file's name.
        /// </summary>
        public string XmlFilename
        {
            get { return m_sXmlFilename; }
            set { m_sXmlFilename = value; }
        }

        /// <summary>
        /// True when the registration code changed since the file was last read or written.
        /// </summary>
        public bool DataChanged
        {
            get { return m_bDataChanged; }
        }

        /// <summary>
        /// The code the user entered; kept as entered, never accepted.
        /// </summary>
        public string RegistrationCode
        {
            get { return m_sRegistrationCode; }
            set
            {
                if (value != m_sRegistrationCode)
                {
                    m_sRegistrationCode = value;
                    m_bDataChanged = true;
                    _firePropertyChanged("RegistrationCode");
                }
            }
        }

        /// <summary>
        /// Full licence: always false, since no code is accepted.
        /// </summary>
        public bool Licensed_TPConnect
        {
            get { return false; }
        }

        /// <summary>
        /// Valid trial: always false, since no trial key is accepted.
        /// </summary>
        public bool TrialMode
        {
            get { return false; }
        }

        /// <summary>
        /// False: with no trial there is no trial to expire.
        /// </summary>
        public bool TrialExpired
        {
            get { return false; }
        }
        #endregion

        #region Xml
        /// <summary>
        /// Reads the code from the registration file; a missing or unreadable file leaves no code.
        /// </summary>
        public void fromXml()
        {
            m_sRegistrationCode = "";
            m_bDataChanged = false;
            string sFilename = _getFilenameWithPath();
            if (!File.Exists(sFilename))
            {
                return;
            }
            try
            {
                XmlDocument pXmlDoc = new XmlDocument();
                pXmlDoc.XmlResolver = null;
                pXmlDoc.Load(sFilename);
                m_sRegistrationCode = MIROLIX_XmlHelper.AttributeAsString(pXmlDoc.DocumentElement, XML_ATTRIB_CODE, "");
            }
            catch (XmlException)
            {
            }
        }

        /// <summary>
        /// Writes the code to the registration file.
        /// </summary>
        public void toXml()
        {
            XmlWriterSettings pSettings = new XmlWriterSettings();
            pSettings.Indent = true;
            using (XmlWriter pXmlDest = XmlWriter.Create(_getFilenameWithPath(), pSettings))
            {
                pXmlDest.WriteStartElement(XML_NODE_REGISTRATION);
                pXmlDest.WriteAttributeString(XML_ATTRIB_CODE, m_sRegistrationCode);
                pXmlDest.WriteEndElement();
            }
            m_bDataChanged = false;
        }

        private string _getFilenameWithPath()
        {
            return MIROLIX_GenHelper.MakeDirEndInSlash(m_sXmlFilePath) + m_sXmlFilename;
        }
        #endregion
    }
}

/*
 * Keeps, for each emulated reader's DeviceId, the tags in its range, lets the user add and remove
 * them through the reader and tag lists, and saves the whole map after each change. addTag also
 * raises TagAdded, which running emulated readers use to report the new tag at once; removals
 * raise nothing. Setting DeviceMgr ties the reader list to the project's ReaderList changes, and
 * closing the window sets it to null again. fromXml replaces every range from a file without
 * saving it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using MIROLIX.Helpers;

namespace MIROLIX.Device.Rfid
{
    /// <summary>
    /// Carries the reader's DeviceId because every running emulated reader gets every addition and
    /// keeps only those with its own id.
    /// </summary>
    public delegate void MIROLIX_TagInRangeEventHandler(int nDeviceId, string sTagId);

    /// <summary>
    /// The Virtual Site Survey: the emulated readers of the open project and the tags in each
    /// one's range, which the user adds and removes; the emulated readers report these tags.
    /// Each change is written to Filename as
    /// &lt;sitesurvey&gt;&lt;reader id="DeviceId"&gt;&lt;tag id="tag id"/&gt;...&lt;/reader&gt;...&lt;/sitesurvey&gt;.
    /// Without a Filename the file goes beside the saved project.
    /// </summary>
    public partial class frmRfidEmulator : Form
    {
        #region Const/Static Fields
        private const string XML_NODE_SITESURVEY = "sitesurvey";
        private const string XML_NODE_READER = "reader";
        private const string XML_NODE_TAG = "tag";
        private const string XML_ATTRIB_ID = "id";
        private const string STR_DEFAULT_EXTENSION = ".sitesurvey.xml";
        #endregion

        #region Private Fields
        private string m_sFilename = "";
        private MIROLIX_DeviceMgr_Rfid m_pDeviceMgr = null;
        /// <summary>
        /// Sorted by DeviceId, so the file lists readers in ascending id order; each list keeps the
        /// order in which tags were added.
        /// </summary>
        private readonly SortedDictionary<int, List<string>> m_aTagsInRange = new SortedDictionary<int, List<string>>();
        #endregion

        /// <summary>
        /// A tag was placed in the range of the reader with this DeviceId.
        /// </summary>
        public event MIROLIX_TagInRangeEventHandler TagAdded;

        #region Constructor
        public frmRfidEmulator()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        public string Filename
        {
            get { return m_sFilename; }
            // Null is stored as "", so _save can test Length without a null check.
            set { m_sFilename = value ?? ""; }
        }

        /// <summary>
        /// The open project's readers; the window lists the emulated ones.
        /// </summary>
        public MIROLIX_DeviceMgr_Rfid DeviceMgr
        {
            get { return m_pDeviceMgr; }
            set
            {
                // Unhooks the old manager first, so its list changes no longer refill this window.
                if (m_pDeviceMgr != null)
                {
                    m_pDeviceMgr.ReaderList.ListChanged -= new ListChangedEventHandler(_handleReaderListChanged);
                }
                m_pDeviceMgr = value;
                if (m_pDeviceMgr != null)
                {
                    m_pDeviceMgr.ReaderList.ListChanged += new ListChangedEventHandler(_handleReaderListChanged);
                }
                // Runs for null too, which empties both lists.
                _fillReaders();
            }
        }
        #endregion

        #region Public Methods
        public List<string> getTagsInRange(int nDeviceId)
        {
            List<string> aTags;
            // Returns a copy, so callers can hold or change it without touching the stored range.
            return m_aTagsInRange.TryGetValue(nDeviceId, out aTags) ? new List<string>(aTags) : new List<string>();
        }

        /// <summary>
        /// Places a tag in a reader's range; a tag already there or an empty id changes nothing.
        /// </summary>
        public void addTag(int nDeviceId, string sTagId)
        {
            // Trimming before the duplicate check makes " A1" and "A1" the same tag; a null id
            // becomes "" and is dropped below.
            sTagId = (sTagId ?? "").Trim();
            List<string> aTags;
            if (!m_aTagsInRange.TryGetValue(nDeviceId, out aTags))
            {
                aTags = new List<string>();
            }
            if (sTagId.Length == 0 || aTags.Contains(sTagId))
            {
                return;
            }
            aTags.Add(sTagId);
            // A reader's list is stored only once a tag passes the checks, so a refused id never
            // leaves an empty reader element in the file.
            m_aTagsInRange[nDeviceId] = aTags;
            // Saving comes first; if writing the file throws, the tag stays in memory, but the
            // list is not refilled and TagAdded is not raised.
            _save();
            _fillTags();
            if (TagAdded != null)
            {
                TagAdded(nDeviceId, sTagId);
            }
        }

        public void removeTag(int nDeviceId, string sTagId)
        {
            List<string> aTags;
            // Remove is false for a tag not in the range, so nothing is saved then.
            if (m_aTagsInRange.TryGetValue(nDeviceId, out aTags) && aTags.Remove(sTagId))
            {
                _save();
                _fillTags();
            }
        }

        public void fromXml(string sFilename)
        {
            XmlDocument pDoc = new XmlDocument();
            // With no resolver, the load does not fetch external resources named in the file.
            pDoc.XmlResolver = null;
            pDoc.Load(sFilename);
            // Clearing only after Load succeeds leaves the current ranges untouched when the file
            // cannot be read.
            m_aTagsInRange.Clear();
            foreach (XmlNode xmlReader in pDoc.DocumentElement.SelectNodes(XML_NODE_READER))
            {
                List<string> aTags = new List<string>();
                foreach (XmlNode xmlTag in xmlReader.SelectNodes(XML_NODE_TAG))
                {
                    aTags.Add(xmlTag.AttributeAsString(XML_ATTRIB_ID));
                }
                // If a reader id appears twice, the later element replaces the earlier; tags are
                // not checked for duplicates here.
                m_aTagsInRange[xmlReader.AttributeAsInt(XML_ATTRIB_ID)] = aTags;
            }
            _fillTags();
        }

        public void toXml(string sFilename)
        {
            // GetFullPath resolves a bare file name against the current directory, so its folder
            // is found and created if missing.
            string sFolder = Path.GetDirectoryName(Path.GetFullPath(sFilename));
            if (!Directory.Exists(sFolder))
            {
                Directory.CreateDirectory(sFolder);
            }
            XmlWriterSettings pSettings = new XmlWriterSettings();
            pSettings.Indent = true;
            using (XmlWriter xmlWriter = XmlWriter.Create(sFilename, pSettings))
            {
                xmlWriter.WriteStartElement(XML_NODE_SITESURVEY);
                foreach (KeyValuePair<int, List<string>> pReader in m_aTagsInRange)
                {
                    xmlWriter.WriteStartElement(XML_NODE_READER);
                    xmlWriter.WriteAttributeString(XML_ATTRIB_ID, pReader.Key.ToString());
                    foreach (string sTagId in pReader.Value)
                    {
                        xmlWriter.WriteStartElement(XML_NODE_TAG);
                        xmlWriter.WriteAttributeString(XML_ATTRIB_ID, sTagId);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Writes to Filename; without one, to the project's file name with STR_DEFAULT_EXTENSION,
        /// which the project then records, or nowhere while the project has no file.
        /// </summary>
        private void _save()
        {
            // The name is derived once: a project file "site.mxp" gives "site.sitesurvey.xml", and
            // later saves keep that name.
            if (m_sFilename.Length == 0 && m_pDeviceMgr != null && m_pDeviceMgr.ProfileMgr != null && m_pDeviceMgr.ProfileMgr.WorkingFilenameWithPath != null)
            {
                m_sFilename = Path.ChangeExtension(m_pDeviceMgr.ProfileMgr.WorkingFilenameWithPath, STR_DEFAULT_EXTENSION);
                m_pDeviceMgr.ProfileMgr.EmulatorFilenameWithPath = m_sFilename;
            }
            if (m_sFilename.Length > 0)
            {
                toXml(m_sFilename);
            }
        }

        private void _fillReaders()
        {
            // The selection is remembered before clearing, so a refill keeps the same reader when
            // it is still listed, or else picks the first.
            MIROLIX_Device_Rfid pSelected = lstReaders.SelectedItem as MIROLIX_Device_Rfid;
            lstReaders.BeginUpdate();
            lstReaders.Items.Clear();
            if (m_pDeviceMgr != null)
            {
                foreach (MIROLIX_Device_Rfid pReader in m_pDeviceMgr.ReaderList)
                {
                    if (pReader is MIROLIX_Device_EmulatedRfid)
                    {
                        lstReaders.Items.Add(pReader);
                    }
                }
            }
            lstReaders.EndUpdate();
            if (pSelected != null && lstReaders.Items.Contains(pSelected))
            {
                lstReaders.SelectedItem = pSelected;
            }
            else if (lstReaders.Items.Count > 0)
            {
                lstReaders.SelectedIndex = 0;
            }
            // Setting the selection already refills the tags; this call also clears them when no
            // emulated reader is left to select.
            _fillTags();
        }

        private void _fillTags()
        {
            MIROLIX_Device_Rfid pReader = lstReaders.SelectedItem as MIROLIX_Device_Rfid;
            lstTags.Items.Clear();
            if (pReader != null)
            {
                lstTags.Items.AddRange(getTagsInRange(pReader.DeviceId).ToArray());
            }
        }

        private void _handleReaderListChanged(object sender, ListChangedEventArgs e)
        {
            // Every add, removal or reset refills the list, but an item change does so only for
            // Name, the shown member; a reader's Started changes are ignored here.
            if (e.ListChangedType != ListChangedType.ItemChanged || (e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "Name"))
            {
                _fillReaders();
            }
        }

        private void lstReaders_SelectedIndexChanged(object sender, EventArgs e)
        {
            _fillTags();
        }

        private void btnAddTag_Click(object sender, EventArgs e)
        {
            MIROLIX_Device_Rfid pReader = lstReaders.SelectedItem as MIROLIX_Device_Rfid;
            if (pReader == null)
            {
                return;
            }
            try
            {
                addTag(pReader.DeviceId, txtTagId.Text);
                // Reached whenever addTag does not throw, so an empty or duplicate id is cleared
                // as well.
                txtTagId.Clear();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Virtual Site Survey could not be saved: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnRemoveTag_Click(object sender, EventArgs e)
        {
            MIROLIX_Device_Rfid pReader = lstReaders.SelectedItem as MIROLIX_Device_Rfid;
            if (pReader == null || lstTags.SelectedItem == null)
            {
                return;
            }
            try
            {
                // The tag list holds the strings getTagsInRange returned.
                removeTag(pReader.DeviceId, (string)lstTags.SelectedItem);
            }
            catch (Exception ex)
            {
                MessageBox.Show("The Virtual Site Survey could not be saved: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmRfidEmulator_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The setter unhooks ReaderList, so the closed window no longer refills on project
            // changes.
            DeviceMgr = null;
        }
        #endregion
    }
}

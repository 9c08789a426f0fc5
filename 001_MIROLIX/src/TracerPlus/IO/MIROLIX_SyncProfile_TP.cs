/*
 * Holds one profile's sync processes and live sessions in two BindingLists, and turns their
 * changes into "changed" marks on the owning manager and into PropertyChanged events. From the
 * constructor on, both lists are watched. An added item gets this profile as its parent, and adds,
 * removals and changes of a session's key process raise the active-state events. Processes report
 * their own edits through handleProcessPropertyChanged. The derived state, such as DataSet_Source
 * and the active counts, is read over getProcesses, which joins the sync processes with the
 * sessions' key processes. toXml and fromXml write and read the profile element with its name,
 * live flag and child elements.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;

using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.IO;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// A profile of the project: its sync processes, or for a live profile its live sessions.
    /// Raises "DataSet_Source" when one of its processes' source changes, since that can start or
    /// end an active process.
    /// </summary>
    public class MIROLIX_SyncProfile_TP : INotifyPropertyChanged
    {
        #region Const/Static Fields
        /// <summary>
        /// These element and attribute names are shared by toXml and fromXml. Changing one changes
        /// the format that saved projects are read with.
        /// </summary>
        public const string XML_NODE_PROFILE = "profile";
        private const string XML_ATTRIB_NAME = "name";
        private const string XML_ATTRIB_LIVE = "live";
        #endregion

        #region Private Fields
        private string m_sName = "";
        private bool m_bIsLiveProfile = false;
        private readonly BindingList<MIROLIX_SyncProcess_TP> m_aSyncProcessList = new BindingList<MIROLIX_SyncProcess_TP>();
        private readonly BindingList<MIROLIX_Session_Live> m_aLiveSessionList = new BindingList<MIROLIX_Session_Live>();
        /// <summary>
        /// Null until set. While null, changes mark nothing, and EventLogger returns null.
        /// </summary>
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;
        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructor
        public MIROLIX_SyncProfile_TP()
        {
            // Subscribed once for the profile's lifetime; the lists are readonly, so these
            // handlers see every add and removal.
            m_aSyncProcessList.ListChanged += new ListChangedEventHandler(_handleSyncProcessListChanged);
            m_aLiveSessionList.ListChanged += new ListChangedEventHandler(_handleLiveSessionListChanged);
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return m_sName; }
            set
            {
                // An equal value does nothing: no change mark and no event. fromXml also goes
                // through this setter, so a loaded name that differs marks the manager changed.
                if (value != m_sName)
                {
                    m_sName = value;
                    _setChanged(false);
                    FirePropertyChanged("Name");
                }
            }
        }

        public bool IsLiveProfile
        {
            get { return m_bIsLiveProfile; }
            set
            {
                if (value != m_bIsLiveProfile)
                {
                    m_bIsLiveProfile = value;
                    _setChanged(false);
                    FirePropertyChanged("IsLiveProfile");
                }
            }
        }

        /// <summary>
        /// The list is exposed directly. Callers add and remove on it, and the ListChanged handler
        /// below reacts to that.
        /// </summary>
        public BindingList<MIROLIX_SyncProcess_TP> SyncProcessList
        {
            get { return m_aSyncProcessList; }
        }

        public BindingList<MIROLIX_Session_Live> LiveSessionList
        {
            get { return m_aLiveSessionList; }
        }

        public MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get { return m_pProfileMgr; }
            set { m_pProfileMgr = value; }
        }

        public MIROLIX_EventLogger EventLogger
        {
            get { return m_pProfileMgr == null ? null : m_pProfileMgr.EventLogger; }
        }

        /// <summary>
        /// The source of the profile's first process; see the class summary for its change event.
        /// </summary>
        public MIROLIX_DataSet DataSet_Source
        {
            get
            {
                // Returns the first process of getProcesses, which lists sync processes before key
                // processes. With no sync processes but one session that has a key process, it is
                // that key process's source; with none at all, it is null.
                foreach (MIROLIX_SyncProcess_TP pProcess in getProcesses())
                {
                    return pProcess.DataSet_Source;
                }
                return null;
            }
        }

        public bool ActiveProcessExists
        {
            get
            {
                foreach (MIROLIX_SyncProcess_TP pProcess in getProcesses())
                {
                    if (pProcess.IsActive)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// This and ActiveProcessesNotRunning can both be true, e.g. with one active process
        /// running and another active but stopped.
        /// </summary>
        public bool ActiveProcessesRunning
        {
            get { return _countActive(true) > 0; }
        }

        public bool ActiveProcessesNotRunning
        {
            get { return _countActive(false) > 0; }
        }

        /// <summary>
        /// Counts only the sync processes; key processes of live sessions are not included.
        /// </summary>
        public int EnabledSyncProcessCount
        {
            get
            {
                int nCount = 0;
                foreach (MIROLIX_SyncProcess_TP pProcess in m_aSyncProcessList)
                {
                    if (pProcess.Enabled)
                    {
                        nCount++;
                    }
                }
                return nCount;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Does nothing while no handler is subscribed.
        /// </summary>
        public void FirePropertyChanged(string sPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(sPropertyName));
            }
        }

        /// <summary>
        /// The sync processes, and the key processes of the live sessions.
        /// </summary>
        public List<MIROLIX_SyncProcess_TP> getProcesses()
        {
            // Returns a new list, so callers can change it without touching the profile. Sync
            // processes come first, then key processes in session order, and sessions without a
            // key process are skipped.
            List<MIROLIX_SyncProcess_TP> aProcesses = new List<MIROLIX_SyncProcess_TP>(m_aSyncProcessList);
            foreach (MIROLIX_Session_Live pSession in m_aLiveSessionList)
            {
                if (pSession.KeySyncProcess != null)
                {
                    aProcesses.Add(pSession.KeySyncProcess);
                }
            }
            return aProcesses;
        }

        /// <summary>
        /// A change of a process of this profile: a new sync status is no edit of the project.
        /// </summary>
        public void handleProcessPropertyChanged(MIROLIX_SyncProcess_TP pProcess, string sPropertyName)
        {
            // Only LastSyncStatus is marked as a sync-status change; every other property marks a
            // full edit of the project.
            _setChanged(sPropertyName == "LastSyncStatus");
            if (sPropertyName == "DataSet_Source")
            {
                _fireActiveStateChanged();
            }
        }

        /// <summary>
        /// A reader started or stopped.
        /// </summary>
        public void handleDeviceStartedStopped()
        {
            // Both are raised, since a reader starting or stopping can flip either count.
            FirePropertyChanged("ActiveProcessesRunning");
            FirePropertyChanged("ActiveProcessesNotRunning");
        }

        public void toXml(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(XML_NODE_PROFILE);
            xmlWriter.WriteAttributeString(XML_ATTRIB_NAME, m_sName);
            // bool.ToString writes "True" or "False", which fromXml reads back as the live flag.
            xmlWriter.WriteAttributeString(XML_ATTRIB_LIVE, m_bIsLiveProfile.ToString());
            // Processes are written first, then sessions, all nested inside the profile element
            // until WriteEndElement.
            foreach (MIROLIX_SyncProcess_TP pProcess in m_aSyncProcessList)
            {
                pProcess.toXml(xmlWriter);
            }
            foreach (MIROLIX_Session_Live pSession in m_aLiveSessionList)
            {
                pSession.toXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
        }

        public void fromXml(XmlNode xmlProfile)
        {
            Name = xmlProfile.AttributeAsString(XML_ATTRIB_NAME);
            IsLiveProfile = xmlProfile.AttributeAsBool(XML_ATTRIB_LIVE);
            // Loaded items are appended to the current lists, which are not cleared first. Each
            // Add raises the list handlers, so loading marks changes and fires the active-state
            // events.
            foreach (XmlNode xmlProcess in xmlProfile.SelectNodes(MIROLIX_SyncProcess.XML_NODE_PROCESS))
            {
                // The process is given this profile before it reads its XML; the ItemAdded handler
                // sets the parent again on Add.
                MIROLIX_SyncProcess_TP pProcess = new MIROLIX_SyncProcess_TP(this);
                pProcess.fromXml(xmlProcess);
                m_aSyncProcessList.Add(pProcess);
            }
            foreach (XmlNode xmlSession in xmlProfile.SelectNodes(MIROLIX_Session_Live.XML_NODE_LIVESESSION))
            {
                MIROLIX_Session_Live pSession = new MIROLIX_Session_Live();
                pSession.fromXml(xmlSession, this);
                m_aLiveSessionList.Add(pSession);
            }
        }
        #endregion

        #region Private Methods
        private int _countActive(bool bRunning)
        {
            int nCount = 0;
            foreach (MIROLIX_SyncProcess_TP pProcess in getProcesses())
            {
                // An active process is counted only when its running state equals the flag: true
                // counts running ones, false counts stopped ones.
                if (pProcess.IsActive && pProcess.IsRunning == bRunning)
                {
                    nCount++;
                }
            }
            return nCount;
        }

        private void _setChanged(bool bSyncStatusOnly)
        {
            if (m_pProfileMgr != null)
            {
                m_pProfileMgr.setChanged(bSyncStatusOnly);
            }
        }

        private void _fireActiveStateChanged()
        {
            // The source is raised first, then whether an active process exists. Then the running
            // and not-running states are raised, because a new or removed process can change all
            // four.
            FirePropertyChanged("DataSet_Source");
            FirePropertyChanged("ActiveProcessExists");
            handleDeviceStartedStopped();
        }

        private void _handleSyncProcessListChanged(object sender, ListChangedEventArgs e)
        {
            // Changes of a process's properties come through handleProcessPropertyChanged.
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                return;
            }
            if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                // The new item's index comes from NewIndex. Removals, moves and resets fall
                // through without touching the list's items.
                m_aSyncProcessList[e.NewIndex].ParentProfile = this;
            }
            _setChanged(false);
            _fireActiveStateChanged();
        }

        private void _handleLiveSessionListChanged(object sender, ListChangedEventArgs e)
        {
            // True for an added session, or for an ItemChanged whose descriptor names
            // KeySyncProcess. Other property changes of a session leave it false.
            bool bKeyChanged = e.ListChangedType == ListChangedType.ItemAdded ||
                (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null && e.PropertyDescriptor.Name == "KeySyncProcess");
            // A deleted session never reaches the indexer, since bKeyChanged is false for
            // ItemDeleted. A session without a key process is skipped.
            if (bKeyChanged && m_aLiveSessionList[e.NewIndex].KeySyncProcess != null)
            {
                m_aLiveSessionList[e.NewIndex].KeySyncProcess.ParentProfile = this;
            }
            // Every session change marks a full edit, including property changes that raise no
            // events below.
            _setChanged(false);
            // Active-state events fire for adds, removals, moves, resets and key-process changes.
            // Only other property changes of a session are skipped.
            if (bKeyChanged || e.ListChangedType != ListChangedType.ItemChanged)
            {
                _fireActiveStateChanged();
            }
        }
        #endregion
    }
}

/*
 * Keeps a project's profiles and its reader manager together. It writes them to XML under a
 * tcproject root, with the emulator file, or a tcexport root, without it, and reads either back.
 * It also routes tag reads into the data sets of active processes. The nested profile list calls
 * back into the manager on every insert, remove, replace and clear, which sets or clears each
 * profile's ProfileMgr, marks the project changed and raises CollectionChanged. Edits go through
 * setChanged, which is muted while a project file loads but not during an import;
 * initDataSetsForRead is expected before postTagRead, which runs under a lock.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.Helpers;
using MIROLIX.IO;
using MIROLIX.TPConnect;

namespace MIROLIX.TracerPlus.IO
{
    /// <summary>
    /// The project: its profiles, its readers and the emulator file, saved as a .tcproj file and
    /// exported as a .tce file of the same form, which importFromXml adds to a project.
    /// ProfilePropertyChanged is the unsaved-changes flag; ProcessSyncStatusPropertyChanged marks
    /// new sync results only.
    /// </summary>
    public class MIROLIX_SyncProfileMgr_TP
    {
        #region Const/Static Fields
        /// <summary>
        /// Root element of a saved project; only this root carries the emulatorfile attribute.
        /// </summary>
        public const string XML_NODE_PROJECT = "tcproject";
        /// <summary>
        /// Root element of an export; same content as a project minus the emulator file.
        /// </summary>
        public const string XML_NODE_EXPORT = "tcexport";
        private const string XML_NODE_PROFILES = "profiles";
        private const string XML_ATTRIB_EMULATORFILE = "emulatorfile";
        #endregion

        #region Private Fields
        private string m_sName = "";
        private string m_sWorkingDirectory = "";
        /// <summary>
        /// Stays null until fromXml or toXml passes a path to _setWorkingFile.
        /// </summary>
        private string m_sWorkingFilenameWithPath = null;
        private string m_sExportFilenameWithPath = "";
        private string m_sEmulatorFilenameWithPath = "";
        private frmRfidEmulator m_pEmulatedEnvironment = null;
        /// <summary>
        /// Built in the constructor with a back reference, so every list change reaches
        /// _profileAdded or _profileRemoved.
        /// </summary>
        private readonly MIROLIX_SyncProfileList m_aProfiles;
        private readonly MIROLIX_DeviceMgr_Rfid m_pDeviceMgr;
        private MIROLIX_EventLogger m_pEventLogger = null;
        private MIROLIX_SyncMgr_TPC m_pSyncMgr = null;
        private List<MIROLIX_DataProviderFilterList> m_aDataProviderFilters = new List<MIROLIX_DataProviderFilterList>();
        private readonly MIROLIX_ProgressNotifier m_pProgressNotifier_SaveLoad = new MIROLIX_ProgressNotifier();
        /// <summary>
        /// Set by any edit through setChanged(false); toXml leaves it set, and only fromXml and the
        /// public setter clear it.
        /// </summary>
        private bool m_bProfilePropertyChanged = false;
        private bool m_bProcessSyncStatusPropertyChanged = false;
        /// <summary>
        /// True only while _readProject loads a project file, so the profile and reader additions
        /// it makes do not count as edits.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// Held only by postTagRead, so reads arriving from several readers update data sets one at
        /// a time.
        /// </summary>
        private readonly object m_pReadLock = new object();
        #endregion

        public event CollectionChangeEventHandler CollectionChanged;

        #region Constructor
        public MIROLIX_SyncProfileMgr_TP()
        {
            m_aProfiles = new MIROLIX_SyncProfileList(this);
            m_pDeviceMgr = new MIROLIX_DeviceMgr_Rfid(this);
            // Reader additions, removals and setting edits mark the project changed; runtime
            // status updates are filtered out in _handleReaderListChanged.
            m_pDeviceMgr.ReaderList.ListChanged += new ListChangedEventHandler(_handleReaderListChanged);
            // A reader starting or stopping is passed on to every profile.
            m_pDeviceMgr.DeviceStartedStopped += new DeviceStartStopEventHandler(_handleDeviceStartedStopped);
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        /// <summary>
        /// The project's folder; always ends with a separator.
        /// </summary>
        public string WorkingDirectory
        {
            get { return m_sWorkingDirectory; }
            set { m_sWorkingDirectory = MIROLIX_GenHelper.MakeDirEndInSlash(value); }
        }

        /// <summary>
        /// The project file last loaded or saved; null for a new project.
        /// </summary>
        public string WorkingFilenameWithPath
        {
            get { return m_sWorkingFilenameWithPath; }
        }

        public string ExportFilenameWithPath
        {
            get { return m_sExportFilenameWithPath; }
            set { m_sExportFilenameWithPath = value; }
        }

        /// <summary>
        /// The Virtual Site Survey file of the project.
        /// </summary>
        public string EmulatorFilenameWithPath
        {
            get { return m_sEmulatorFilenameWithPath; }
            set
            {
                // Only a different path counts as an edit; assigning the current path again leaves
                // the change flag as it is.
                if (value != m_sEmulatorFilenameWithPath)
                {
                    m_sEmulatorFilenameWithPath = value;
                    setChanged(false);
                }
            }
        }

        /// <summary>
        /// The open Virtual Site Survey window the emulated readers read from; null when closed.
        /// It lists this project's readers.
        /// </summary>
        public frmRfidEmulator EmulatedEnvironment
        {
            get { return m_pEmulatedEnvironment; }
            set
            {
                m_pEmulatedEnvironment = value;
                if (value != null)
                {
                    // The window is handed this project's device manager so it works with these
                    // readers; assigning null just drops the reference.
                    value.DeviceMgr = m_pDeviceMgr;
                }
            }
        }

        public BindingList<MIROLIX_SyncProfile_TP> Profiles
        {
            get { return m_aProfiles; }
        }

        public MIROLIX_DeviceMgr_Rfid DeviceMgr
        {
            get { return m_pDeviceMgr; }
        }

        public MIROLIX_EventLogger EventLogger
        {
            get { return m_pEventLogger; }
            set { m_pEventLogger = value; }
        }

        /// <summary>
        /// The application's sync manager; the project given to it becomes the one it syncs and
        /// its server serves.
        /// </summary>
        public MIROLIX.TPConnect.MIROLIX_SyncMgr_TPC SyncMgr
        {
            get { return m_pSyncMgr; }
            set
            {
                m_pSyncMgr = value;
                if (m_pSyncMgr != null)
                {
                    // Links both ways so the sync manager sees this project; assigning null leaves
                    // the previous manager still pointing here.
                    m_pSyncMgr.ProfileMgr = this;
                }
            }
        }

        public List<MIROLIX_DataProviderFilterList> DataProviderFilters
        {
            get { return m_aDataProviderFilters; }
            set { m_aDataProviderFilters = value; }
        }

        /// <summary>
        /// Reports a load: a start with the number of readers and profiles, a step for each, then
        /// the completion.
        /// </summary>
        public MIROLIX_ProgressNotifier ProgressNotifier_SaveLoad
        {
            get { return m_pProgressNotifier_SaveLoad; }
        }

        public bool ProfilePropertyChanged
        {
            get { return m_bProfilePropertyChanged; }
            set { m_bProfilePropertyChanged = value; }
        }

        public bool ProcessSyncStatusPropertyChanged
        {
            get { return m_bProcessSyncStatusPropertyChanged; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Marks an edit of the project, or with bSyncStatusOnly a new sync result; nothing while
        /// a file is read.
        /// </summary>
        public void setChanged(bool bSyncStatusOnly)
        {
            // Loading suppresses both flags, so a freshly opened project starts unchanged even
            // though adding its profiles calls setChanged.
            if (m_bLoading)
            {
                return;
            }
            if (bSyncStatusOnly)
            {
                m_bProcessSyncStatusPropertyChanged = true;
            }
            else
            {
                m_bProfilePropertyChanged = true;
            }
        }

        /// <summary>
        /// Loads a project file into this (empty) project.
        /// </summary>
        public void fromXml(string sFilenameWithPath)
        {
            XmlDocument pDoc = new XmlDocument();
            // With no resolver, references in the file to external DTDs or entities are not
            // fetched during Load.
            pDoc.XmlResolver = null;
            pDoc.Load(sFilenameWithPath);
            // Example: a path ending in Proj\Site.tcproj makes Name Site and WorkingDirectory the
            // Proj folder with a trailing separator.
            _setWorkingFile(sFilenameWithPath);
            _readProject(pDoc.DocumentElement, false);
            m_sEmulatorFilenameWithPath = pDoc.DocumentElement.AttributeAsString(XML_ATTRIB_EMULATORFILE);
            // Both flags are cleared last, after everything is read from the file, so the loaded
            // project reports no unsaved edits or sync results.
            m_bProfilePropertyChanged = false;
            m_bProcessSyncStatusPropertyChanged = false;
        }

        /// <summary>
        /// Saves the project, creating its folder when it does not exist.
        /// </summary>
        public void toXml(string sFilenameWithPath)
        {
            // GetFullPath comes first, so a bare file name resolves to the current folder instead
            // of GetDirectoryName returning an empty string.
            string sFolder = Path.GetDirectoryName(Path.GetFullPath(sFilenameWithPath));
            if (!Directory.Exists(sFolder))
            {
                Directory.CreateDirectory(sFolder);
            }
            XmlWriterSettings pSettings = new XmlWriterSettings();
            pSettings.Indent = true;
            // Create replaces an existing file; disposing the writer flushes it before the working
            // file is switched to this path.
            using (XmlWriter xmlWriter = XmlWriter.Create(sFilenameWithPath, pSettings))
            {
                _writeProject(xmlWriter, XML_NODE_PROJECT);
            }
            // Saving under a new path renames the project and moves its WorkingDirectory to that
            // file's folder.
            _setWorkingFile(sFilenameWithPath);
            // Only the sync-result flag is cleared here; ProfilePropertyChanged keeps its value.
            m_bProcessSyncStatusPropertyChanged = false;
        }

        /// <summary>
        /// Writes the whole export document: the profiles and readers.
        /// </summary>
        public void exportProfileManager(XmlWriter xmlWriter)
        {
            _writeProject(xmlWriter, XML_NODE_EXPORT);
        }

        /// <summary>
        /// Adds the profiles and readers of an export document to this project. Imported readers
        /// get DeviceIds not yet used here, and the imported processes follow them.
        /// </summary>
        public void importFromXml(XmlElement xmlRoot)
        {
            // Unlike fromXml, this leaves the working file, name and emulator path untouched, and
            // the added profiles and readers mark the project changed.
            _readProject(xmlRoot, true);
        }

        public void stopAll()
        {
            m_pDeviceMgr.stopAll();
        }

        /// <summary>
        /// Readies the data sets of the active processes for reads: the reader sources start
        /// empty, the destinations hold their rows so that reads are added to them.
        /// </summary>
        public void initDataSetsForRead()
        {
            foreach (MIROLIX_SyncProfile_TP pProfile in m_aProfiles)
            {
                foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.getProcesses())
                {
                    // Only processes whose source is a reader are loaded; IsActive also guarantees
                    // that DataSet_Source is not null below.
                    if (!pProcess.IsActive)
                    {
                        continue;
                    }
                    try
                    {
                        pProcess.DataSet_Source.load();
                        if (pProcess.DataSet_Dest != null)
                        {
                            pProcess.DataSet_Dest.load();
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure is logged with the profile and process names and the loop goes
                        // on; without a logger it passes silently.
                        if (m_pEventLogger != null)
                        {
                            m_pEventLogger.logException(ex, pProfile.Name + " - " + pProcess.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True when a process of the project reads from this reader.
        /// </summary>
        public bool getReaderAttachedToProcess(int nDeviceId)
        {
            foreach (MIROLIX_SyncProfile_TP pProfile in m_aProfiles)
            {
                foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.getProcesses())
                {
                    // IsActive is tested first so DataSet_Source is known to be non-null; the
                    // first match ends the search.
                    if (pProcess.IsActive && pProcess.DataSet_Source.DeviceId == nDeviceId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A tag read by a reader becomes one row (tag id, reader name, time) in the reader data
        /// set of each active process of that reader and in the process's destination, whose file
        /// is written at once. initDataSetsForRead() has loaded them.
        /// </summary>
        public void postTagRead(MIROLIX_Device_Rfid pReader, string sTagId)
        {
            // One lock around all profiles keeps the DataTable additions and destination saves of
            // concurrent reads from interleaving.
            lock (m_pReadLock)
            {
                foreach (MIROLIX_SyncProfile_TP pProfile in m_aProfiles)
                {
                    foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.getProcesses())
                    {
                        // Skips non-reader processes and those of other readers; the IsActive
                        // check must stay first to avoid a null source.
                        if (!pProcess.IsActive || pProcess.DataSet_Source.DeviceId != pReader.DeviceId)
                        {
                            continue;
                        }
                        try
                        {
                            DataTable pReads = pProcess.DataSet_Source.Data;
                            DataRow pRow = pReads.NewRow();
                            pRow[MIROLIX_DataSet.COL_TAGID] = sTagId;
                            pRow[MIROLIX_DataSet.COL_READERNAME] = pReader.Name;
                            // Local time as text, year first with a 24-hour clock, so the values
                            // sort correctly as strings.
                            pRow[MIROLIX_DataSet.COL_READTIME] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            pReads.Rows.Add(pRow);
                            if (pProcess.DataSet_Dest != null)
                            {
                                // Clone copies only the columns; importing the single new row
                                // means the destination receives just this read, not every read so
                                // far.
                                DataTable pRows = pReads.Clone();
                                pRows.ImportRow(pRow);
                                pProcess.DataSet_Dest.postRows(pRows);
                                // The destination is saved after every single tag read, not in
                                // batches.
                                pProcess.DataSet_Dest.save();
                            }
                        }
                        catch (Exception ex)
                        {
                            if (m_pEventLogger != null)
                            {
                                m_pEventLogger.logException(ex, pProfile.Name + " - " + pProcess.Name);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        private void _setWorkingFile(string sFilenameWithPath)
        {
            // GetFullPath turns a relative path into an absolute one against the current folder
            // before it is stored.
            m_sWorkingFilenameWithPath = Path.GetFullPath(sFilenameWithPath);
            WorkingDirectory = Path.GetDirectoryName(m_sWorkingFilenameWithPath);
            Name = Path.GetFileNameWithoutExtension(m_sWorkingFilenameWithPath);
        }

        private void _writeProject(XmlWriter xmlWriter, string sRoot)
        {
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement(sRoot);
            // Only the project root gets the emulator attribute; a null path is written as an
            // empty value.
            if (sRoot == XML_NODE_PROJECT)
            {
                xmlWriter.WriteAttributeString(XML_ATTRIB_EMULATORFILE, m_sEmulatorFilenameWithPath ?? "");
            }
            // Readers are written before the profiles, matching _readProject, which needs the
            // reader ID map before it reads any process.
            m_pDeviceMgr.toXml(xmlWriter);
            xmlWriter.WriteStartElement(XML_NODE_PROFILES);
            foreach (MIROLIX_SyncProfile_TP pProfile in m_aProfiles)
            {
                pProfile.toXml(xmlWriter);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
        }

        private void _readProject(XmlElement xmlRoot, bool bImport)
        {
            XmlNode xmlReaders = xmlRoot.SelectSingleNode(MIROLIX_DeviceMgr_Rfid.XML_NODE_READERS);
            XmlNodeList aProfiles = xmlRoot.SelectNodes(XML_NODE_PROFILES + "/" + MIROLIX_SyncProfile_TP.XML_NODE_PROFILE);
            // The reader count feeds only the progress total; a file without a readers node counts
            // zero.
            int nReaders = xmlReaders == null ? 0 : xmlReaders.SelectNodes(MIROLIX_Device_Rfid.XML_NODE_READER).Count;
            // Example: two readers and three profiles start a total of 5, then five steps follow.
            m_pProgressNotifier_SaveLoad.start(nReaders + aProfiles.Count);
            // Only a full load mutes setChanged; an import leaves it active so the added items
            // count as edits.
            m_bLoading = !bImport;
            try
            {
                // The returned map pairs each reader ID from the file with the ID that reader has
                // in this project, which differs on import.
                Dictionary<int, int> aIdMap = m_pDeviceMgr.fromXml(xmlReaders, bImport);
                // Reader steps are reported together after all readers are read, since fromXml
                // reads them in one call.
                for (int i = 0; i < nReaders; i++)
                {
                    m_pProgressNotifier_SaveLoad.step();
                }
                foreach (XmlNode xmlProfile in aProfiles)
                {
                    MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP();
                    pProfile.fromXml(xmlProfile);
                    foreach (MIROLIX_SyncProcess_TP pProcess in pProfile.getProcesses())
                    {
                        // Example: a process reading from device 1 with a map entry from 1 to 4
                        // now reads from device 4; IDs missing from the map stay as written.
                        if (pProcess.IsActive && aIdMap.ContainsKey(pProcess.DataSet_Source.DeviceId))
                        {
                            pProcess.DataSet_Source.DeviceId = aIdMap[pProcess.DataSet_Source.DeviceId];
                        }
                    }
                    // Add runs InsertItem, which sets ProfileMgr and raises CollectionChanged, so
                    // the IDs are remapped before anyone sees the profile.
                    m_aProfiles.Add(pProfile);
                    m_pProgressNotifier_SaveLoad.step();
                }
            }
            finally
            {
                // Runs even when reading fails, so the flag is restored and the progress
                // completes; profiles added before the failure remain.
                m_bLoading = false;
                m_pProgressNotifier_SaveLoad.complete();
            }
        }

        private void _handleReaderListChanged(object sender, ListChangedEventArgs e)
        {
            // These four properties are reader runtime state, not settings, so they do not mark
            // the project changed; any other list change does, including an item change with no
            // property named.
            if (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor != null)
            {
                switch (e.PropertyDescriptor.Name)
                {
                    case "Started":
                    case "InventoryInProgress":
                    case "LastLoginResult":
                    case "DeviceStartedDescription":
                        return;
                }
            }
            setChanged(false);
        }

        /// <summary>
        /// Sender and bStarted are unused; each profile is told only that some device changed
        /// state.
        /// </summary>
        private void _handleDeviceStartedStopped(object sender, bool bStarted)
        {
            foreach (MIROLIX_SyncProfile_TP pProfile in m_aProfiles)
            {
                pProfile.handleDeviceStartedStopped();
            }
        }

        private void _profileAdded(MIROLIX_SyncProfile_TP pProfile)
        {
            // Processes find readers through their profile's ProfileMgr, so this link lets a
            // process resolve its reader.
            pProfile.ProfileMgr = this;
            setChanged(false);
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, pProfile));
            }
        }

        private void _profileRemoved(MIROLIX_SyncProfile_TP pProfile)
        {
            // With the link cleared, a removed profile's processes find no reader, so they report
            // not running.
            pProfile.ProfileMgr = null;
            setChanged(false);
            if (CollectionChanged != null)
            {
                CollectionChanged(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, pProfile));
            }
        }
        #endregion

        #region MIROLIX_SyncProfileList
        /// <summary>
        /// The profile list; tells the project of each profile added or removed.
        /// </summary>
        private class MIROLIX_SyncProfileList : BindingList<MIROLIX_SyncProfile_TP>
        {
            private readonly MIROLIX_SyncProfileMgr_TP m_pProfileMgr;

            public MIROLIX_SyncProfileList(MIROLIX_SyncProfileMgr_TP pProfileMgr)
            {
                m_pProfileMgr = pProfileMgr;
            }

            protected override void InsertItem(int nIndex, MIROLIX_SyncProfile_TP pProfile)
            {
                // The base call goes first so the profile is in the list and ListChanged has fired
                // before the manager is told.
                base.InsertItem(nIndex, pProfile);
                m_pProfileMgr._profileAdded(pProfile);
            }

            protected override void RemoveItem(int nIndex)
            {
                // Read before removing, since afterwards the index no longer holds this profile.
                MIROLIX_SyncProfile_TP pProfile = this[nIndex];
                base.RemoveItem(nIndex);
                m_pProfileMgr._profileRemoved(pProfile);
            }

            protected override void SetItem(int nIndex, MIROLIX_SyncProfile_TP pProfile)
            {
                MIROLIX_SyncProfile_TP pOld = this[nIndex];
                base.SetItem(nIndex, pProfile);
                // A replacement is reported as the old profile removed, then the new one added.
                m_pProfileMgr._profileRemoved(pOld);
                m_pProfileMgr._profileAdded(pProfile);
            }

            protected override void ClearItems()
            {
                // Copied first because the base call empties the list; each old profile is then
                // reported removed.
                List<MIROLIX_SyncProfile_TP> aOld = new List<MIROLIX_SyncProfile_TP>(this);
                base.ClearItems();
                foreach (MIROLIX_SyncProfile_TP pProfile in aOld)
                {
                    m_pProfileMgr._profileRemoved(pProfile);
                }
            }
        }
        #endregion
    }
}

/*
 * Exercises the project model without any window. makeProject builds a manager with two readers,
 * one of them emulated, a sync profile with a file-to-file process and a disabled reader-to-file
 * process, and a live profile with one session. Files go to a per-test temporary folder that
 * Dispose removes if it exists. The tests save and reload the project, export and import it,
 * validate processes, watch change events and flags, and post rows to a text data set under each
 * update type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Xml;
using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.IO;
using MIROLIX.TracerPlus.IO;
using MIROLIX.TracerPlus.Session;
using Xunit;

namespace TPConnect.Tests
{
    public class ProjectModelTests : IDisposable
    {
        /// <summary>
        /// Not created up front: the validation test writes nothing, so Dispose deletes the folder
        /// only if it exists.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "pm_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(m_sDir))
            {
                Directory.Delete(m_sDir, true);
            }
        }

        private static MIROLIX_DataSet textSet(string sFolder, string sFile)
        {
            return new MIROLIX_DataSet { Folder = sFolder, FileName = sFile };
        }

        private static MIROLIX_SyncProcess_TP process(string sName, MIROLIX_DataSet pSource, MIROLIX_DataSet pDest)
        {
            return new MIROLIX_SyncProcess_TP(null) { Name = sName, DataSet_Source = pSource, DataSet_Dest = pDest };
        }

        /// <summary>
        /// Two readers, a sync profile with a text-to-text and a reader-to-text process, a live profile.
        /// </summary>
        private MIROLIX_SyncProfileMgr_TP makeProject()
        {
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP();
            // Reader ids 1 and 2 are what the processes' data sets refer to through DeviceId.
            pMgr.DeviceMgr.ReaderList.Add(new MIROLIX_Device_Rfid { DeviceId = 1, Name = "Dock", HostName = "dock", Port = 5084, ReaderID = "R1" });
            // The comment holds a comma and quotes, which the save and reload round trip has to
            // keep intact.
            pMgr.DeviceMgr.ReaderList.Add(new MIROLIX_Device_EmulatedRfid { DeviceId = 2, Name = "Virtual", HostName = "localhost", Comment = "a, \"b\"" });
            pMgr.EmulatorFilenameWithPath = Path.Combine(m_sDir, "site.xml");

            MIROLIX_SyncProfile_TP pSync = new MIROLIX_SyncProfile_TP { Name = "Sync" };
            MIROLIX_DataSet pDest = textSet(m_sDir, "out.txt");
            // The destination updates rows matched on Id and appends those it does not find.
            pDest.UpdateType = eMIROLIX_UpdateType.UpdateExistingAppendIfNotFound;
            pDest.KeyField = "Id";
            pSync.SyncProcessList.Add(process("Copy", textSet(m_sDir, "in.txt"), pDest));
            // Reader 2 is the source with its grid hidden; the process is disabled, so the
            // profile's active process comes from Copy.
            MIROLIX_SyncProcess_TP pReads = process("Reads", new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = 2, DataGridVisible = false }, textSet(m_sDir, "reads.txt"));
            pReads.DeleteSourceAfterTransfer = true;
            pReads.Enabled = false;
            pSync.SyncProcessList.Add(pReads);
            pMgr.Profiles.Add(pSync);

            MIROLIX_SyncProfile_TP pLive = new MIROLIX_SyncProfile_TP { Name = "Live", IsLiveProfile = true };
            // The live session's key process reads from reader 1, which is what
            // getReaderAttachedToProcess(1) finds after the reload.
            pLive.LiveSessionList.Add(new MIROLIX_Session_Live { Name = "Gate", KeySyncProcess = process("Key", new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = 1 }, textSet(m_sDir, "gate.txt")) });
            pMgr.Profiles.Add(pLive);
            return pMgr;
        }

        [Fact]
        public void projectSavesAndLoadsBackEqual()
        {
            // The New subfolder does not exist yet; toXml has to create it.
            string sFile = Path.Combine(m_sDir, "New", "Site.tcproj");
            makeProject().toXml(sFile);

            MIROLIX_SyncProfileMgr_TP pLoaded = new MIROLIX_SyncProfileMgr_TP();
            List<string> aProgress = new List<string>();
            pLoaded.ProgressNotifier_SaveLoad.evtProgressStart += (s, e) => aProgress.Add("start" + e.MaxProgress);
            pLoaded.ProgressNotifier_SaveLoad.evtProgress += (s, e) => aProgress.Add("step");
            pLoaded.ProgressNotifier_SaveLoad.evtProgressComplete += (s, e) => aProgress.Add("complete" + e.IsProgressComplete);
            pLoaded.fromXml(sFile);

            // Loading reports a start with a maximum of 4, four steps and one completion.
            Assert.Equal("start4 step step step step completeTrue", String.Join(" ", aProgress));
            Assert.Equal("Site", pLoaded.Name);
            // The working directory is the file's folder with a trailing separator.
            Assert.Equal(Path.Combine(m_sDir, "New") + Path.DirectorySeparatorChar, pLoaded.WorkingDirectory);
            Assert.False(pLoaded.ProfilePropertyChanged);
            Assert.IsType<MIROLIX_Device_EmulatedRfid>(pLoaded.DeviceMgr.ReaderList[1]);
            MIROLIX_SyncProfile_TP pSync = pLoaded.Profiles[0];
            Assert.True(pSync.ActiveProcessExists);
            // A reader source is displayed by the reader's Name, "Virtual", found through its
            // DeviceId.
            Assert.Equal("Virtual", pSync.SyncProcessList[1].SourceDataSetDisplayName);
            Assert.Equal("Key", pLoaded.Profiles[1].LiveSessionList[0].KeySyncProcess.Name);
            Assert.True(pLoaded.getReaderAttachedToProcess(1));

            // Saved again, the loaded project gives the same file.
            string sAgain = Path.Combine(m_sDir, "again.tcproj");
            pLoaded.toXml(sAgain);
            // Identical text shows that loading and saving again loses and reorders nothing.
            Assert.Equal(File.ReadAllText(sFile), File.ReadAllText(sAgain));
        }

        [Fact]
        public void importAddsTheExportedProfilesAndReaders()
        {
            string sExport = Path.Combine(m_sDir, "site.tce");
            // XmlWriter.Create does not create folders, so the folder is made first.
            Directory.CreateDirectory(m_sDir);
            using (XmlWriter pWriter = XmlWriter.Create(sExport))
            {
                makeProject().exportProfileManager(pWriter);
            }

            MIROLIX_SyncProfileMgr_TP pTarget = new MIROLIX_SyncProfileMgr_TP();
            // The target already uses reader id 2, which collides with the incoming emulated
            // reader.
            pTarget.DeviceMgr.ReaderList.Add(new MIROLIX_Device_Rfid { DeviceId = 2, Name = "Own" });
            pTarget.Profiles.Add(new MIROLIX_SyncProfile_TP { Name = "Own" });
            XmlDocument pDoc = new XmlDocument();
            pDoc.Load(sExport);
            pTarget.importFromXml(pDoc.DocumentElement);

            // One own profile plus two imported, and one own reader plus two imported.
            Assert.Equal(3, pTarget.Profiles.Count);
            Assert.Equal(3, pTarget.DeviceMgr.ReaderList.Count);
            // Imported readers take ids not used here ("Own" has 2); the processes follow them.
            MIROLIX_Device_Rfid pVirtual = pTarget.DeviceMgr.ReaderList[2];
            Assert.NotEqual(2, pVirtual.DeviceId);
            Assert.Equal(pVirtual.DeviceId, pTarget.Profiles[1].SyncProcessList[1].DataSet_Source.DeviceId);
            Assert.Equal("Virtual", pTarget.Profiles[1].SyncProcessList[1].SourceDataSetDisplayName);
        }

        [Fact]
        public void validateSettingsNamesWhatIsMissing()
        {
            MIROLIX_SyncProcess_TP pProcess = new MIROLIX_SyncProcess_TP(null);
            // A new process fails on its source first; once a source is set, the destination is
            // reported next.
            Assert.Equal(eMIROLIX_ProcessValidation.ProcValidate_NoSource, pProcess.validateSettings());
            Assert.Contains("source", pProcess.getValidationErrorAsString(pProcess.validateSettings()));

            pProcess.DataSet_Source = textSet(m_sDir, "in.txt");
            Assert.Equal(eMIROLIX_ProcessValidation.ProcValidate_NoDestination, pProcess.validateSettings());

            MIROLIX_SyncProfileMgr_TP pMgr = makeProject();
            // Removing the emulated reader, id 2, leaves Reads pointing at a reader not in the
            // project, while Copy, file to file, stays valid.
            pMgr.DeviceMgr.ReaderList.RemoveAt(1);
            Assert.Equal(eMIROLIX_ProcessValidation.ProcValidate_ReaderNotInProject, pMgr.Profiles[0].SyncProcessList[1].validateSettings());
            Assert.Equal(eMIROLIX_ProcessValidation.ProcValidate_Valid, pMgr.Profiles[0].SyncProcessList[0].validateSettings());
        }

        [Fact]
        public void profileChangesRaiseCollectionChangedAndSetTheFlags()
        {
            MIROLIX_SyncProfileMgr_TP pMgr = makeProject();
            List<string> aEvents = new List<string>();
            // CollectionChanged reports each add and remove of a profile, with the profile as
            // Element.
            pMgr.CollectionChanged += (s, e) => aEvents.Add(e.Action + " " + ((MIROLIX_SyncProfile_TP)e.Element).Name);
            MIROLIX_SyncProfile_TP pNew = new MIROLIX_SyncProfile_TP { Name = "Third" };
            pMgr.Profiles.Add(pNew);
            pMgr.Profiles.Remove(pNew);
            Assert.Equal(new[] { "Add Third", "Remove Third" }, aEvents);

            // ListChanged carries the changed property's name; a change with no descriptor is
            // recorded as an empty string.
            pMgr.Profiles.ListChanged += (s, e) => aEvents.Add(e.PropertyDescriptor == null ? "" : e.PropertyDescriptor.Name);
            // Setting a process's source raises both DataSet_Source and a derived
            // ActiveProcessesNotRunning change through the profile list.
            pMgr.Profiles[0].SyncProcessList[0].DataSet_Source = new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = 1 };
            Assert.Contains("DataSet_Source", aEvents);
            Assert.Contains("ActiveProcessesNotRunning", aEvents);

            // A sync status sets only ProcessSyncStatusPropertyChanged, while a comment on a live
            // session's key process counts as a profile change.
            pMgr.ProfilePropertyChanged = false;
            pMgr.Profiles[0].SyncProcessList[0].LastSyncStatus = "OK";
            Assert.False(pMgr.ProfilePropertyChanged);
            Assert.True(pMgr.ProcessSyncStatusPropertyChanged);
            pMgr.Profiles[1].LiveSessionList[0].KeySyncProcess.SyncProcessComment = "edited";
            Assert.True(pMgr.ProfilePropertyChanged);
        }

        [Fact]
        public void postedRowsFollowTheUpdateType()
        {
            MIROLIX_DataSet pDest = textSet(m_sDir, "out.txt");
            // UpdateExisting on an empty destination finds no row with Id 1, so nothing is added.
            pDest.UpdateType = eMIROLIX_UpdateType.UpdateExisting;
            pDest.KeyField = "Id";
            DataTable pRows = new DataTable();
            pRows.Columns.Add("Id");
            pRows.Columns.Add("Qty");
            pRows.Rows.Add("1", "5");
            pDest.postRows(pRows);
            Assert.Equal(0, pDest.Data.Rows.Count);

            // The first post appends Id 1 with Qty 5; the second updates it to 7 and appends Id 2,
            // leaving two rows.
            pDest.UpdateType = eMIROLIX_UpdateType.UpdateExistingAppendIfNotFound;
            pDest.postRows(pRows);
            pRows.Rows[0]["Qty"] = "7";
            // A value with a comma and quotes has to survive saving to and loading from the text
            // file.
            pRows.Rows.Add("2", "a,\"b\"");
            pDest.postRows(pRows);
            pDest.save();

            MIROLIX_DataSet pRead = textSet(m_sDir, "out.txt");
            pRead.load();
            Assert.Equal(2, pRead.Data.Rows.Count);
            Assert.Equal("7", pRead.Data.Rows[0]["Qty"]);
            Assert.Equal("a,\"b\"", pRead.Data.Rows[1]["Qty"]);
        }
    }
}

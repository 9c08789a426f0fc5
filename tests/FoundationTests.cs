/*
 * xUnit tests for the application's foundation classes. They cover a save-and-load round trip of
 * the preferences, the pending-change flags, the instance manager's file, the licence manager's
 * registration code and OEM validation. xUnit makes a new instance for each test, so each test
 * gets its own temp folder, made in the constructor and deleted in Dispose. newPrefs points a
 * preferences object's system and project paths at that folder, so its files land there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using CS.OEM;
using MIROLIX.Data;
using MIROLIX.Helpers;
using MIROLIX.Lib;
using MIROLIX.TPConnect;
using Xunit;

namespace TPConnect.Tests
{
    public class FoundationTests : IDisposable
    {
        /// <summary>
        /// The trailing separator lets the tests join file names directly, as in m_sTemp +
        /// "a.tcproj".
        /// </summary>
        private readonly string m_sTemp = Path.Combine(Path.GetTempPath(), "tpc_foundation_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public FoundationTests()
        {
            Directory.CreateDirectory(m_sTemp);
        }

        public void Dispose()
        {
            // The recursive delete removes everything a test wrote, including the settings and
            // licence files.
            Directory.Delete(m_sTemp, true);
        }

        /// <summary>
        /// The main window's part: writes and reads its &lt;windowsettings&gt; element.
        /// </summary>
        private class WindowForm : Form, IPTS_XMLReader, IPTS_XMLWriter
        {
            /// <summary>
            /// Holds the width that toXML writes and that fromXML fills in again when the settings
            /// are read.
            /// </summary>
            public int SavedWidth;

            public void fromXML(XmlNode xmlSource)
            {
                // The -1 passed in is the fallback for a missing width attribute.
                SavedWidth = MIROLIX_XmlHelper.AttributeAsInt(xmlSource, TPC_AppPrefs.XML_ATTRIB_WIDTH, -1);
            }

            /// <summary>
            /// Writes one windowsettings element whose width attribute comes from SavedWidth.
            /// bAsExport is not used.
            /// </summary>
            public void toXML(XmlTextWriter xmlWriter, bool bAsExport)
            {
                xmlWriter.WriteStartElement(TPC_AppPrefs.XML_NODE_WINDOWSETTINGS);
                xmlWriter.WriteAttributeString(TPC_AppPrefs.XML_ATTRIB_WIDTH, SavedWidth.ToString());
                xmlWriter.WriteEndElement();
            }
        }

        private TPC_AppPrefs newPrefs(Form pMainForm)
        {
            TPC_AppPrefs pPrefs = new TPC_AppPrefs(pMainForm);
            pPrefs.AppSystemPath = m_sTemp;
            pPrefs.DefaultProjectsPath = m_sTemp;
            return pPrefs;
        }

        [Fact]
        public void prefsWriteTheSystemFileAndReadItBack()
        {
            using (WindowForm pForm = new WindowForm(), pForm2 = new WindowForm())
            {
                pForm.SavedWidth = 812;
                TPC_AppPrefs pPrefs = newPrefs(pForm);
                pPrefs.SyncServerPort = 5500;
                pPrefs.SyncServicePort = 5501;
                pPrefs.SyncServerLoggingLevel = eMIROLIX_SSLoggingLevel.DEBUG;
                pPrefs.SyncServiceLoggingLevel = eMIROLIX_SSLoggingLevel.SSLoggingLevel_Low;
                pPrefs.AcceptCommandMessages = false;
                pPrefs.insertRecentProjectToTop(new MIROLIX_Recent_Project(m_sTemp + "b.tcproj", "B"));
                pPrefs.insertRecentProjectToTop(new MIROLIX_Recent_Project(m_sTemp + "a.tcproj", "A"));
                MIROLIX_DataProviderFilterList pFilter = new MIROLIX_DataProviderFilterList();
                pFilter.DSNs.Add(new KeyValuePair<string, string>("2", "Stock ODBC"));
                pFilter.DataSets.Add(new KeyValuePair<string, string>("4", "Orders"));
                pPrefs.DataProviderFilters.Add(pFilter);
                pPrefs.toXml();

                // The file name comes from FMT_FILE_APPSETTINGS filled with the current version,
                // under the system path that newPrefs set.
                string sFile = m_sTemp + string.Format(TPC_AppPrefs.FMT_FILE_APPSETTINGS, pPrefs.CurrentVersion);
                Assert.True(File.Exists(sFile));

                TPC_AppPrefs pRead = newPrefs(pForm2);
                pRead.fromXml(sFile);
                Assert.Equal(5500, pRead.SyncServerPort);
                Assert.Equal(5501, pRead.SyncServicePort);
                Assert.Equal(eMIROLIX_SSLoggingLevel.DEBUG, pRead.SyncServerLoggingLevel);
                Assert.Equal(eMIROLIX_SSLoggingLevel.SSLoggingLevel_Low, pRead.SyncServiceLoggingLevel);
                Assert.False(pRead.AcceptCommandMessages);
                Assert.Equal(new[] { "A", "B" }, pRead.RecentProjects.ConvertAll(p => p.ProjectName));
                Assert.Equal(m_sTemp + "a.tcproj", pRead.LastOpenFileName);
                MIROLIX_DataProviderFilterList pReadFilter = Assert.Single(pRead.DataProviderFilters);
                Assert.Equal(pFilter.DSNs, pReadFilter.DSNs);
                Assert.Equal(pFilter.DataSets, pReadFilter.DataSets);
                Assert.Equal(812, pForm2.SavedWidth);
                // A freshly read preferences object must not count as modified.
                Assert.False(pRead.AppPrefsModified);
            }
        }

        [Fact]
        public void changingServerPortOrCommandMessagesSetsThePendingFlags()
        {
            // The null passes no main form; each half of this test starts from new preferences so
            // the flags do not carry over.
            TPC_AppPrefs pPrefs = newPrefs(null);
            pPrefs.SyncServerPort = 5600;
            Assert.True(pPrefs.PendingServerChanges);
            Assert.False(pPrefs.PendingServiceChanges);

            pPrefs = newPrefs(null);
            // Turning off command messages sets both the server flag and the service flag, while a
            // port change alone sets only the server flag.
            pPrefs.AcceptCommandMessages = false;
            Assert.True(pPrefs.PendingServerChanges);
            Assert.True(pPrefs.PendingServiceChanges);
        }

        [Fact]
        public void instanceMgrWritesAndReadsItsInstancesAndPicksTheMatchingOne()
        {
            // The instance file has no settable folder: it lives under the common application data
            // folder, so the test puts back what was there.
            string sRoot;
            using (OEM_Constants pOEM = new OEM_Constants())
            {
                sRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), pOEM.CompanyName_Short);
            }
            // Whether the root existed decides how the finally block restores the machine: delete
            // the whole root, put back the old file, or delete the file.
            bool bRootExisted = Directory.Exists(sRoot);
            TPC_InstanceMgr pMgr = new TPC_AppPrefs().InstanceMgr;
            string sFile = pMgr.DefaultAppSystemPath + TPC_InstanceMgr.FILE_INSTANCE;
            string sBackup = File.Exists(sFile) ? File.ReadAllText(sFile) : null;
            try
            {
                Directory.CreateDirectory(pMgr.DefaultAppSystemPath);
                // Seeds an entry for major version 9 with a different executing path, so the test
                // can check that toXml keeps entries it did not make.
                File.WriteAllText(sFile, "<instances><instance majorversion=\"9\" executingpath=\"elsewhere\" sysfilepath=\"" + m_sTemp + "sys9\"/></instances>");

                pMgr.toXml();
                XmlDocument pXmlDoc = new XmlDocument();
                pXmlDoc.Load(sFile);
                // Two entries means the current instance was added beside the seeded one and did
                // not replace it.
                Assert.Equal(2, pXmlDoc.DocumentElement.SelectNodes("instance").Count);

                TPC_InstanceMgr pRead = new TPC_AppPrefs().InstanceMgr;
                pRead.fromXml();
                pRead.CurrentMajorVersion = 9;
                pRead.AssemblyExecutingPath = "elsewhere";
                // With version 9 and the path "elsewhere", the seeded entry matches, and its
                // sysfilepath comes back with a separator added.
                Assert.Equal(m_sTemp + "sys9" + Path.DirectorySeparatorChar, pRead.getSystemInfoPath());
            }
            finally
            {
                if (!bRootExisted)
                    Directory.Delete(sRoot, true);
                else if (sBackup != null)
                    File.WriteAllText(sFile, sBackup);
                else
                    File.Delete(sFile);
            }
        }

        [Fact]
        public void licenceMgrKeepsAnEnteredCodeAndStaysUnlicensed()
        {
            MIROLIX_LicenseMgr_TPConnect pLicence = new MIROLIX_LicenseMgr_TPConnect();
            pLicence.XmlFilePath = m_sTemp;
            pLicence.XmlFilename = "registration_pc_3.tcs";
            List<string> aChanged = new List<string>();
            // Collects the name of every property-change notification so the test can check that
            // exactly one was raised.
            pLicence.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) { aChanged.Add(e.PropertyName); };
            pLicence.RegistrationCode = "ABCD-1234-EFGH";
            Assert.Equal(new[] { "RegistrationCode" }, aChanged);
            Assert.True(pLicence.DataChanged);
            pLicence.toXml();

            MIROLIX_LicenseMgr_TPConnect pRead = new MIROLIX_LicenseMgr_TPConnect();
            pRead.XmlFilePath = m_sTemp;
            pRead.XmlFilename = "registration_pc_3.tcs";
            pRead.fromXml();
            Assert.Equal("ABCD-1234-EFGH", pRead.RegistrationCode);
            // An entered code alone neither licenses the product nor turns on trial mode.
            Assert.False(pRead.Licensed_TPConnect);
            Assert.False(pRead.TrialMode);
        }

        [Fact]
        public void validateOEMIsFalseWithTheShippedResources()
        {
            TPC_AppPrefs pPrefs = newPrefs(null);
            Assert.False(pPrefs.ValidateOEM);
            // A failed validation is recorded in the event logger's log file as well as returned
            // as false.
            Assert.Contains("Error verifying system files", File.ReadAllText(pPrefs.EventLogger.LogFilenameWithPath));
        }
    }
}

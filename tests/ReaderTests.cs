/*
 * Starts RFID readers and checks that their tag reads reach a text file through a project's active
 * sync process. Each test gets its own temp folder, created in the constructor and deleted in
 * Dispose. makeProject wires a reader into a one-profile project whose process writes reads.txt
 * into that folder, and waitForReads polls the file. An frmRfidEmulator feeds the emulated reader,
 * and an external RfidReader.exe stub feeds the network reader. Two tests check that start fails
 * when nothing listens or no environment is set, and the last one checks the emulator's XML file
 * round trip.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.TracerPlus.IO;
using Xunit;

namespace TPConnect.Tests
{
    /// <summary>
    /// Readers started as frmReaderListStartStop starts them once its licence check has passed:
    /// initDataSetsForRead, the emulated environment, start().
    /// </summary>
    public class ReaderTests : IDisposable
    {
        /// <summary>
        /// The Guid in the name keeps repeated or parallel runs from sharing a folder.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "rd_" + Guid.NewGuid().ToString("N"));

        public ReaderTests()
        {
            Directory.CreateDirectory(m_sDir);
        }

        public void Dispose()
        {
            // The recursive delete also removes files the tests write, such as reads.txt and
            // site.xml.
            Directory.Delete(m_sDir, true);
        }

        /// <summary>
        /// A project with the reader and one profile whose active process reads it into reads.txt.
        /// </summary>
        private MIROLIX_SyncProfileMgr_TP makeProject(MIROLIX_Device_Rfid pReader)
        {
            MIROLIX_SyncProfileMgr_TP pMgr = new MIROLIX_SyncProfileMgr_TP();
            pMgr.DeviceMgr.ReaderList.Add(pReader);
            MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = "Reads" };
            // The source's DeviceId ties this process to the given reader, and the destination is
            // reads.txt in the test folder.
            pProfile.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null)
            {
                Name = "Tags",
                DataSet_Source = new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = pReader.DeviceId },
                DataSet_Dest = new MIROLIX_DataSet { Folder = m_sDir, FileName = "reads.txt" }
            });
            pMgr.Profiles.Add(pProfile);
            // Runs last, after the reader, profile and process are all in place.
            pMgr.initDataSetsForRead();
            return pMgr;
        }

        /// <summary>
        /// The destination's lines once it holds the header and two rows, or after 10 seconds.
        /// </summary>
        private string[] waitForReads()
        {
            string sFile = Path.Combine(m_sDir, "reads.txt");
            string[] aLines = new string[0];
            // Polls at most 100 times at 100 ms, about 10 s. It stops early once the header and
            // two rows (3 lines) are present.
            for (int i = 0; i < 100 && aLines.Length < 3; i++)
            {
                Thread.Sleep(100);
                try
                {
                    // Until the file exists, the lines from the previous poll are kept.
                    aLines = File.Exists(sFile) ? File.ReadAllLines(sFile) : aLines;
                }
                catch (IOException)
                {
                    // Being written.
                }
            }
            return aLines;
        }

        /// <summary>
        /// Gets a free port from the operating system and releases it at once, so nothing is
        /// listening on the returned port.
        /// </summary>
        private static int freePort()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            int nPort = ((IPEndPoint)pListener.LocalEndpoint).Port;
            pListener.Stop();
            return nPort;
        }

        [Fact]
        public void emulatedReaderWithTwoTagsFillsDestinationAndStops()
        {
            MIROLIX_Device_EmulatedRfid pReader = new MIROLIX_Device_EmulatedRfid { DeviceId = 1, Name = "Virtual" };
            MIROLIX_SyncProfileMgr_TP pMgr = makeProject(pReader);
            List<bool> aStartedStopped = new List<bool>();
            pMgr.DeviceMgr.DeviceStartedStopped += (s, bStarted) => aStartedStopped.Add(bStarted);
            using (frmRfidEmulator frmEmulator = new frmRfidEmulator())
            {
                pMgr.EmulatedEnvironment = frmEmulator;
                frmEmulator.addTag(1, "E200A");
                // Reader DeviceId is 1, so only the tags added under 1 are expected in the
                // destination. The tag added under 2 must not appear.
                frmEmulator.addTag(2, "OTHER");
                pReader.setEmulatedEnvironment(pMgr.EmulatedEnvironment);
                Assert.True(pReader.start());
                // A tag added after start must still be read; it gives the second row, E200B.
                frmEmulator.addTag(1, "E200B");

                string[] aLines = waitForReads();
                Assert.Equal(3, aLines.Length);
                Assert.StartsWith("E200A,Virtual,", aLines[1]);
                Assert.StartsWith("E200B,Virtual,", aLines[2]);

                // Stopping through the project must stop the reader and raise the event with
                // false.
                pMgr.stopAll();
                Assert.False(pReader.Started);
                Assert.Equal(new[] { true, false }, aStartedStopped);
            }
        }

        [Fact]
        public void networkReaderAgainstStubFillsDestinationAndStops()
        {
            string sStub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RfidReader.exe");
            // Under Mono the stub is run through the mono launcher with its path as the first
            // argument; otherwise it is started directly.
            bool bMono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo pInfo = new ProcessStartInfo(bMono ? "mono" : sStub, (bMono ? "\"" + sStub + "\" " : "") + "0 --lifetime 60 --id R1 TAG1 TAG2");
            pInfo.UseShellExecute = false;
            pInfo.RedirectStandardOutput = true;
            using (Process pStub = Process.Start(pInfo))
            {
                try
                {
                    // The stub's first output line ends in a colon and the port, so for example
                    // "...:5084" yields 5084.
                    string sListening = pStub.StandardOutput.ReadLine();
                    // ReaderID "R1" matches the stub's --id argument.
                    MIROLIX_Device_Rfid pReader = new MIROLIX_Device_Rfid { DeviceId = 1, Name = "Dock", HostName = "127.0.0.1", ReaderID = "R1" };
                    pReader.Port = int.Parse(sListening.Substring(sListening.LastIndexOf(':') + 1));
                    makeProject(pReader);

                    // LastLoginResult is passed as the assertion message, so it is shown if start
                    // fails.
                    Assert.True(pReader.start(), pReader.LastLoginResult);
                    Assert.True(pReader.InventoryInProgress);
                    // Reads reach the data sets through the test's SynchronizationContext, which
                    // need not keep their order.
                    string[] aLines = waitForReads();
                    Assert.Equal(3, aLines.Length);
                    // Sorts only the two rows after the header (index 1, count 2), so TAG1 comes
                    // before TAG2 whatever order the reads arrived in.
                    Array.Sort(aLines, 1, 2);
                    Assert.StartsWith("TAG1,Dock,", aLines[1]);
                    Assert.StartsWith("TAG2,Dock,", aLines[2]);

                    pReader.stop();
                    Assert.False(pReader.Started);
                    Assert.False(pReader.InventoryInProgress);
                }
                finally
                {
                    // The stub is killed only if it is still running, so it does not outlive a
                    // failed test within its 60 s lifetime.
                    if (!pStub.HasExited)
                    {
                        pStub.Kill();
                    }
                }
            }
        }

        [Fact]
        public void networkReaderStartFailsWithReasonWhenNothingListens()
        {
            int nPort = freePort();
            MIROLIX_Device_Rfid pReader = new MIROLIX_Device_Rfid { DeviceId = 1, Name = "Dock", HostName = "127.0.0.1", Port = nPort, ReaderID = "R1" };

            Assert.False(pReader.start());
            Assert.False(pReader.Started);
            // The failure reason must name the host and port it tried.
            Assert.Contains("Cannot reach 127.0.0.1:" + nPort, pReader.LastLoginResult);
        }

        [Fact]
        public void emulatedReaderWithoutEnvironmentDoesNotStart()
        {
            MIROLIX_Device_EmulatedRfid pReader = new MIROLIX_Device_EmulatedRfid { DeviceId = 1, Name = "Virtual" };
            pReader.setEmulatedEnvironment(null);

            Assert.False(pReader.start());
            Assert.False(pReader.Started);
        }

        [Fact]
        public void emulatorFileReadsBackAsWritten()
        {
            string sFile = Path.Combine(m_sDir, "site.xml");
            using (frmRfidEmulator frmEmulator = new frmRfidEmulator { Filename = sFile })
            {
                frmEmulator.addTag(1, "A");
                frmEmulator.addTag(2, "B");
                frmEmulator.addTag(1, "C");
                // Removing "A" leaves only "C" under 1.
                frmEmulator.removeTag(1, "A");
            }
            // The second emulator has no Filename and loads the file the first one wrote when it
            // was disposed at the end of its using block.
            using (frmRfidEmulator frmEmulator = new frmRfidEmulator())
            {
                frmEmulator.fromXml(sFile);
                Assert.Equal(new[] { "C" }, frmEmulator.getTagsInRange(1));
                Assert.Equal(new[] { "B" }, frmEmulator.getTagsInRange(2));
            }
        }
    }
}

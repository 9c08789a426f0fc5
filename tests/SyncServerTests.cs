/*
 * Runs the real sync server, MIROLIX_SyncMgr_TPC with its MIROLIX_SocketServer_TPC, on loopback.
 * It drives the server through MIROLIX_CS_Command, through frmCommandWindow, and through direct
 * sync calls. startServer builds a two-reader project, keeps the sync manager in m_pSyncMgr and
 * starts its server. Dispose then stops that server, disposes the emulator and deletes the temp
 * folder, so each test that calls startServer is cleaned up. waitFor polls for up to 5 s before
 * asserting, for counts that change on the server's own threads. The last test runs without a
 * server and checks text-file syncing for each update type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using CS_API;
using MIROLIX.Data;
using MIROLIX.Device.Rfid;
using MIROLIX.Net;
using MIROLIX.TPConnect;
using MIROLIX.TPConnect.ManagementStudio.src.core;
using MIROLIX.TracerPlus.IO;
using MIROLIX.TracerPlus.Session;
using TPConnect_SyncServer;
using Xunit;

namespace TPConnect.Tests
{
    public class SyncServerTests : IDisposable
    {
        /// <summary>
        /// Dispose checks that this folder exists first, since a test may never create it.
        /// </summary>
        private readonly string m_sDir = Path.Combine(Path.GetTempPath(), "ss_" + Guid.NewGuid().ToString("N"));
        private MIROLIX_SyncMgr_TPC m_pSyncMgr;

        public void Dispose()
        {
            if (m_pSyncMgr != null)
            {
                // The server is stopped before the emulator it reads from is disposed.
                m_pSyncMgr.TPConnectServer.stopServer();
                m_pSyncMgr.ProfileMgr.EmulatedEnvironment.Dispose();
            }
            if (Directory.Exists(m_sDir))
            {
                Directory.Delete(m_sDir, true);
            }
        }

        private static int freePort()
        {
            TcpListener pProbe = new TcpListener(IPAddress.Loopback, 0);
            pProbe.Start();
            int nPort = ((IPEndPoint)pProbe.LocalEndpoint).Port;
            pProbe.Stop();
            return nPort;
        }

        /// <summary>
        /// Polls up to 100 × 50 ms = 5 s, then asserts the condition once more, so a condition that
        /// never becomes true fails the test.
        /// </summary>
        private static void waitFor(Func<bool> pCondition)
        {
            for (int i = 0; i < 100 && !pCondition(); i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(pCondition());
        }

        /// <summary>
        /// A project with the readers "Dock" (1) and "Virtual" (2), each the source of an active
        /// process, and a Virtual Site Survey, under a sync manager with the (refusing) licence; its
        /// server on 127.0.0.1. This thread pumps no messages, so the server and the readers run
        /// without a synchronization context (the emulator's window would install one).
        /// </summary>
        private MIROLIX_SyncMgr_TPC startServer(int nPort)
        {
            MIROLIX_SyncProfileMgr_TP pProject = new MIROLIX_SyncProfileMgr_TP();
            // Dock points at a freed port where nothing listens, so it is never running.
            pProject.DeviceMgr.ReaderList.Add(new MIROLIX_Device_Rfid { DeviceId = 1, Name = "Dock", HostName = "127.0.0.1", Port = freePort(), ReaderID = "R1" });
            pProject.DeviceMgr.ReaderList.Add(new MIROLIX_Device_EmulatedRfid { DeviceId = 2, Name = "Virtual", HostName = "localhost", ReaderID = "R2", Comment = "gate" });
            MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = "Reads" };
            foreach (int nDeviceId in new[] { 1, 2 })
            {
                pProfile.SyncProcessList.Add(new MIROLIX_SyncProcess_TP(null) { Name = "Reads" + nDeviceId,
                    DataSet_Source = new MIROLIX_DataSet { DSNType = eMIROLIX_DSNType.DSN_Rfid, DeviceId = nDeviceId },
                    DataSet_Dest = new MIROLIX_DataSet { Folder = m_sDir, FileName = "reads" + nDeviceId + ".txt" } });
            }
            pProject.Profiles.Add(pProfile);
            pProject.EmulatedEnvironment = new frmRfidEmulator();
            // This runs after the emulator window is created, so no synchronization context stays
            // installed on this thread.
            SynchronizationContext.SetSynchronizationContext(null);

            m_pSyncMgr = new MIROLIX_SyncMgr_TPC();
            m_pSyncMgr.LicenseMgr = new MIROLIX_LicenseMgr_TPConnect();
            new MIROLIX_SyncMgr_TPC_Controller().addSyncMgr(m_pSyncMgr);
            pProject.SyncMgr = m_pSyncMgr;
            m_pSyncMgr.TPConnectServer.HostAddress = IPAddress.Loopback;
            m_pSyncMgr.TPConnectServer.HostPort = nPort;
            // A short read timeout, so reads on idle connections give up quickly.
            m_pSyncMgr.TPConnectServer.CommReadTimeout = 2;
            m_pSyncMgr.TPConnectServer.startServer();
            return m_pSyncMgr;
        }

        [Fact]
        public void commandApiWorksTheProjectsReadersAndTheStatusCounts()
        {
            MIROLIX_SocketServer_TPC pServer = startServer(freePort()).TPConnectServer;
            MIROLIX_SocketServer_Status pStatus = pServer.ServerStatus;
            Assert.Equal(eMIROLIX_ServerState.SyncServerState_Running, pStatus.ServerState);
            MIROLIX_Device_Rfid pDock = m_pSyncMgr.ProfileMgr.DeviceMgr.getReader(1);
            MIROLIX_Device_Rfid pVirtual = m_pSyncMgr.ProfileMgr.DeviceMgr.getReader(2);
            // started behind the licence check, as frmReaderListStartStop starts it after the check
            ((MIROLIX_Device_EmulatedRfid)pVirtual).setEmulatedEnvironment(m_pSyncMgr.ProfileMgr.EmulatedEnvironment);
            Assert.True(pVirtual.start());

            MIROLIX_CS_Command pCommand = new MIROLIX_CS_Command { Host = "127.0.0.1", Port = pServer.HostPort };
            // ServerVersion must hold the version this server reported during login.
            Assert.Equal("3.0.0.0", pCommand.getVersion());
            Assert.Equal("3.0.0.0", pCommand.ServerVersion);
            MIROLIX_CS_Command.MIROLIX_DeviceList pDevices = pCommand.getDeviceList();
            // Trim drops the trailing space left by an empty Comment. For example, "1 Dock "
            // becomes "1 Dock", while Virtual keeps its "gate".
            Assert.Equal("1 Dock, 2 Virtual gate", String.Join(", ", pDevices.DeviceList.Select(d => (d.DeviceId + " " + d.Name + " " + d.Comment).Trim())));
            Assert.True(pCommand.getDeviceStatus(2));
            // Dock was never started, so its status is false both by id and by name.
            Assert.False(pCommand.getDeviceStatus(1));
            Assert.True(pCommand.getDeviceStatusByName("Virtual"));
            Assert.False(pCommand.getDeviceStatusByName("Dock"));
            // The emulated reader's last login message is expected to be "Emulated".
            Assert.Equal("Emulated", pCommand.getDeviceLastLoginMessageByName("Virtual"));

            // the licence refuses: no start, by id or by name
            Assert.False(pCommand.startDevice(1, "test"));
            Assert.False(pCommand.startDeviceByName("Dock"));
            Assert.False(pDock.Started);

            // Stopping the running Virtual reader succeeds, and stopping it again by name still
            // reports true.
            Assert.True(pCommand.stopDevice(2));
            Assert.False(pVirtual.Started);
            Assert.True(pCommand.stopDeviceByName("Virtual"));
            // The last activity logged must be the stop of the Virtual reader.
            Assert.Equal("Virtual Reader stopped", m_pSyncMgr.SyncMgrController.Activities.Select(a => a.Name + " " + a.Result).Last());

            // a project with no readers answers an empty list
            m_pSyncMgr.ProfileMgr.DeviceMgr.ReaderList.Clear();
            // getDeviceList queries the project on each call, so clearing the list shows up
            // immediately.
            Assert.Equal(0, pCommand.getDeviceList().getCount());

            // 12 calls of login, request and logout; one raw client counted while connected
            waitFor(() => pStatus.ClientCount == 0);
            // The twelve calls are getVersion, two getDeviceList, two getDeviceStatus, three
            // by-name status and login-message queries, two starts and two stops: 12 × 3 = 36.
            Assert.Equal(36, pStatus.MessagesProcessed);
            Assert.True(pStatus.BytesIn > 0 && pStatus.BytesOut > 0);
            // This raw client sends nothing; it only has to connect to be counted.
            using (TcpClient pRaw = new TcpClient("127.0.0.1", pServer.HostPort))
            {
                waitFor(() => pStatus.ClientCount == 1);
                List<string> aChanged = new List<string>();
                // Subscribing after the counts have settled captures only the changes caused by
                // stopServer.
                pStatus.PropertyChanged += (s, e) => aChanged.Add(e.PropertyName);
                pServer.stopServer();
                Assert.Equal(eMIROLIX_ServerState.SyncServerState_Stopped, pStatus.ServerState);
                Assert.Contains("ServerState", aChanged);
                // Stopping the server must also drop the raw client, bringing the count back to 0.
                waitFor(() => pStatus.ClientCount == 0);
            }
            // With the server stopped, getVersion returns null.
            Assert.Null(pCommand.getVersion());
        }

        [Fact]
        public void loginIsRefusedWhenCommandMessagesAreOff()
        {
            MIROLIX_SyncMgr_TPC pSyncMgr = startServer(freePort());
            // Turning command messages off after the server has started makes login fail, so every
            // command call returns null.
            pSyncMgr.AcceptCommandMessages = false;
            MIROLIX_CS_Command pCommand = new MIROLIX_CS_Command { Host = "127.0.0.1", Port = pSyncMgr.TPConnectServer.HostPort };
            Assert.Null(pCommand.getVersion());
            Assert.Null(pCommand.getDeviceList());
        }

        [Fact]
        public void commandWindowGetsTheDeviceList()
        {
            // frmCommandWindow always talks to localhost:4403
            TcpListener pProbe = new TcpListener(IPAddress.Loopback, 4403);
            // Binding 4403 briefly makes the test fail here, before anything else, if another
            // process holds the port.
            pProbe.Start();
            pProbe.Stop();
            startServer(4403);

            using (frmCommandWindow frmCommand = new frmCommandWindow())
            {
                // The private click handler is invoked through reflection with a null sender, as a
                // button click would be.
                typeof(frmCommandWindow).GetMethod("btnSend_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frmCommand, new object[] { null, EventArgs.Empty });
                string sResponse = frmCommand.Controls["txtResponse"].Text;
                Assert.StartsWith("<DeviceListResponse>", sResponse);
                Assert.Contains("name=\"Dock\"", sResponse);
                Assert.Contains("name=\"Virtual\"", sResponse);
            }
        }

        [Fact]
        public void textProcessSyncsByEachUpdateTypeAndDeletesTheSource()
        {
            string sSource = Path.Combine(m_sDir, "in.txt");
            string sDest = Path.Combine(m_sDir, "out.txt");
            MIROLIX_SyncMgr_TPC pSyncMgr = new MIROLIX_SyncMgr_TPC();
            MIROLIX_SyncMgr_TPC_Controller pController = new MIROLIX_SyncMgr_TPC_Controller();
            pController.addSyncMgr(pSyncMgr);
            MIROLIX_SyncProfile_TP pProfile = new MIROLIX_SyncProfile_TP { Name = "Stock" };
            // KeyField "Id" is what the update types match rows on.
            MIROLIX_DataSet pDestSet = new MIROLIX_DataSet { Folder = m_sDir, FileName = "out.txt", KeyField = "Id" };
            MIROLIX_SyncProcess_TP pProcess = new MIROLIX_SyncProcess_TP(null) { Name = "Copy",
                DataSet_Source = new MIROLIX_DataSet { Folder = m_sDir, FileName = "in.txt" }, DataSet_Dest = pDestSet };
            pProfile.SyncProcessList.Add(pProcess);
            Directory.CreateDirectory(m_sDir);

            // The source rows 1,5 and 3,7 meet the destination rows 1,0 and 2,0. Append adds both
            // source rows. Update changes only id 1 to 5 and skips id 3, which is not found.
            // Update-or-append changes id 1 and appends id 3.
            Dictionary<eMIROLIX_UpdateType, string> aExpected = new Dictionary<eMIROLIX_UpdateType, string>
            {
                { eMIROLIX_UpdateType.AppendToExisting, "Id,Qty 1,0 2,0 1,5 3,7" },
                { eMIROLIX_UpdateType.UpdateExisting, "Id,Qty 1,5 2,0" },
                { eMIROLIX_UpdateType.UpdateExistingAppendIfNotFound, "Id,Qty 1,5 2,0 3,7" },
            };
            foreach (KeyValuePair<eMIROLIX_UpdateType, string> pCase in aExpected)
            {
                File.WriteAllLines(sSource, new[] { "Id,Qty", "1,5", "3,7" });
                File.WriteAllLines(sDest, new[] { "Id,Qty", "1,0", "2,0" });
                pDestSet.UpdateType = pCase.Key;
                pSyncMgr.doSyncProfile_ServerInitiated(pProfile, true);
                Assert.Equal(pCase.Value, String.Join(" ", File.ReadAllLines(sDest)));
                // While DeleteSourceAfterTransfer is false, the source file is left exactly as
                // written.
                Assert.Equal("Id,Qty 1,5 3,7", String.Join(" ", File.ReadAllLines(sSource)));
            }
            // The last sync moved the two source rows.
            Assert.Equal("Success. 2 row(s) transferred.", pProcess.LastSyncStatus);

            pProcess.DeleteSourceAfterTransfer = true;
            Assert.True(pSyncMgr.doSyncProcess_ServerInitiated(pProcess, pProfile));
            // With deletion on, the source keeps only its header line after the transfer.
            Assert.Equal("Id,Qty", String.Join(" ", File.ReadAllLines(sSource)));
            Assert.Equal("Id,Qty 1,5 2,0 3,7", String.Join(" ", File.ReadAllLines(sDest)));

            // a process that fails its check moves nothing and says why
            pDestSet.KeyField = "";
            Assert.False(pSyncMgr.doSyncProcess_ServerInitiated(pProcess, pProfile));
            Assert.StartsWith("Error. ", pProcess.LastSyncStatus);
            // There is one activity per sync call: three profile syncs and two process syncs make
            // 5.
            Assert.Equal(5, pController.Activities.Count);
            // Each activity records the profile name as Name and the process name as Process.
            Assert.Equal("Stock Copy", pController.Activities[4].Name + " " + pController.Activities[4].Process);
        }
    }
}

/*
 * Exercises the message layer end to end over loopback sockets. Two MIROLIX_SocketClient wrappers
 * sit on the two ends of one TCP connection: one sends messages built with createMessage, and the
 * other reads them back with getNextMessageFromStream to check that each arrives as its own type
 * with its fields. A second test plays the server by hand against MIROLIX_CS_Command, to see that
 * a refused login ends the connection. A third runs MIROLIX_CS_Command against the TestServer
 * subclass of MIROLIX_SocketServer and checks the status counters it keeps. Every round trip
 * follows the same order, as the send helper does: createMessage, then sendData, then a read on
 * the other side.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using CS_API;
using MIROLIX.IO;
using MIROLIX.Net;
using MIROLIX.TracerPlus.IO;
using Xunit;

namespace TPConnect.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void eachMessageComesBackAsItsOwnClassWithItsFields()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            using (TcpClient pOut = new TcpClient())
            {
                pOut.Connect(IPAddress.Loopback, ((IPEndPoint)pListener.LocalEndpoint).Port);
                using (TcpClient pIn = pListener.AcceptTcpClient())
                {
                    // Stopping the listener refuses new connections but leaves the accepted pair
                    // open for the rest of the test.
                    pListener.Stop();
                    // as the command clients set it: 10 ms must not cut a reply that takes longer
                    pIn.ReceiveTimeout = 10;
                    MIROLIX_SocketClient pSender = new MIROLIX_SocketClient(pOut);
                    MIROLIX_SocketClient pReceiver = new MIROLIX_SocketClient(pIn);

                    TPC_Msg_LoginRequest pLogin = new TPC_Msg_LoginRequest(pSender);
                    pLogin.DeviceManuf = "Command"; pLogin.DeviceID = "cmd"; pLogin.DeviceScreenWidth = 320; pLogin.LiveMode = true;
                    pLogin.createMessage();
                    // The send fires 300 ms later, so the receiver is already blocked on a socket
                    // whose ReceiveTimeout is 10 ms. The round trip passes only if the read keeps
                    // waiting past that timeout.
                    Task.Delay(300).ContinueWith(t => pSender.sendData(pLogin));
                    TPC_Msg_LoginRequest pLoginBack = Assert.IsType<TPC_Msg_LoginRequest>(pReceiver.getNextMessageFromStream());
                    // KeepAliveRequest is never set here, so the expected false is the value it
                    // must arrive with.
                    Assert.Equal(new object[] { "Command", "cmd", 320, true, false },
                        new object[] { pLoginBack.DeviceManuf, pLoginBack.DeviceID, pLoginBack.DeviceScreenWidth, pLoginBack.LiveMode, pLoginBack.KeepAliveRequest });

                    TPC_Msg_LoginResponse pResp = send<TPC_Msg_LoginResponse>(pSender, pReceiver, new TPC_Msg_LoginResponse(pSender) { Approved = true, ServerVersion = "3.0.0" });
                    Assert.True(pResp.Approved);
                    Assert.Equal("3.0.0", pResp.ServerVersion);

                    // The device name carries <, >, & and double quotes, so the round trip checks
                    // that these characters come back unchanged.
                    TPC_Msg_CommandRequest pCmd = send<TPC_Msg_CommandRequest>(pSender, pReceiver, new TPC_Msg_CommandRequest(pSender)
                        { CommandType = eTPC_CommandRequestType.StartDevice, ReaderId = -1, DeviceName = "Dock <1> & \"2\"", StartDescription = "shift A" });
                    Assert.Equal(eTPC_CommandRequestType.StartDevice, pCmd.CommandType);
                    Assert.Equal(-1, pCmd.ReaderId);
                    Assert.Equal("Dock <1> & \"2\"", pCmd.DeviceName);
                    Assert.Equal("shift A", pCmd.StartDescription);
                    // A request built with eCmdDeviceList is expected to read back as
                    // RequestDeviceList.
                    Assert.Equal(eTPC_CommandRequestType.RequestDeviceList, send<TPC_Msg_CommandRequest>(pSender, pReceiver,
                        new TPC_Msg_CommandRequest(pSender) { CommandType = eTPC_CommandRequestType.eCmdDeviceList }).CommandType);

                    Assert.Equal("3.0.0", send<TPC_Msg_CommandResponse_Version>(pSender, pReceiver, new TPC_Msg_CommandResponse_Version(pSender) { Version = "3.0.0" }).Version);
                    Assert.True(send<TPC_Msg_CommandResponse_StartStopDevice>(pSender, pReceiver, new TPC_Msg_CommandResponse_StartStopDevice(pSender) { Success = true }).Success);
                    Assert.True(send<TPC_Msg_CommandResponse_DeviceStatus>(pSender, pReceiver, new TPC_Msg_CommandResponse_DeviceStatus(pSender) { Running = true }).Running);
                    Assert.Equal("Login OK", send<TPC_Msg_CommandResponse_DeviceLastLoginMsg>(pSender, pReceiver, new TPC_Msg_CommandResponse_DeviceLastLoginMsg(pSender) { Message = "Login OK" }).Message);
                    // Logout carries no fields, so only its type is checked, by the IsType inside
                    // send.
                    send<TPC_Msg_Logout>(pSender, pReceiver, new TPC_Msg_Logout(pSender));

                    TPC_Msg_CommandResponse_DeviceList pList = new TPC_Msg_CommandResponse_DeviceList(pSender);
                    pList.DeviceList.Add(new MIROLIX_Device_IP { DeviceId = 7, Name = "Dock 1", DeviceType = "Network", HostName = "reader1", Port = 5084, Comment = "north" });
                    // The second device sets only id and name, so the list also covers entries
                    // whose other fields are left unset.
                    pList.DeviceList.Add(new MIROLIX_Device_IP { DeviceId = 8, Name = "Dock 2" });
                    TPC_Msg_CommandResponse_DeviceList pListBack = send<TPC_Msg_CommandResponse_DeviceList>(pSender, pReceiver, pList);
                    // The raw text on the sending and receiving sides must match exactly, not just
                    // the parsed fields.
                    Assert.Equal(pList.getRawMessageAsString(), pListBack.getRawMessageAsString());
                    Assert.Equal(2, pListBack.DeviceList.Count);
                    MIROLIX_Device_IP pDev = pListBack.DeviceList[0];
                    Assert.Equal(new object[] { 7, "Dock 1", "Network", "reader1", 5084, "north" },
                        new object[] { pDev.DeviceId, pDev.Name, pDev.DeviceType, pDev.HostName, pDev.Port, pDev.Comment });

                    // nothing within the server's read timeout: null, not a hang
                    pReceiver.SocketServer = new MIROLIX_SocketServer(false) { CommReadTimeout = 1 };
                    Stopwatch pWatch = Stopwatch.StartNew();
                    Assert.Null(pReceiver.getNextMessageFromStream());
                    // The 900 ms lower bound means the test treats CommReadTimeout = 1 as one
                    // second. The 5000 ms upper bound turns a read that hangs into a failure.
                    Assert.InRange(pWatch.ElapsedMilliseconds, 900, 5000);
                }
            }
        }

        [Fact]
        public void aRefusedLoginClosesTheConnection()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            MIROLIX_CS_Command pCommand = new MIROLIX_CS_Command();
            pCommand.Host = "127.0.0.1";
            pCommand.Port = ((IPEndPoint)pListener.LocalEndpoint).Port;
            // getVersion blocks through its login, so it runs on a pool thread while this thread
            // accepts the connection and answers as the server.
            Task<string> pVersion = Task.Run(() => pCommand.getVersion());
            using (TcpClient pIn = pListener.AcceptTcpClient())
            {
                pListener.Stop();
                MIROLIX_SocketClient pServerSide = new MIROLIX_SocketClient(pIn);
                // The first message MIROLIX_CS_Command sends is expected to be its login request.
                Assert.IsType<TPC_Msg_LoginRequest>(pServerSide.getNextMessageFromStream());
                TPC_Msg_LoginResponse pRefusal = new TPC_Msg_LoginResponse(pServerSide) { Approved = false };
                pRefusal.createMessage();
                Assert.True(pServerSide.sendData(pRefusal));
                // Result blocks until getVersion returns, and a refused login must make it return
                // null.
                Assert.Null(pVersion.Result);
                pIn.ReceiveTimeout = 5000;
                // A Read that returns 0 means the client closed its end. The 5 s ReceiveTimeout
                // turns a connection left open into an exception instead of a hang.
                Assert.Equal(0, pIn.GetStream().Read(new byte[1], 0, 1));
            }
        }

        /// <summary>
        /// Builds the message's wire form, sends it, and reads the receiver's next message. The
        /// test fails unless sendData returns true and the message read back is exactly of type T,
        /// which callers then use for their field checks.
        /// </summary>
        private static T send<T>(MIROLIX_SocketClient pSender, MIROLIX_SocketClient pReceiver, TPC_Msg_Base pMessage) where T : TPC_Msg_Base
        {
            pMessage.createMessage();
            Assert.True(pSender.sendData(pMessage));
            return Assert.IsType<T>(pReceiver.getNextMessageFromStream());
        }

        /// <summary>
        /// A tiny server on the base loop: one device "Dock 1" (id 7), running.
        /// </summary>
        private class TestServer : MIROLIX_SocketServer
        {
            public TestServer() : base(false) { }

            /// <summary>
            /// Accepts connections until the listener is stopped and hands each one to serveClient
            /// on its own task. Stopping the listener makes AcceptTcpClient throw SocketException
            /// or ObjectDisposedException, and both end the loop without failing the test.
            /// </summary>
            public void serve(TcpListener pListener)
            {
                try
                {
                    while (true)
                    {
                        TcpClient pClient = pListener.AcceptTcpClient();
                        Task.Run(() => serveClient(new MIROLIX_SocketClient(pClient)));
                    }
                }
                catch (SocketException) { }
                catch (ObjectDisposedException) { }
            }

            /// <summary>
            /// Approves a login only when DeviceManuf is "Command". A message that is neither a
            /// login nor a command request gets null, and so does any command type the switch does
            /// not handle.
            /// </summary>
            protected override TPC_Msg_Base processMessage(MIROLIX_SocketClient pClient, TPC_Msg_Base pRequest)
            {
                if (pRequest is TPC_Msg_LoginRequest)
                    return new TPC_Msg_LoginResponse(pClient) { Approved = ((TPC_Msg_LoginRequest)pRequest).DeviceManuf == "Command", ServerVersion = "3.0.0" };
                TPC_Msg_CommandRequest pCmd = pRequest as TPC_Msg_CommandRequest;
                if (pCmd == null)
                    return null;
                switch (pCmd.CommandType)
                {
                    case eTPC_CommandRequestType.RequestVersion:
                        return new TPC_Msg_CommandResponse_Version(pClient) { Version = "3.0.0" };
                    case eTPC_CommandRequestType.RequestDeviceList:
                        TPC_Msg_CommandResponse_DeviceList pList = new TPC_Msg_CommandResponse_DeviceList(pClient);
                        pList.DeviceList.Add(new MIROLIX_Device_IP { DeviceId = 7, Name = "Dock 1" });
                        return pList;
                    case eTPC_CommandRequestType.RequestDeviceStatus:
                        // ReaderId -1 selects the lookup by name. For example, "Dock 1" gives true
                        // and "Dock 2" gives false; by id, only 7 gives true.
                        return new TPC_Msg_CommandResponse_DeviceStatus(pClient) { Running = pCmd.ReaderId == -1 ? pCmd.DeviceName == "Dock 1" : pCmd.ReaderId == 7 };
                    default:
                        return null;
                }
            }
        }

        [Fact]
        public void baseServerLoopAnswersTheCommandApiAndKeepsTheCounts()
        {
            TcpListener pListener = new TcpListener(IPAddress.Loopback, 0);
            pListener.Start();
            TestServer pServer = new TestServer();
            // startServer provides the server state checked at the end, while connections arrive
            // through serve on the background thread.
            pServer.startServer();
            // IsBackground keeps a serve loop that never returns from holding the test process
            // open.
            Thread pServing = new Thread(() => pServer.serve(pListener)) { IsBackground = true };
            pServing.Start();
            try
            {
                MIROLIX_CS_Command pCommand = new MIROLIX_CS_Command();
                pCommand.Host = "127.0.0.1";
                pCommand.Port = ((IPEndPoint)pListener.LocalEndpoint).Port;

                Assert.Equal("3.0.0", pCommand.getVersion());
                Assert.Equal("3.0.0", pCommand.ServerVersion);
                MIROLIX_CS_Command.MIROLIX_DeviceList pDevices = pCommand.getDeviceList();
                Assert.Equal("Dock 1", pDevices.getDeviceAtIndex(0).Name);
                Assert.True(pCommand.getDeviceStatus(7));
                Assert.True(pCommand.getDeviceStatusByName("Dock 1"));
                Assert.False(pCommand.getDeviceStatusByName("Dock 2"));
            }
            finally
            {
                // Stopping the listener ends serve's accept loop; Join then waits up to 5 s for
                // the thread to finish.
                pListener.Stop();
                pServing.Join(5000);
            }

            MIROLIX_SocketServer_Status pStatus = pServer.ServerStatus;
            // Client tasks may still be finishing, so this waits up to 100 × 50 ms = 5 s for
            // ClientCount to fall to 0.
            for (int i = 0; i < 100 && pStatus.ClientCount > 0; i++)
                Thread.Sleep(50);
            Assert.Equal(eMIROLIX_ServerState.SyncServerState_Running, pStatus.ServerState);
            Assert.Equal(0, pStatus.ClientCount);
            // There are five command calls above (getVersion, getDeviceList, getDeviceStatus and
            // two getDeviceStatusByName), and each sends three messages: 5 × 3 = 15.
            Assert.Equal(5 * 3, pStatus.MessagesProcessed);   // login, request, logout per call
            Assert.True(pStatus.BytesIn > 0 && pStatus.BytesOut > 0);
        }
    }
}

/*
 * Hosts a TCP listener for the sync protocol, admits only command clients and answers their
 * questions about the readers of one project. startServer opens the listener and starts a
 * background accept loop. Each accepted connection gets its own thread, which runs the base
 * class's serveClient and keeps the client in a shared list until that returns, so stopServer can
 * disconnect the open clients. A login sets the client's CommandClient flag, and command requests
 * are answered only for flagged clients while commands are accepted. Reader work other than
 * listing is sent with _invoke to the context captured at start, and starts must first pass the
 * licence and configuration checks in _startReader.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

using MIROLIX.Device.Rfid;
using MIROLIX.Helpers;
using MIROLIX.Net;
using MIROLIX.TPConnect;
using MIROLIX.TracerPlus.IO;

namespace TPConnect_SyncServer
{
    /// <summary>
    /// The sync server: listens on HostAddress:HostPort on a worker thread and serves each client
    /// on its own thread (MIROLIX_SocketServer.serveClient). It answers command clients (login
    /// with DeviceManuf "Command", approved while AcceptCommandMessages is on) about the readers of
    /// its project: version, device list, start, stop, status and last login message. Readers are
    /// started and stopped on the thread that started the server (the UI's), as the reader list
    /// window does; a start asks the licence first.
    /// </summary>
    public class MIROLIX_SocketServer_TPC : MIROLIX_SocketServer
    {
        #region Const/Static Fields
        /// <summary>
        /// A login is approved only when its DeviceManuf equals this exactly (the comparison is
        /// case-sensitive) and AcceptCommandMessages is on.
        /// </summary>
        public const string STR_COMMAND_CLIENT_MANUF = "Command";
        /// <summary>
        /// Used as the reader's DeviceStartedDescription when a start command carries no
        /// description.
        /// </summary>
        private const string STR_COMMAND_START_DESCRIPTION = "Command client";
        #endregion

        #region Private Fields
        /// <summary>
        /// Any binds every local interface; if this is later set to null, startServer also falls
        /// back to Any.
        /// </summary>
        private IPAddress m_pHostAddress = IPAddress.Any;
        /// <summary>
        /// Zero lets the system choose a free port; the end point it chose appears in the start log
        /// message.
        /// </summary>
        private int m_nHostPort = 0;
        private MIROLIX_EventLogger m_pEventLogger = null;
        private bool m_bEncryptData = false;
        /// <summary>
        /// Read on every login and on every command request, so turning it off refuses new logins
        /// and also stops commands from clients approved earlier.
        /// </summary>
        private bool m_bAcceptCommandMessages = true;
        private bool m_bTrialMode = false;
        private string m_sName = "";
        private MIROLIX_SyncProfileMgr_TP m_pProfileMgr = null;
        private MIROLIX_LicenseMgr_TPConnect m_pLicenseMgr = null;

        /// <summary>
        /// Non-null exactly while the server runs; startServer uses it to ignore a second start,
        /// and stopServer clears it.
        /// </summary>
        private TcpListener m_pListener = null;
        private Thread m_pListenThread = null;
        /// <summary>
        /// Holds each client from accept until serveClient returns; every access holds m_pLock,
        /// because the accept and serve threads both change the list.
        /// </summary>
        private readonly List<MIROLIX_SocketClient> m_aClients = new List<MIROLIX_SocketClient>();
        /// <summary>
        /// Guards the listener, the listen thread and the client list across the UI, accept and
        /// serve threads.
        /// </summary>
        private readonly object m_pLock = new object();
        #endregion

        #region Constructor
        /// <summary>
        /// Opens nothing; set the host and port, then startServer.
        /// </summary>
        public MIROLIX_SocketServer_TPC() : base(false)
        {
        }
        #endregion

        #region Properties
        public IPAddress HostAddress
        {
            get { return m_pHostAddress; }
            set { m_pHostAddress = value; }
        }

        public int HostPort
        {
            get { return m_nHostPort; }
            set { m_nHostPort = value; }
        }

        public MIROLIX_EventLogger EventLogger
        {
            get { return m_pEventLogger; }
            set { m_pEventLogger = value; }
        }

        public bool EncryptData
        {
            get { return m_bEncryptData; }
            set { m_bEncryptData = value; }
        }

        /// <summary>
        /// Whether command clients are let in.
        /// </summary>
        public bool AcceptCommandMessages
        {
            get { return m_bAcceptCommandMessages; }
            set { m_bAcceptCommandMessages = value; }
        }

        public bool TrialMode
        {
            get { return m_bTrialMode; }
            set { m_bTrialMode = value; }
        }

        public string Name
        {
            get { return m_sName; }
            set { m_sName = value; }
        }

        /// <summary>
        /// The project whose readers the commands work on.
        /// </summary>
        public MIROLIX_SyncProfileMgr_TP ProfileMgr
        {
            get { return m_pProfileMgr; }
            set { m_pProfileMgr = value; }
        }

        public MIROLIX_LicenseMgr_TPConnect LicenseMgr
        {
            get { return m_pLicenseMgr; }
            set { m_pLicenseMgr = value; }
        }

        /// <summary>
        /// The application's version, sent with each login response and for RequestVersion.
        /// </summary>
        public string ServerVersion
        {
            // Taken from the executing assembly's version and read anew on each call.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Opens the listener (throws when the port cannot be had) and starts accepting clients.
        /// The status then raises its changes on the calling thread's context, the one its
        /// bindings belong to.
        /// </summary>
        public override void startServer()
        {
            string sEndPoint;
            lock (m_pLock)
            {
                // A second call while the server runs does nothing, so the listener and its thread
                // are created only once.
                if (m_pListener != null)
                {
                    return;
                }
                // Captured only when the caller has a context, such as the UI thread; otherwise
                // any earlier context is kept, and _invoke runs actions directly when none was
                // ever set.
                if (SynchronizationContext.Current != null)
                {
                    ServerStatus.SyncContext = SynchronizationContext.Current;
                }
                TcpListener pListener = new TcpListener(m_pHostAddress ?? IPAddress.Any, m_nHostPort);
                // Start throws when the port is taken; the field is set only after this, so a
                // failed start leaves the server stopped and ready for another try.
                pListener.Start();
                m_pListener = pListener;
                // The listener is passed in rather than read from the field, so the loop keeps its
                // own listener even after stopServer clears the field.
                m_pListenThread = new Thread(delegate() { _listen(pListener); });
                // Background, so a running accept loop does not keep the process alive.
                m_pListenThread.IsBackground = true;
                m_pListenThread.Name = "Sync server " + m_nHostPort;
                m_pListenThread.Start();
                // Read while the listener is known to be open; with port 0 this shows the port
                // that was actually bound.
                sEndPoint = pListener.LocalEndpoint.ToString();
            }
            // Called outside the lock, once the listener is already accepting.
            base.startServer();
            _logMessage("Sync server started on " + sEndPoint + ".");
        }

        /// <summary>
        /// Closes the listener and the open connections.
        /// </summary>
        public override void stopServer()
        {
            TcpListener pListener;
            Thread pListenThread;
            lock (m_pLock)
            {
                // The fields are swapped out under the lock, so a later startServer can open a new
                // listener straight away.
                pListener = m_pListener;
                pListenThread = m_pListenThread;
                m_pListener = null;
                m_pListenThread = null;
                // Clients are only disconnected here; each one is removed from the list by its own
                // serve thread, in the finally block of _serve.
                foreach (MIROLIX_SocketClient pClient in m_aClients)
                {
                    pClient.disconnect();
                }
            }
            // The stop is logged and the thread joined only when a server was actually running;
            // base.stopServer runs either way.
            if (pListener != null)
            {
                // Stopping the listener makes the blocked AcceptTcpClient throw, which ends the
                // loop in _listen; Join then waits up to 5 seconds for that thread.
                pListener.Stop();
                pListenThread.Join(5000);
                _logMessage("Sync server stopped.");
            }
            base.stopServer();
        }
        #endregion

        #region Protected Methods
        protected override TPC_Msg_Base processMessage(MIROLIX_SocketClient pClient, TPC_Msg_Base pRequest)
        {
            // Null when the connection is not of the TPC type; such a client cannot be flagged, so
            // its commands are never answered.
            MIROLIX_SocketClient_TPC pClientTPC = pClient as MIROLIX_SocketClient_TPC;

            TPC_Msg_LoginRequest pLogin = pRequest as TPC_Msg_LoginRequest;
            if (pLogin != null)
            {
                // Example: with AcceptCommandMessages on, a DeviceManuf of "Command" is approved
                // and "command" is refused.
                bool bApproved = m_bAcceptCommandMessages && pLogin.DeviceManuf == STR_COMMAND_CLIENT_MANUF;
                if (pClientTPC != null)
                {
                    pClientTPC.CommandClient = bApproved;
                }
                if (!bApproved)
                {
                    _logMessage("Login of " + pLogin.DeviceManuf + " " + pLogin.DeviceID + " refused.");
                }
                // A response is sent on refusal too, carrying Approved false and the server
                // version.
                TPC_Msg_LoginResponse pResponse = new TPC_Msg_LoginResponse(pClient);
                pResponse.Approved = bApproved;
                pResponse.ServerVersion = ServerVersion;
                return pResponse;
            }

            TPC_Msg_CommandRequest pCommand = pRequest as TPC_Msg_CommandRequest;
            // The setting is checked again here, not only at login, so turning it off cuts off
            // clients that were approved earlier.
            if (pCommand != null && pClientTPC != null && pClientTPC.CommandClient && m_bAcceptCommandMessages)
            {
                return _processCommand(pClient, pCommand);
            }
            // Null is returned for any other message type and for commands that fail the check
            // above.
            return null;
        }
        #endregion

        #region Private Methods
        private void _listen(TcpListener pListener)
        {
            try
            {
                while (true)
                {
                    // Blocks until a client connects; stopping the listener ends the wait with one
                    // of the exceptions caught below, which ends the loop.
                    MIROLIX_SocketClient_TPC pClient = new MIROLIX_SocketClient_TPC(pListener.AcceptTcpClient());
                    lock (m_pLock)
                    {
                        // The client is added before its thread starts, so stopServer can
                        // disconnect it from that moment on.
                        m_aClients.Add(pClient);
                    }
                    // One background thread per client, so a slow client does not hold up the
                    // accept loop.
                    Thread pServeThread = new Thread(delegate() { _serve(pClient); });
                    pServeThread.IsBackground = true;
                    pServeThread.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }

        private void _serve(MIROLIX_SocketClient_TPC pClient)
        {
            try
            {
                serveClient(pClient);
            }
            finally
            {
                // In finally, so the client leaves the list even when serveClient throws.
                lock (m_pLock)
                {
                    m_aClients.Remove(pClient);
                }
            }
        }

        private TPC_Msg_Base _processCommand(MIROLIX_SocketClient pClient, TPC_Msg_CommandRequest pCommand)
        {
            // Command types not listed here fall through to return null.
            switch (pCommand.CommandType)
            {
                case eTPC_CommandRequestType.RequestVersion:
                    {
                        TPC_Msg_CommandResponse_Version pResponse = new TPC_Msg_CommandResponse_Version(pClient);
                        pResponse.Version = ServerVersion;
                        return pResponse;
                    }
                case eTPC_CommandRequestType.RequestDeviceList:
                    {
                        // Read here, not on the UI thread: the Send Command window waits for this
                        // reply on the UI thread.
                        TPC_Msg_CommandResponse_DeviceList pResponse = new TPC_Msg_CommandResponse_DeviceList(pClient);
                        // Without a project, the device list is sent empty.
                        if (m_pProfileMgr != null)
                        {
                            foreach (MIROLIX_Device_Rfid pReader in m_pProfileMgr.DeviceMgr.ReaderList)
                            {
                                pResponse.DeviceList.Add(pReader);
                            }
                        }
                        return pResponse;
                    }
                case eTPC_CommandRequestType.StartDevice:
                    {
                        TPC_Msg_CommandResponse_StartStopDevice pResponse = new TPC_Msg_CommandResponse_StartStopDevice(pClient);
                        // The reader is looked up and started on the captured context; Send waits,
                        // so Success is set before the response is returned.
                        _invoke(delegate { pResponse.Success = _startReader(_findReader(pCommand), pCommand.StartDescription); });
                        return pResponse;
                    }
                case eTPC_CommandRequestType.StopDevice:
                    {
                        TPC_Msg_CommandResponse_StartStopDevice pResponse = new TPC_Msg_CommandResponse_StartStopDevice(pClient);
                        _invoke(delegate
                        {
                            // A reader that is not found leaves Success as the response was
                            // created.
                            MIROLIX_Device_Rfid pReader = _findReader(pCommand);
                            if (pReader != null)
                            {
                                pReader.stop();
                                // Success is read back from Started after stop, so it reports
                                // whether the reader really stopped.
                                pResponse.Success = !pReader.Started;
                            }
                        });
                        return pResponse;
                    }
                case eTPC_CommandRequestType.RequestDeviceStatus:
                    {
                        TPC_Msg_CommandResponse_DeviceStatus pResponse = new TPC_Msg_CommandResponse_DeviceStatus(pClient);
                        _invoke(delegate
                        {
                            MIROLIX_Device_Rfid pReader = _findReader(pCommand);
                            // A reader that is not found is reported as not running.
                            pResponse.Running = pReader != null && pReader.Started;
                        });
                        return pResponse;
                    }
                case eTPC_CommandRequestType.RequestDeviceLastLoginMsgByName:
                    {
                        TPC_Msg_CommandResponse_DeviceLastLoginMsg pResponse = new TPC_Msg_CommandResponse_DeviceLastLoginMsg(pClient);
                        _invoke(delegate
                        {
                            MIROLIX_Device_Rfid pReader = _findReader(pCommand);
                            // A reader that is not found yields an empty message.
                            pResponse.Message = (pReader != null) ? pReader.LastLoginResult : "";
                        });
                        return pResponse;
                    }
            }
            return null;
        }

        /// <summary>
        /// The reader a request names: by ReaderId, or with -1 by DeviceName; null when the project
        /// has none such.
        /// </summary>
        private MIROLIX_Device_Rfid _findReader(TPC_Msg_CommandRequest pCommand)
        {
            if (m_pProfileMgr == null)
            {
                return null;
            }
            // Example: ReaderId 3 asks the device manager for reader 3 and ignores DeviceName,
            // while ReaderId -1 searches by name instead.
            if (pCommand.ReaderId != -1)
            {
                return m_pProfileMgr.DeviceMgr.getReader(pCommand.ReaderId);
            }
            foreach (MIROLIX_Device_Rfid pReader in m_pProfileMgr.DeviceMgr.ReaderList)
            {
                // Exact, case-sensitive name match; the first reader with that name wins.
                if (pReader.Name == pCommand.DeviceName)
                {
                    return pReader;
                }
            }
            return null;
        }

        /// <summary>
        /// The licence check of the reader list window (frmReaderListStartStop): refused when the
        /// trial has expired, or when there is neither a licence nor a trial.
        /// </summary>
        private bool _canReadersBeStarted()
        {
            if (m_pLicenseMgr == null)
            {
                _logMessage("Readers cannot be started: no licence manager.");
                return false;
            }
            // This check comes first, so an expired trial refuses the start even when a licence is
            // present.
            if (m_pLicenseMgr.TrialMode && m_pLicenseMgr.TrialExpired)
            {
                _logMessage("Readers cannot be started because the trial has expired.");
                return false;
            }
            // Example: licensed with no trial passes, and a trial that has not expired passes;
            // neither licensed nor on trial fails.
            if (!m_pLicenseMgr.Licensed_TPConnect && !m_pLicenseMgr.TrialMode)
            {
                _logMessage("Readers cannot be started because no trial key has been entered.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts a reader behind the licence check, with the reader list window's checks; each
        /// refusal after the licence is written to the reader's LastLoginResult.
        /// </summary>
        private bool _startReader(MIROLIX_Device_Rfid pReader, string sDescription)
        {
            // A missing reader or a failed licence check returns false without touching
            // LastLoginResult.
            if (pReader == null || !_canReadersBeStarted())
            {
                return false;
            }
            // A reader that is already running counts as success and skips the checks below.
            if (pReader.Started)
            {
                return true;
            }
            if (String.IsNullOrEmpty(pReader.HostName))
            {
                pReader.LastLoginResult = "Error. Please configure reader host name.";
                return false;
            }
            if (pReader.ReaderID == null)
            {
                pReader.LastLoginResult = "Error. Please configure Reader ID.";
                return false;
            }
            // m_pProfileMgr is not null-checked here; _findReader returns a reader only when it is
            // set.
            if (!m_pProfileMgr.getReaderAttachedToProcess(pReader.DeviceId))
            {
                pReader.LastLoginResult = "Error. No process defined for reader.";
                return false;
            }
            if (pReader is MIROLIX_Device_EmulatedRfid)
            {
                (pReader as MIROLIX_Device_EmulatedRfid).setEmulatedEnvironment(m_pProfileMgr.EmulatedEnvironment);
                // The environment is handed to the reader before this check, so a missing
                // environment is passed to it as null.
                if (m_pProfileMgr.EmulatedEnvironment == null)
                {
                    pReader.LastLoginResult = "Error. Emulated environment not found use Tools->Virtual Site Survey.";
                    return false;
                }
            }

            // The data sets are prepared only after every check has passed, just before the start.
            m_pProfileMgr.initDataSetsForRead();
            // A blank description from the client falls back to STR_COMMAND_START_DESCRIPTION.
            pReader.DeviceStartedDescription = String.IsNullOrEmpty(sDescription) ? STR_COMMAND_START_DESCRIPTION : sDescription;
            // The reader's own start result becomes the command's Success.
            return pReader.start();
        }

        /// <summary>
        /// Runs an action on the thread that started the server when it has a context (the UI's,
        /// which the reader grids belong to), else here.
        /// </summary>
        private void _invoke(SendOrPostCallback pAction)
        {
            SynchronizationContext pContext = ServerStatus.SyncContext;
            // When already on the captured context's thread, the action runs directly instead of
            // through Send; with no captured context, it runs on the serve thread.
            if (pContext != null && pContext != SynchronizationContext.Current)
            {
                // Send blocks this serve thread until the context's thread has run the action, so
                // a busy UI thread delays the reply.
                pContext.Send(pAction, null);
            }
            else
            {
                pAction(null);
            }
        }

        private void _logMessage(string sMessage)
        {
            if (m_pEventLogger != null)
            {
                // Example: with Name "A", "Sync server stopped." is logged as "A: Sync server
                // stopped." at INFORMATION level; with no logger set, nothing is logged.
                m_pEventLogger.logMessage((m_sName.Length > 0 ? m_sName + ": " : "") + sMessage, eMIROLIX_SSLoggingLevel.INFORMATION);
            }
        }
        #endregion
    }
}

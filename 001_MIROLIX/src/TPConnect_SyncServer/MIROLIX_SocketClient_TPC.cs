using System;
using System.Net.Sockets;

using MIROLIX.Net;

namespace TPConnect_SyncServer
{
    /// <summary>
    /// A connection of the sync server's protocol (MIROLIX_SocketClient), as the server holds each
    /// client and as the Send Command window talks to the server.
    /// </summary>
    public class MIROLIX_SocketClient_TPC : MIROLIX_SocketClient
    {
        #region Private Fields
        private bool m_bCommandClient = false;
        #endregion

        #region Constructor
        public MIROLIX_SocketClient_TPC(TcpClient pSocketClient) : base(pSocketClient)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// On the server's side: set once the client's login was approved as a command client.
        /// </summary>
        public bool CommandClient
        {
            get { return m_bCommandClient; }
            set { m_bCommandClient = value; }
        }
        #endregion
    }
}

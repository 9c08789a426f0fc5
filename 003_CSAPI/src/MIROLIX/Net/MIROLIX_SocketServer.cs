using System;
using System.Net.Sockets;

using MIROLIX.TracerPlus.IO;

namespace MIROLIX.Net
{
	/// <summary>
	/// Base of a message server. It holds the status and the read timeout and serves one accepted
	/// connection (serveClient); a subclass listens and answers each request (processMessage).
	/// A command client creates one with false as a passive holder for its socket client: the
	/// constructor then opens nothing.
	/// </summary>
	public class MIROLIX_SocketServer
	{
		#region Constants
		/// <summary>
		/// Seconds a read waits for the next message before giving up.
		/// </summary>
		public const int INT_DEFAULT_READ_TIMEOUT_SECS = 10;
		#endregion

		#region Members
		private MIROLIX_SocketServer_Status m_pServerStatus = new MIROLIX_SocketServer_Status();
		private int m_nCommReadTimeout = INT_DEFAULT_READ_TIMEOUT_SECS;
		#endregion

		/// <summary>
		/// bStartServer true calls startServer at once; a subclass that must be set up first (host,
		/// port) passes false and starts later.
		/// </summary>
		public MIROLIX_SocketServer( bool bStartServer )
		{
			if( bStartServer )
				this.startServer();
		}

		#region Properties
		public MIROLIX_SocketServer_Status ServerStatus
		{
			get { return m_pServerStatus; }
		}

		/// <summary>
		/// Seconds that the connections' reads wait for a message.
		/// </summary>
		public int CommReadTimeout
		{
			get { return m_nCommReadTimeout; }
			set { m_nCommReadTimeout = value; }
		}
		#endregion

		/// <summary>
		/// Marks the server running; a subclass opens its listener and then calls this.
		/// </summary>
		public virtual void startServer()
		{
			m_pServerStatus.RunningSince = DateTime.Now;
			m_pServerStatus.ServerState = eMIROLIX_ServerState.SyncServerState_Running;
		}

		/// <summary>
		/// Marks the server stopped; a subclass closes its listener and then calls this.
		/// </summary>
		public virtual void stopServer()
		{
			m_pServerStatus.ServerState = eMIROLIX_ServerState.SyncServerState_Stopped;
		}

		/// <summary>
		/// Answers one request: returns the reply to send, or null to send none. The base answers
		/// nothing.
		/// </summary>
		protected virtual TPC_Msg_Base processMessage( MIROLIX_SocketClient pClient, TPC_Msg_Base pRequest )
		{
			return null;
		}

		/// <summary>
		/// Serves one accepted connection on the calling thread: reads each request, passes it to
		/// processMessage and writes the reply, until a Logout, a read that fails or times out
		/// (CommReadTimeout), or a failed write; then closes the connection. Counts the client,
		/// the messages and (through the socket client) the bytes in ServerStatus.
		/// </summary>
		protected void serveClient( MIROLIX_SocketClient pClient )
		{
			pClient.SocketServer = this;
			m_pServerStatus.addClientCount( 1 );

			try
			{
				while( true )
				{
					TPC_Msg_Base pRequest = pClient.getNextMessageFromStream();
					if( pRequest == null )
						break;

					m_pServerStatus.addMessagesProcessed( 1 );

					TPC_Msg_Base pReply = this.processMessage( pClient, pRequest );
					if( pReply != null )
					{
						pReply.createMessage();
						if( !pClient.sendData( pReply ) )
							break;
					}

					if( pRequest is TPC_Msg_Logout )
						break;
				}
			}
			catch( Exception )
			{
				// a failing handler ends this connection only
			}
			finally
			{
				pClient.disconnect();
				m_pServerStatus.addClientCount( -1 );
			}
		}
	}
}

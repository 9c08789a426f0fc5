using System;
using System.Net.Sockets;
using System.Text;

using MIROLIX.TracerPlus.IO;

namespace MIROLIX.Net
{
	/// <summary>
	/// One end of a message connection. A message travels as a frame: its length in bytes
	/// (4 bytes, most significant first), then the message's XML text in UTF-8
	/// (TPC_Msg_Base.getRawMessageAsString). Both ends use this class.
	/// </summary>
	public class MIROLIX_SocketClient
	{
		#region Constants
		/// <summary>
		/// A frame announcing more bytes than this is taken as garbage.
		/// </summary>
		public const int INT_MAX_MESSAGE_BYTES = 16 * 1024 * 1024;
		#endregion

		#region Members
		private TcpClient m_pSocketClient;
		private MIROLIX_SocketServer m_pSocketServer;
		#endregion

		public MIROLIX_SocketClient( TcpClient pSocketClient )
		{
			m_pSocketClient = pSocketClient;
		}

		#region Properties
		public TcpClient SocketClient
		{
			get { return m_pSocketClient; }
			set { m_pSocketClient = value; }
		}

		/// <summary>
		/// The server whose read timeout (CommReadTimeout) the reads use and whose status counts
		/// the bytes; without one the reads wait INT_DEFAULT_READ_TIMEOUT_SECS.
		/// </summary>
		public MIROLIX_SocketServer SocketServer
		{
			get { return m_pSocketServer; }
			set { m_pSocketServer = value; }
		}
		#endregion

		/// <summary>
		/// Writes the message as created by its createMessage; true when it was written.
		/// </summary>
		public bool sendData( TPC_Msg_Base pMessage )
		{
			try
			{
				string sRawMessage = pMessage.getRawMessageAsString();
				if( sRawMessage == null )
					return false;

				byte[] aPayload = Encoding.UTF8.GetBytes( sRawMessage );
				byte[] aFrame = new byte[4 + aPayload.Length];
				aFrame[0] = (byte)( aPayload.Length >> 24 );
				aFrame[1] = (byte)( aPayload.Length >> 16 );
				aFrame[2] = (byte)( aPayload.Length >> 8 );
				aFrame[3] = (byte)aPayload.Length;
				Buffer.BlockCopy( aPayload, 0, aFrame, 4, aPayload.Length );

				NetworkStream pStream = m_pSocketClient.GetStream();
				pStream.Write( aFrame, 0, aFrame.Length );
				pStream.Flush();

				if( m_pSocketServer != null )
					m_pSocketServer.ServerStatus.addBytesOut( aFrame.Length );
				return true;
			}
			catch( Exception )
			{
				return false;
			}
		}

		/// <summary>
		/// Reads the next message and returns it as its own class (TPC_Msg_LoginResponse, ...).
		/// Returns null when none comes within the read timeout, the connection closes, or the
		/// data is not a known message.
		/// </summary>
		public TPC_Msg_Base getNextMessageFromStream()
		{
			try
			{
				byte[] aLength = this._readBytes( 4 );
				if( aLength == null )
					return null;

				int nLength = ( aLength[0] << 24 ) | ( aLength[1] << 16 ) | ( aLength[2] << 8 ) | aLength[3];
				if( nLength <= 0 || nLength > INT_MAX_MESSAGE_BYTES )
					return null;

				byte[] aPayload = this._readBytes( nLength );
				if( aPayload == null )
					return null;

				if( m_pSocketServer != null )
					m_pSocketServer.ServerStatus.addBytesIn( 4 + nLength );

				return TPC_Msg_Base.fromRawMessage( Encoding.UTF8.GetString( aPayload ), this );
			}
			catch( Exception )
			{
				return null;
			}
		}

		/// <summary>
		/// Closes the connection; SocketClient keeps the (closed) TcpClient.
		/// </summary>
		public void disconnect()
		{
			try
			{
				if( m_pSocketClient != null )
					m_pSocketClient.Close();
			}
			catch( Exception ) {}
		}

		/// <summary>
		/// Reads exactly nCount bytes, or returns null on timeout or close. It waits for data with
		/// Poll for the whole read timeout, so a short TcpClient.ReceiveTimeout set by the caller
		/// does not cut a reply that takes longer.
		/// </summary>
		private byte[] _readBytes( int nCount )
		{
			int nTimeoutSecs = ( m_pSocketServer != null ) ? m_pSocketServer.CommReadTimeout : MIROLIX_SocketServer.INT_DEFAULT_READ_TIMEOUT_SECS;
			DateTime dtDeadline = DateTime.UtcNow.AddSeconds( nTimeoutSecs );

			Socket pSocket = m_pSocketClient.Client;
			NetworkStream pStream = m_pSocketClient.GetStream();
			byte[] aBuffer = new byte[nCount];
			int nRead = 0;

			while( nRead < nCount )
			{
				double dWaitMicros = ( dtDeadline - DateTime.UtcNow ).TotalMilliseconds * 1000;
				int nWaitMicros = (int)Math.Max( 0, Math.Min( int.MaxValue, dWaitMicros ) );
				// Poll may return early under Mono, so only the deadline ends the wait.
				if( !pSocket.Poll( nWaitMicros, SelectMode.SelectRead ) )
				{
					if( DateTime.UtcNow < dtDeadline )
						continue;
					return null;
				}

				int nBytes = pStream.Read( aBuffer, nRead, nCount - nRead );
				if( nBytes <= 0 )
					return null;
				nRead += nBytes;
			}

			return aBuffer;
		}
	}
}

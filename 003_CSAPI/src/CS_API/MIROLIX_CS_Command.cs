/*
 * Sends one-off commands to a remote server over TCP. Each command method opens its own connection
 * through _login, sends one command request, reads one reply and then logs out in a finally block,
 * so no connection is kept between calls. Host and Port must be set before any command is issued.
 * Failures at login, on send, from an unexpected reply type or from an exception are swallowed.
 * Depending on the method, they come back as null, an empty string or false. The nested device
 * list class holds the devices taken from a device-list reply.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using MIROLIX.Net;
using MIROLIX.TracerPlus.IO;
using MIROLIX.IO;

namespace CS_API
{
	public class MIROLIX_CS_Command
	{
		public string Host
		{
			get	{
				return m_sClearStreamHost;
			}
			set {
				m_sClearStreamHost = value;
			}
		}

		public int Port
		{
			get {
				return m_nClearStreamPort;
			}
			set {
				m_nClearStreamPort = value;
			}
		}

		/// <summary>
		/// Only _login writes this, after an approved login, so it holds the version from the most
		/// recent successful login.
		/// </summary>
		public string ServerVersion
		{
			get {
				return m_sServerVersion;
			}
			private set {
				m_sServerVersion = value;
			}
		}

		/// <summary>
		/// Opens a new TCP connection to Host and Port, sends a login request that identifies this
		/// client as a command device with keep-alive and live mode off, and reads one reply. It
		/// returns the connected client only when that reply is an approved login response. A
		/// refusal, any other reply, a failed send or an exception yields null.
		/// </summary>
		private MIROLIX_SocketClient _login()
		{
			MIROLIX_SocketClient socketClient = null;
			MIROLIX_SocketServer socketServer = null;
			TcpClient tcpClient = null;

			try {
				tcpClient = new TcpClient();
				// TcpClient.ReceiveTimeout is in milliseconds: 10 seconds.
				tcpClient.ReceiveTimeout = 10 * 1000;
				tcpClient.Connect(this.Host, this.Port);

				socketClient = new MIROLIX_SocketClient(tcpClient);
				socketServer = new MIROLIX_SocketServer( false );
				socketClient.SocketServer = socketServer;

				// send the login msg
				TPC_Msg_LoginRequest loginRequest = new TPC_Msg_LoginRequest( socketClient );
				loginRequest.DeviceManuf = "Command";
				loginRequest.DeviceModel = "--";
				loginRequest.DeviceID = "cmd";

				loginRequest.DeviceScreenHeight = 0;
				loginRequest.DeviceScreenWidth = 0;
				loginRequest.DeviceRegistrationCode = "---";
				loginRequest.KeepAliveRequest = false;
				loginRequest.LiveMode = false;
				// All fields are assigned before createMessage is called, the same order every
				// command request below follows.
				loginRequest.createMessage();

				if( socketClient.sendData( loginRequest ) )
				{
					// get the response
					TPC_Msg_Base resp = socketClient.getNextMessageFromStream();
					TPC_Msg_LoginResponse loginResp = resp as TPC_Msg_LoginResponse;

					// A reply of any other message type is treated the same as a refusal.
					if( loginResp == null || !loginResp.Approved )
						socketClient = null;
					else
						this.ServerVersion = loginResp.ServerVersion;
				}
				else
				{
					socketClient = null;
				}

			}
			catch( Exception ) {
				socketClient = null;
			}

			// a failed login leaves no connection open
			if( socketClient == null && tcpClient != null )
				tcpClient.Close();

			return socketClient;
		}
		/// <summary>
		/// Sends a logout message, then disconnects and closes the underlying TcpClient and clears
		/// the reference, so a repeated call skips the close. Returns false if any step throws; the
		/// callers in this class ignore the result.
		/// </summary>
		private bool _logout( MIROLIX_SocketClient pClient )
		{
			// logout the socket regardless of the results
			try {
				TPC_Msg_Logout logoutMsg = new TPC_Msg_Logout( pClient );
				logoutMsg.createMessage();
				pClient.sendData( logoutMsg );

				if( pClient.SocketClient != null )
				{
					pClient.disconnect();
					pClient.SocketClient.Close();
					pClient.SocketClient = null;
				}
			}
			catch( Exception ) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when login fails and "(unknown)" when the reply is not a version response.
		/// If the send fails or an exception occurs after login, it returns the initial "".
		/// </summary>
		public string getVersion()
		{
			string sVersion = "";

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return null;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.RequestVersion;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_Version msg = nextMsg as TPC_Msg_CommandResponse_Version;
					if( msg != null )
						sVersion = msg.Version;
					else
						sVersion = "(unknown)";
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return sVersion;
		}

		/// <summary>
		/// Returns null on login failure, on an unexpected reply type, on a failed send or on an
		/// exception. The returns inside try still run the finally logout.
		/// </summary>
		public MIROLIX_DeviceList getDeviceList()
		{
			MIROLIX_DeviceList devList = null;

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return null;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.RequestDeviceList;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_DeviceList msg = nextMsg as TPC_Msg_CommandResponse_DeviceList;
					if( msg != null )
					{
						devList = new MIROLIX_DeviceList();
						// Adds each reported device to a new list owned by the returned wrapper.
						foreach( MIROLIX_Device_IP dev in msg.DeviceList )
							devList.DeviceList.Add( dev );

						return devList;
					}
					else
						return null;

				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return devList;
		}

		/// <summary>
		/// Same as the two-argument overload with an empty start description.
		/// </summary>
		public bool startDevice( int nDeviceId )
		{
			return this.startDevice( nDeviceId, "" );
		}

		/// <summary>
		/// Returns the Success flag of a start/stop reply. False covers login failure, a failed
		/// send, a wrong reply type and exceptions, so a false result does not tell these cases
		/// apart.
		/// </summary>
		public bool startDevice( int nDeviceId, string sStartDescription )
		{
			bool bSuccess = false;

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return false;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.StartDevice;
				commandRequest.StartDescription = sStartDescription;
				commandRequest.ReaderId = nDeviceId;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_StartStopDevice msg = nextMsg as TPC_Msg_CommandResponse_StartStopDevice;
					if( msg != null )
						bSuccess = msg.Success;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}

		public bool startDeviceByName( string sName )
		{
			return this.startDeviceByName( sName, "" );
		}
		public bool startDeviceByName( string sName, string sStartDescription )
		{
			bool bSuccess = false;

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return false;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.StartDevice;
				// When a device is addressed by name, -1 is sent as the reader id alongside
				// DeviceName; the by-id methods leave DeviceName unset.
				commandRequest.ReaderId = -1;
				commandRequest.DeviceName = sName;
				commandRequest.StartDescription = sStartDescription;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_StartStopDevice msg = nextMsg as TPC_Msg_CommandResponse_StartStopDevice;
					if( msg != null )
						bSuccess = msg.Success;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}

		/// <summary>
		/// Same flow as startDevice, but the request carries no start description.
		/// </summary>
		public bool stopDevice( int nDeviceId )
		{
			bool bSuccess = false;

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return bSuccess;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.StopDevice;
				commandRequest.ReaderId = nDeviceId;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_StartStopDevice msg = nextMsg as TPC_Msg_CommandResponse_StartStopDevice;
					if( msg != null )
						bSuccess = msg.Success;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}

		/// <summary>
		/// By-name counterpart of stopDevice, using the same -1 reader id.
		/// </summary>
		public bool stopDeviceByName( string sName )
		{
			bool bSuccess = false;


			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return bSuccess;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.StopDevice;
				commandRequest.ReaderId = -1;
				commandRequest.DeviceName = sName;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_StartStopDevice msg = nextMsg as TPC_Msg_CommandResponse_StartStopDevice;
					if( msg != null )
						bSuccess = msg.Success;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}

		/// <summary>
		/// Returns the Running flag of a status reply, so false means either that the device is not
		/// running or that the query failed.
		/// </summary>
		public bool getDeviceStatus( int nDeviceId )
		{
			bool bSuccess = false;

			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return bSuccess;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.RequestDeviceStatus;
				commandRequest.ReaderId = nDeviceId;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_DeviceStatus msg = nextMsg as TPC_Msg_CommandResponse_DeviceStatus;
					if( msg != null )
						bSuccess = msg.Running;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}

		/// <summary>
		/// By-name counterpart of getDeviceStatus, with the same ambiguity in a false result.
		/// </summary>
		public bool getDeviceStatusByName( string sName )
		{
			bool bSuccess = false;


			MIROLIX_SocketClient socketClient = this._login();
			if( socketClient == null )
				return bSuccess;

			try
			{
				TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest( socketClient );
				commandRequest.CommandType = eTPC_CommandRequestType.RequestDeviceStatus;
				commandRequest.ReaderId = -1;
				commandRequest.DeviceName = sName;
				commandRequest.createMessage();

				//Send Request
				if( socketClient.sendData( commandRequest ) )
				{
					TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
					TPC_Msg_CommandResponse_DeviceStatus msg = nextMsg as TPC_Msg_CommandResponse_DeviceStatus;
					if( msg != null )
						bSuccess = msg.Running;
					else
						bSuccess = false;
				}
			}
			catch( Exception ) {}
			finally
			{
				this._logout( socketClient );
			}

			return bSuccess;
		}
        /// <summary>
        /// Unlike getVersion, every failure here, including a failed login, yields "". An empty
        /// result therefore cannot be told apart from an empty message.
        /// </summary>
        public string getDeviceLastLoginMessageByName(string sName)
        {
            string msg_return = "";
            MIROLIX_SocketClient socketClient = this._login();
            if (socketClient == null)
                return msg_return;

            try
            {
                TPC_Msg_CommandRequest commandRequest = new TPC_Msg_CommandRequest(socketClient);
                commandRequest.CommandType = eTPC_CommandRequestType.RequestDeviceLastLoginMsgByName;
                commandRequest.ReaderId = -1;
                commandRequest.DeviceName = sName;
                commandRequest.createMessage();

                //Send Request
                if (socketClient.sendData(commandRequest))
                {
                    TPC_Msg_Base nextMsg = socketClient.getNextMessageFromStream();
                    TPC_Msg_CommandResponse_DeviceLastLoginMsg msg = nextMsg as TPC_Msg_CommandResponse_DeviceLastLoginMsg;
                    if (msg != null)
                        msg_return = msg.Message;
                    else
                        msg_return = "";
                }
            }
            catch (Exception) { }
            finally
            {
                this._logout(socketClient);
            }

            return msg_return;
        }
		/// <summary>
		/// The getter creates an empty list on first access, or after DeviceList was set to null,
		/// so it never returns null.
		/// </summary>
		public class MIROLIX_DeviceList
		{
			private List<MIROLIX_Device_IP> m_aDeviceList;

			public List<MIROLIX_Device_IP> DeviceList
			{
				get
				{
					if( m_aDeviceList == null )
						m_aDeviceList = new List<MIROLIX_Device_IP>();
					return m_aDeviceList;
				}
				set
				{
					m_aDeviceList = value;
				}
			}

			public MIROLIX_Device_IP getDeviceAtIndex( int nIndex )
			{
				// nIndex must be within 0 to getCount() - 1.
				return DeviceList[nIndex];
			}

			public int getCount()
			{
				return DeviceList.Count;
			}
		}

		/// <summary>
		/// The host starts empty, so it must be set before any command. 4405 is the port used when
		/// Port is never assigned.
		/// </summary>
		private string m_sClearStreamHost = "";
		private int m_nClearStreamPort = 4405;

		/// <summary>
		/// Initial value returned by ServerVersion until a login is approved.
		/// </summary>
		private string m_sServerVersion = "--";
	}
}

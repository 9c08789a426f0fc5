/*
 * Sends one fixed command to a sync server on this machine and shows the reply. On Send it
 * connects to localhost port 4403 and logs in as a device named Command. Only if the login is
 * approved does it send a device-list request for reader 2. A device-list reply is shown raw in
 * txtResponse. The connection is closed on every exit path.
 */
using System;
using System.Windows.Forms;
using MIROLIX.TracerPlus.IO;
using TPConnect_SyncServer;
using System.Net.Sockets;
using MIROLIX.Net;

namespace MIROLIX.TPConnect.ManagementStudio.src.core
{
	public partial class frmCommandWindow : Form
	{
		public		frmCommandWindow()
		{
			InitializeComponent();
		}

		private void		btnSend_Click(object sender, EventArgs e)
		{
			TcpClient		pClient = new TcpClient();
			// ReceiveTimeout is in milliseconds: 10 seconds.
			pClient.ReceiveTimeout = 10000;
			pClient.Connect("localhost", 4403);

			MIROLIX_SocketClient_TPC	pSocket = new MIROLIX_SocketClient_TPC(pClient);
			pSocket.SocketServer = new MIROLIX_SocketServer(false);

			// First we have to log in
			TPC_Msg_LoginRequest	pLoginRequest = new TPC_Msg_LoginRequest(pSocket);
			pLoginRequest.DeviceManuf = "Command";
			pLoginRequest.DeviceModel = "--";
			pLoginRequest.DeviceID = "cmd";
			pLoginRequest.DeviceScreenHeight = 0;
			pLoginRequest.DeviceScreenWidth = 0;
			pLoginRequest.DeviceRegistrationCode = "---";
			pLoginRequest.KeepAliveRequest = false;
			pLoginRequest.LiveMode = false;

			// The fields are set first so that the message built here carries them.
			pLoginRequest.createMessage();

			if (pSocket.sendData(pLoginRequest) == true)
			{
				// The next message is taken as the login reply; any other type casts to null and
				// ends the exchange.
				TPC_Msg_Base		pRespBase = pSocket.getNextMessageFromStream();
				TPC_Msg_LoginResponse	pLoginResponse = pRespBase as TPC_Msg_LoginResponse;

				if (pLoginResponse == null || pLoginResponse.Approved == false)
				{
					// It didn't work
					pClient.Close();
					return;
				}
			}
			else
			{
				// The login was not sent, so the command is not sent either.
				pClient.Close();
				return;
			}
		

			TPC_Msg_CommandRequest		pRequest = new TPC_Msg_CommandRequest(pSocket);
			pRequest.CommandType = eTPC_CommandRequestType.eCmdDeviceList;
			pRequest.ReaderId = 2;

			pRequest.createMessage();

			if (pSocket.sendData(pRequest) == true)
			{
				// Any reply that is not a device-list response casts to null and leaves
				// txtResponse unchanged.
				TPC_Msg_Base				pResp = pSocket.getNextMessageFromStream();
				TPC_Msg_CommandResponse_DeviceList	pRespList = pResp as TPC_Msg_CommandResponse_DeviceList;
				if (pRespList != null)
				{
					txtResponse.Text = pRespList.getRawMessageAsString();
				}
			}
			pClient.Close();
		}
	}
}

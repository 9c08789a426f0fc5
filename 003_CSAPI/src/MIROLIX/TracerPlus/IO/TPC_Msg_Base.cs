using System;
using System.Text;
using System.Xml;

using MIROLIX.Net;

namespace MIROLIX.TracerPlus.IO
{
	/// <summary>
	/// One protocol message. As text it is one XML element named after the message type, its
	/// fields as attributes (a device list as child elements); MIROLIX_SocketClient frames it.
	/// createMessage builds that text from the fields before sending; a received message keeps
	/// the text it came as.
	/// </summary>
	public abstract class TPC_Msg_Base
	{
		#region Message names (the element names on the wire)
		public const string XML_MSG_LOGINREQUEST = "LoginRequest";
		public const string XML_MSG_LOGINRESPONSE = "LoginResponse";
		public const string XML_MSG_LOGOUT = "Logout";
		public const string XML_MSG_COMMANDREQUEST = "CommandRequest";
		public const string XML_MSG_RESPONSE_VERSION = "VersionResponse";
		public const string XML_MSG_RESPONSE_DEVICELIST = "DeviceListResponse";
		public const string XML_MSG_RESPONSE_STARTSTOPDEVICE = "StartStopDeviceResponse";
		public const string XML_MSG_RESPONSE_DEVICESTATUS = "DeviceStatusResponse";
		public const string XML_MSG_RESPONSE_DEVICELASTLOGINMSG = "DeviceLastLoginMsgResponse";
		#endregion

		#region Members
		private MIROLIX_SocketClient m_pSocketClient;
		private string m_sRawMessage;
		#endregion

		public TPC_Msg_Base( MIROLIX_SocketClient pSocketClient )
		{
			m_pSocketClient = pSocketClient;
		}

		#region Properties
		/// <summary>
		/// The connection the message is sent on or came from.
		/// </summary>
		public MIROLIX_SocketClient SocketClient
		{
			get { return m_pSocketClient; }
		}

		/// <summary>
		/// The element name of this message type.
		/// </summary>
		public abstract string MessageName
		{
			get;
		}
		#endregion

		/// <summary>
		/// Builds the message's text from its fields; call it after setting the fields and before
		/// sendData.
		/// </summary>
		public void createMessage()
		{
			StringBuilder sbMessage = new StringBuilder();
			XmlWriterSettings pSettings = new XmlWriterSettings();
			pSettings.OmitXmlDeclaration = true;

			using( XmlWriter xmlWriter = XmlWriter.Create( sbMessage, pSettings ) )
			{
				xmlWriter.WriteStartElement( this.MessageName );
				this.writeFields( xmlWriter );
				xmlWriter.WriteEndElement();
			}

			m_sRawMessage = sbMessage.ToString();
		}

		/// <summary>
		/// The message as sent or received, as text; null before createMessage.
		/// </summary>
		public string getRawMessageAsString()
		{
			return m_sRawMessage;
		}

		/// <summary>
		/// Makes the message of the type the text names, with its fields; null for an unknown type.
		/// Throws on text that is not XML.
		/// </summary>
		public static TPC_Msg_Base fromRawMessage( string sRawMessage, MIROLIX_SocketClient pSocketClient )
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			xmlDoc.LoadXml( sRawMessage );

			TPC_Msg_Base pMessage = _createMessageByName( xmlDoc.DocumentElement.Name, pSocketClient );
			if( pMessage == null )
				return null;

			pMessage.readFields( xmlDoc.DocumentElement );
			pMessage.m_sRawMessage = sRawMessage;
			return pMessage;
		}

		protected abstract void writeFields( XmlWriter xmlWriter );
		protected abstract void readFields( XmlElement xmlMessage );

		#region Attribute helpers
		protected static string getAttribute( XmlElement xmlElement, string sName )
		{
			return xmlElement.GetAttribute( sName );
		}

		protected static int getAttributeAsInt( XmlElement xmlElement, string sName )
		{
			string sValue = xmlElement.GetAttribute( sName );
			return ( sValue.Length == 0 ) ? 0 : XmlConvert.ToInt32( sValue );
		}

		protected static bool getAttributeAsBool( XmlElement xmlElement, string sName )
		{
			string sValue = xmlElement.GetAttribute( sName );
			return ( sValue.Length == 0 ) ? false : XmlConvert.ToBoolean( sValue );
		}
		#endregion

		private static TPC_Msg_Base _createMessageByName( string sName, MIROLIX_SocketClient pSocketClient )
		{
			switch( sName )
			{
				case XML_MSG_LOGINREQUEST:					return new TPC_Msg_LoginRequest( pSocketClient );
				case XML_MSG_LOGINRESPONSE:					return new TPC_Msg_LoginResponse( pSocketClient );
				case XML_MSG_LOGOUT:						return new TPC_Msg_Logout( pSocketClient );
				case XML_MSG_COMMANDREQUEST:				return new TPC_Msg_CommandRequest( pSocketClient );
				case XML_MSG_RESPONSE_VERSION:				return new TPC_Msg_CommandResponse_Version( pSocketClient );
				case XML_MSG_RESPONSE_DEVICELIST:			return new TPC_Msg_CommandResponse_DeviceList( pSocketClient );
				case XML_MSG_RESPONSE_STARTSTOPDEVICE:		return new TPC_Msg_CommandResponse_StartStopDevice( pSocketClient );
				case XML_MSG_RESPONSE_DEVICESTATUS:			return new TPC_Msg_CommandResponse_DeviceStatus( pSocketClient );
				case XML_MSG_RESPONSE_DEVICELASTLOGINMSG:	return new TPC_Msg_CommandResponse_DeviceLastLoginMsg( pSocketClient );
				default:									return null;
			}
		}
	}
}

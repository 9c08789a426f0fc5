/*
 * Defines three messages of the session protocol on TPC_Msg_Base: a login request that describes
 * the client device, a login response that carries approval and the server version, and a logout
 * with no content. Each class gives its message name through MessageName. Each writes its fields
 * as attributes in writeFields and reads attributes of the same names back in readFields, so the
 * two lists in a class must stay in step. Integers and booleans go through XmlConvert, so they are
 * written as culture-independent text.
 */
using System;
using System.Xml;

using MIROLIX.Net;

namespace MIROLIX.TracerPlus.IO
{
	/// <summary>
	/// The first message of a session: who the client is. A command client sends
	/// DeviceManuf "Command".
	/// </summary>
	public class TPC_Msg_LoginRequest : TPC_Msg_Base
	{
		#region Members
		/// <summary>
		/// The strings start empty, so a request whose string properties were never set writes
		/// empty attributes.
		/// </summary>
		private string m_sDeviceManuf = "";
		private string m_sDeviceModel = "";
		private string m_sDeviceID = "";
		private int m_nDeviceScreenHeight;
		private int m_nDeviceScreenWidth;
		private string m_sDeviceRegistrationCode = "";
		private bool m_bKeepAliveRequest;
		private bool m_bLiveMode;
		#endregion

		public TPC_Msg_LoginRequest( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		#region Properties
		/// <summary>
		/// This constant from the base class names this message type, which sets it apart from the
		/// response and the logout.
		/// </summary>
		public override string MessageName { get { return XML_MSG_LOGINREQUEST; } }

		public string DeviceManuf { get { return m_sDeviceManuf; } set { m_sDeviceManuf = value; } }
		public string DeviceModel { get { return m_sDeviceModel; } set { m_sDeviceModel = value; } }
		public string DeviceID { get { return m_sDeviceID; } set { m_sDeviceID = value; } }
		public int DeviceScreenHeight { get { return m_nDeviceScreenHeight; } set { m_nDeviceScreenHeight = value; } }
		public int DeviceScreenWidth { get { return m_nDeviceScreenWidth; } set { m_nDeviceScreenWidth = value; } }
		public string DeviceRegistrationCode { get { return m_sDeviceRegistrationCode; } set { m_sDeviceRegistrationCode = value; } }
		public bool KeepAliveRequest { get { return m_bKeepAliveRequest; } set { m_bKeepAliveRequest = value; } }
		public bool LiveMode { get { return m_bLiveMode; } set { m_bLiveMode = value; } }
		#endregion

		/// <summary>
		/// The attribute names here must match those in readFields. As an example, a screen height
		/// of 800 with keep-alive on writes screenheight="800" and keepalive="true".
		/// </summary>
		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "manuf", m_sDeviceManuf );
			xmlWriter.WriteAttributeString( "model", m_sDeviceModel );
			xmlWriter.WriteAttributeString( "id", m_sDeviceID );
			xmlWriter.WriteAttributeString( "screenheight", XmlConvert.ToString( m_nDeviceScreenHeight ) );
			xmlWriter.WriteAttributeString( "screenwidth", XmlConvert.ToString( m_nDeviceScreenWidth ) );
			xmlWriter.WriteAttributeString( "regcode", m_sDeviceRegistrationCode );
			xmlWriter.WriteAttributeString( "keepalive", XmlConvert.ToString( m_bKeepAliveRequest ) );
			xmlWriter.WriteAttributeString( "live", XmlConvert.ToString( m_bLiveMode ) );
		}

		/// <summary>
		/// Every field is assigned from the element, so a reused object keeps nothing from an
		/// earlier message. How a missing or malformed attribute converts depends on the base
		/// helpers getAttribute, getAttributeAsInt and getAttributeAsBool.
		/// </summary>
		protected override void readFields( XmlElement xmlMessage )
		{
			m_sDeviceManuf = getAttribute( xmlMessage, "manuf" );
			m_sDeviceModel = getAttribute( xmlMessage, "model" );
			m_sDeviceID = getAttribute( xmlMessage, "id" );
			m_nDeviceScreenHeight = getAttributeAsInt( xmlMessage, "screenheight" );
			m_nDeviceScreenWidth = getAttributeAsInt( xmlMessage, "screenwidth" );
			m_sDeviceRegistrationCode = getAttribute( xmlMessage, "regcode" );
			m_bKeepAliveRequest = getAttributeAsBool( xmlMessage, "keepalive" );
			m_bLiveMode = getAttributeAsBool( xmlMessage, "live" );
		}
	}

	/// <summary>
	/// The server's answer to a login: whether the session is accepted, and the server's version.
	/// </summary>
	public class TPC_Msg_LoginResponse : TPC_Msg_Base
	{
		#region Members
		private bool m_bApproved;
		private string m_sServerVersion = "";
		#endregion

		public TPC_Msg_LoginResponse( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		#region Properties
		public override string MessageName { get { return XML_MSG_LOGINRESPONSE; } }

		public bool Approved { get { return m_bApproved; } set { m_bApproved = value; } }
		public string ServerVersion { get { return m_sServerVersion; } set { m_sServerVersion = value; } }
		#endregion

		/// <summary>
		/// The value of approved goes through XmlConvert as "true" or "false". The version string
		/// is written as it stands.
		/// </summary>
		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "approved", XmlConvert.ToString( m_bApproved ) );
			xmlWriter.WriteAttributeString( "version", m_sServerVersion );
		}

		/// <summary>
		/// Reads the same two attribute names that writeFields writes.
		/// </summary>
		protected override void readFields( XmlElement xmlMessage )
		{
			m_bApproved = getAttributeAsBool( xmlMessage, "approved" );
			m_sServerVersion = getAttribute( xmlMessage, "version" );
		}
	}

	/// <summary>
	/// Ends a session; no reply.
	/// </summary>
	public class TPC_Msg_Logout : TPC_Msg_Base
	{
		/// <summary>
		/// A logout carries no fields, so both hooks are empty and the message is only its name.
		/// </summary>
		public TPC_Msg_Logout( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_LOGOUT; } }

		protected override void writeFields( XmlWriter xmlWriter ) {}

		protected override void readFields( XmlElement xmlMessage ) {}
	}
}

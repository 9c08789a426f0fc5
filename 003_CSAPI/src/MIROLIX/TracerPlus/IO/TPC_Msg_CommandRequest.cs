/*
 * Defines the kinds of command a client can ask for and the request message that carries one. The
 * request is written as four attributes and read back from them, with the command as its enum
 * name.
 */
using System;
using System.Xml;

using MIROLIX.Net;

namespace MIROLIX.TracerPlus.IO
{
	/// <summary>
	/// What a command request asks for; each has its own reply type.
	/// </summary>
	public enum eTPC_CommandRequestType
	{
		/// <summary>
		/// Values run 0 to 5 in declaration order, and Enum.Parse also accepts these numbers as
		/// text, so reordering changes what a numeric command means.
		/// </summary>
		RequestVersion,						// reply TPC_Msg_CommandResponse_Version
		RequestDeviceList,					// reply TPC_Msg_CommandResponse_DeviceList
		StartDevice,						// reply TPC_Msg_CommandResponse_StartStopDevice
		StopDevice,							// reply TPC_Msg_CommandResponse_StartStopDevice
		RequestDeviceStatus,				// reply TPC_Msg_CommandResponse_DeviceStatus
		RequestDeviceLastLoginMsgByName,	// reply TPC_Msg_CommandResponse_DeviceLastLoginMsg

		/// <summary>
		/// An alias with the same value as RequestDeviceList; either name parses to the device-list
		/// request.
		/// </summary>
		eCmdDeviceList = RequestDeviceList
	}

	/// <summary>
	/// A command client's request. ReaderId names the device; -1 means "the device named
	/// DeviceName". StartDescription goes with StartDevice.
	/// </summary>
	public class TPC_Msg_CommandRequest : TPC_Msg_Base
	{
		#region Members
		private eTPC_CommandRequestType m_eCommandType;
		/// <summary>
		/// Starts at -1, so a request built without a ReaderId names its device by DeviceName.
		/// </summary>
		private int m_nReaderId = -1;
		private string m_sDeviceName = "";
		private string m_sStartDescription = "";
		#endregion

		public TPC_Msg_CommandRequest( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		#region Properties
		public override string MessageName { get { return XML_MSG_COMMANDREQUEST; } }

		public eTPC_CommandRequestType CommandType { get { return m_eCommandType; } set { m_eCommandType = value; } }
		public int ReaderId { get { return m_nReaderId; } set { m_nReaderId = value; } }
		public string DeviceName { get { return m_sDeviceName; } set { m_sDeviceName = value; } }
		public string StartDescription { get { return m_sStartDescription; } set { m_sStartDescription = value; } }
		#endregion

		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "command", m_eCommandType.ToString() );
			xmlWriter.WriteAttributeString( "readerid", XmlConvert.ToString( m_nReaderId ) );
			xmlWriter.WriteAttributeString( "devicename", m_sDeviceName );
			xmlWriter.WriteAttributeString( "startdescription", m_sStartDescription );
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			// Enum.Parse is case-sensitive here and throws on an absent or unknown command, which
			// ends the reading of this message.
			m_eCommandType = (eTPC_CommandRequestType)Enum.Parse( typeof( eTPC_CommandRequestType ), getAttribute( xmlMessage, "command" ) );
			// An absent readerid reads back as 0, not as the default -1.
			m_nReaderId = getAttributeAsInt( xmlMessage, "readerid" );
			m_sDeviceName = getAttribute( xmlMessage, "devicename" );
			m_sStartDescription = getAttribute( xmlMessage, "startdescription" );
		}
	}
}

/*
 * Defines the five reply messages, one per command kind; each writes its fields as attributes of
 * its own element and reads them back. The device list is the only reply with child elements, one
 * device element per device; each of the others carries one attribute. Through the base class
 * helpers, absent attributes read back as empty text, 0 or false.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using MIROLIX.IO;
using MIROLIX.Net;

namespace MIROLIX.TracerPlus.IO
{
	/// <summary>
	/// Reply to RequestVersion: the server's version.
	/// </summary>
	public class TPC_Msg_CommandResponse_Version : TPC_Msg_Base
	{
		private string m_sVersion = "";

		public TPC_Msg_CommandResponse_Version( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_RESPONSE_VERSION; } }

		public string Version { get { return m_sVersion; } set { m_sVersion = value; } }

		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "version", m_sVersion );
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			m_sVersion = getAttribute( xmlMessage, "version" );
		}
	}

	/// <summary>
	/// Reply to RequestDeviceList: the server's devices, one child element each. A received list
	/// holds plain MIROLIX_Device_IP objects.
	/// </summary>
	public class TPC_Msg_CommandResponse_DeviceList : TPC_Msg_Base
	{
		private const string XML_NODE_DEVICE = "device";

		/// <summary>
		/// Starts empty, so a list reply built without devices writes an element with no children.
		/// </summary>
		private List<MIROLIX_Device_IP> m_aDeviceList = new List<MIROLIX_Device_IP>();

		public TPC_Msg_CommandResponse_DeviceList( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_RESPONSE_DEVICELIST; } }

		public List<MIROLIX_Device_IP> DeviceList { get { return m_aDeviceList; } set { m_aDeviceList = value; } }

		/// <summary>
		/// Devices are written in list order, and a null string property is written as an empty
		/// attribute.
		/// </summary>
		protected override void writeFields( XmlWriter xmlWriter )
		{
			foreach( MIROLIX_Device_IP pDevice in m_aDeviceList )
			{
				xmlWriter.WriteStartElement( XML_NODE_DEVICE );
				// XmlConvert writes the number without culture formatting, matching
				// XmlConvert.ToInt32 in getAttributeAsInt.
				xmlWriter.WriteAttributeString( "id", XmlConvert.ToString( pDevice.DeviceId ) );
				xmlWriter.WriteAttributeString( "name", pDevice.Name ?? "" );
				xmlWriter.WriteAttributeString( "type", pDevice.DeviceType ?? "" );
				xmlWriter.WriteAttributeString( "host", pDevice.HostName ?? "" );
				xmlWriter.WriteAttributeString( "port", XmlConvert.ToString( pDevice.Port ) );
				xmlWriter.WriteAttributeString( "comment", pDevice.Comment ?? "" );
				xmlWriter.WriteEndElement();
			}
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			// A fresh list replaces any assigned one, so reading never adds to a list the caller
			// still holds.
			m_aDeviceList = new List<MIROLIX_Device_IP>();
			// The XPath matches only direct child elements named device; other children are
			// ignored.
			foreach( XmlNode xmlNode in xmlMessage.SelectNodes( XML_NODE_DEVICE ) )
			{
				XmlElement xmlDevice = (XmlElement)xmlNode;
				// Each entry is a new plain device object, so a subclass that was written comes
				// back as the base type.
				MIROLIX_Device_IP pDevice = new MIROLIX_Device_IP();
				pDevice.DeviceId = getAttributeAsInt( xmlDevice, "id" );
				pDevice.Name = getAttribute( xmlDevice, "name" );
				pDevice.DeviceType = getAttribute( xmlDevice, "type" );
				pDevice.HostName = getAttribute( xmlDevice, "host" );
				// A missing port or id reads as 0; a non-numeric one throws from
				// XmlConvert.ToInt32.
				pDevice.Port = getAttributeAsInt( xmlDevice, "port" );
				pDevice.Comment = getAttribute( xmlDevice, "comment" );
				m_aDeviceList.Add( pDevice );
			}
		}
	}

	/// <summary>
	/// Reply to StartDevice and StopDevice: whether the device was started / stopped.
	/// </summary>
	public class TPC_Msg_CommandResponse_StartStopDevice : TPC_Msg_Base
	{
		private bool m_bSuccess;

		public TPC_Msg_CommandResponse_StartStopDevice( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_RESPONSE_STARTSTOPDEVICE; } }

		public bool Success { get { return m_bSuccess; } set { m_bSuccess = value; } }

		protected override void writeFields( XmlWriter xmlWriter )
		{
			// XmlConvert writes true or false in lower case.
			xmlWriter.WriteAttributeString( "success", XmlConvert.ToString( m_bSuccess ) );
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			// An absent attribute reads as false; XmlConvert.ToBoolean also accepts 1 and 0 and
			// throws on other text.
			m_bSuccess = getAttributeAsBool( xmlMessage, "success" );
		}
	}

	/// <summary>
	/// Reply to RequestDeviceStatus: whether the device is running.
	/// </summary>
	public class TPC_Msg_CommandResponse_DeviceStatus : TPC_Msg_Base
	{
		private bool m_bRunning;

		public TPC_Msg_CommandResponse_DeviceStatus( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_RESPONSE_DEVICESTATUS; } }

		public bool Running { get { return m_bRunning; } set { m_bRunning = value; } }

		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "running", XmlConvert.ToString( m_bRunning ) );
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			// A reply without a running attribute reports the device as stopped.
			m_bRunning = getAttributeAsBool( xmlMessage, "running" );
		}
	}

	/// <summary>
	/// Reply to RequestDeviceLastLoginMsgByName: the device's last login message.
	/// </summary>
	public class TPC_Msg_CommandResponse_DeviceLastLoginMsg : TPC_Msg_Base
	{
		/// <summary>
		/// Starts empty, so a reply built without a message still writes an empty message
		/// attribute.
		/// </summary>
		private string m_sMessage = "";

		public TPC_Msg_CommandResponse_DeviceLastLoginMsg( MIROLIX_SocketClient pSocketClient ) : base( pSocketClient ) {}

		public override string MessageName { get { return XML_MSG_RESPONSE_DEVICELASTLOGINMSG; } }

		public string Message { get { return m_sMessage; } set { m_sMessage = value; } }

		protected override void writeFields( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString( "message", m_sMessage );
		}

		protected override void readFields( XmlElement xmlMessage )
		{
			m_sMessage = getAttribute( xmlMessage, "message" );
		}
	}
}

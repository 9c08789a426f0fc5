/*
 * Change-notifying record of one networked device's id, name, type, host, port and comment; the
 * device-list reply fills one per child element and the example prints them.
 */
using System;
using System.ComponentModel;

namespace MIROLIX.IO
{
	/// <summary>
	/// A network-addressed device (reader) as a device list carries it: its id, name, type, host,
	/// port and comment. The project's readers derive from it.
	/// </summary>
	public class MIROLIX_Device_IP : INotifyPropertyChanged
	{
		#region Members
		private int m_nDeviceId;
		private string m_sName = "";
		private string m_sDeviceType = "";
		private string m_sHostName = "";
		private int m_nPort;
		private string m_sComment = "";
		#endregion

		/// <summary>
		/// Raised with the property's name after a setter stores a new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#region Properties
		public int DeviceId
		{
			get { return m_nDeviceId; }
			set
			{
				// Each setter compares first, so assigning the current value raises nothing; the
				// string properties compare by value.
				if( value != m_nDeviceId )
				{
					m_nDeviceId = value;
					this.FirePropertyChanged( "DeviceId" );
				}
			}
		}

		public string Name
		{
			get { return m_sName; }
			set
			{
				if( value != m_sName )
				{
					m_sName = value;
					this.FirePropertyChanged( "Name" );
				}
			}
		}

		public string DeviceType
		{
			get { return m_sDeviceType; }
			set
			{
				if( value != m_sDeviceType )
				{
					m_sDeviceType = value;
					this.FirePropertyChanged( "DeviceType" );
				}
			}
		}

		public string HostName
		{
			get { return m_sHostName; }
			set
			{
				if( value != m_sHostName )
				{
					m_sHostName = value;
					this.FirePropertyChanged( "HostName" );
				}
			}
		}

		public int Port
		{
			get { return m_nPort; }
			set
			{
				if( value != m_nPort )
				{
					m_nPort = value;
					this.FirePropertyChanged( "Port" );
				}
			}
		}

		public string Comment
		{
			get { return m_sComment; }
			set
			{
				if( value != m_sComment )
				{
					m_sComment = value;
					this.FirePropertyChanged( "Comment" );
				}
			}
		}
		#endregion

		protected void FirePropertyChanged( string sPropertyName )
		{
			// The handler is read once into a local, so an unsubscribe on another thread between
			// the check and the call cannot leave it null.
			PropertyChangedEventHandler pHandler = this.PropertyChanged;
			if( pHandler != null )
				pHandler( this, new PropertyChangedEventArgs( sPropertyName ) );
		}
	}
}

/*
 * Keeps a socket server's state and traffic counts: connection threads change the counts through
 * the internal add methods, and viewers read them through the properties. Each count is read and
 * changed under one lock. Each change raises PropertyChanged with the property's name; when
 * SyncContext is set and is not the current thread's context, the event is posted to it. For
 * example, serveClient adds 1 to the client count when a connection starts and -1 when it ends, so
 * ClientCount is the number of connections being served.
 */
using System;
using System.ComponentModel;
using System.Threading;

namespace MIROLIX.Net
{
	/// <summary>
	/// The state of a sync server.
	/// </summary>
	public enum eMIROLIX_ServerState
	{
		SyncServerState_Stopped,
		SyncServerState_Running,
		SyncServerState_Paused
	}

	/// <summary>
	/// The live statistics of a socket server; viewers bind to the properties by name. The counts
	/// change on the connection threads: when SyncContext is set (e.g. to the UI thread's context),
	/// PropertyChanged is raised there instead of on the changing thread.
	/// </summary>
	public class MIROLIX_SocketServer_Status : INotifyPropertyChanged
	{
		#region Members
		/// <summary>
		/// A new status reports stopped until startServer sets it running.
		/// </summary>
		private eMIROLIX_ServerState m_eServerState = eMIROLIX_ServerState.SyncServerState_Stopped;
		private DateTime m_dtRunningSince;
		private long m_nBytesIn;
		private long m_nBytesOut;
		private long m_nMessagesProcessed;
		private int m_nClientCount;

		private SynchronizationContext m_pSyncContext;
		/// <summary>
		/// Guards only the four counts; the state, the start time and SyncContext are read and
		/// written without it.
		/// </summary>
		private readonly object m_pLock = new object();
		#endregion

		public event PropertyChangedEventHandler PropertyChanged;

		#region Properties
		public eMIROLIX_ServerState ServerState
		{
			get { return m_eServerState; }
			set
			{
				if( value != m_eServerState )
				{
					m_eServerState = value;
					this._firePropertyChanged( "ServerState" );
				}
			}
		}

		public DateTime RunningSince
		{
			get { return m_dtRunningSince; }
			// Unlike ServerState, this setter raises the event even when the time is unchanged.
			set
			{
				m_dtRunningSince = value;
				this._firePropertyChanged( "RunningSince" );
			}
		}

		public long BytesIn
		{
			get { lock( m_pLock ) { return m_nBytesIn; } }
			set
			{
				lock( m_pLock ) { m_nBytesIn = value; }
				this._firePropertyChanged( "BytesIn" );
			}
		}

		public long BytesOut
		{
			get { lock( m_pLock ) { return m_nBytesOut; } }
			set
			{
				lock( m_pLock ) { m_nBytesOut = value; }
				this._firePropertyChanged( "BytesOut" );
			}
		}

		public long MessagesProcessed
		{
			get { lock( m_pLock ) { return m_nMessagesProcessed; } }
			set
			{
				lock( m_pLock ) { m_nMessagesProcessed = value; }
				this._firePropertyChanged( "MessagesProcessed" );
			}
		}

		public int ClientCount
		{
			get { lock( m_pLock ) { return m_nClientCount; } }
			set
			{
				lock( m_pLock ) { m_nClientCount = value; }
				this._firePropertyChanged( "ClientCount" );
			}
		}

		/// <summary>
		/// Where PropertyChanged is raised; null raises it on the thread that made the change.
		/// </summary>
		public SynchronizationContext SyncContext
		{
			get { return m_pSyncContext; }
			set { m_pSyncContext = value; }
		}
		#endregion

		#region Counting (from the connection threads)
		/// <summary>
		/// The event is raised after the lock is released, so a handler never runs while the lock
		/// is held.
		/// </summary>
		internal void addBytesIn( long nBytes )
		{
			lock( m_pLock ) { m_nBytesIn += nBytes; }
			this._firePropertyChanged( "BytesIn" );
		}

		internal void addBytesOut( long nBytes )
		{
			lock( m_pLock ) { m_nBytesOut += nBytes; }
			this._firePropertyChanged( "BytesOut" );
		}

		internal void addMessagesProcessed( long nMessages )
		{
			lock( m_pLock ) { m_nMessagesProcessed += nMessages; }
			this._firePropertyChanged( "MessagesProcessed" );
		}

		internal void addClientCount( int nClients )
		{
			lock( m_pLock ) { m_nClientCount += nClients; }
			this._firePropertyChanged( "ClientCount" );
		}
		#endregion

		private void _firePropertyChanged( string sPropertyName )
		{
			PropertyChangedEventHandler pHandler = this.PropertyChanged;
			if( pHandler == null )
				return;

			SynchronizationContext pContext = m_pSyncContext;
			// Post returns at once, so a handler on the context's thread may read a count that has
			// already changed again. On the context's own thread, or with no context set, the
			// handler runs before the change method returns.
			if( pContext != null && pContext != SynchronizationContext.Current )
				pContext.Post( delegate { pHandler( this, new PropertyChangedEventArgs( sPropertyName ) ); }, null );
			else
				pHandler( this, new PropertyChangedEventArgs( sPropertyName ) );
		}
	}
}

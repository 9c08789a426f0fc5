/*
 * Command-line client that logs in to a sync server, prints its version, then lists each device
 * with its running state. It returns 0 on success, 1 when the server gives no answer and 2 on a
 * bad port argument.
 */
using System;

using CS_API;
using MIROLIX.IO;

namespace CSAPIExample
{
	/// <summary>
	/// Asks a sync server for its version and its devices, with each device's status.
	/// Usage: CSAPIExample.exe [host] [port]   (default localhost 4403)
	/// </summary>
	class Program
	{
		static int Main( string[] args )
		{
			MIROLIX_CS_Command pCommand = new MIROLIX_CS_Command();
			pCommand.Host = ( args.Length > 0 ) ? args[0] : "localhost";
			// The port stays 4403 unless a second argument parses as an integer; a non-number ends
			// the program with exit code 2.
			pCommand.Port = 4403;
			if( args.Length > 1 )
			{
				int nPort;
				if( !int.TryParse( args[1], out nPort ) )
				{
					Console.Error.WriteLine( "usage: CSAPIExample [host] [port]" );
					return 2;
				}
				pCommand.Port = nPort;
			}

			string sVersion = pCommand.getVersion();
			if( sVersion == null )
			{
				Console.Error.WriteLine( "Cannot log in to the sync server at {0}:{1}.", pCommand.Host, pCommand.Port );
				return 1;
			}
			Console.WriteLine( "Server version: {0}", sVersion );

			MIROLIX_CS_Command.MIROLIX_DeviceList pDevices = pCommand.getDeviceList();
			if( pDevices == null )
			{
				Console.Error.WriteLine( "The server sent no device list." );
				return 1;
			}

			Console.WriteLine( "Devices: {0}", pDevices.getCount() );
			foreach( MIROLIX_Device_IP pDevice in pDevices.DeviceList )
			{
				// One status request per device, so N devices cost N more round trips.
				bool bRunning = pCommand.getDeviceStatus( pDevice.DeviceId );
				Console.WriteLine( "  {0,4}  {1}  [{2}]  {3}:{4}  {5}  {6}", pDevice.DeviceId, pDevice.Name, pDevice.DeviceType,
					pDevice.HostName, pDevice.Port, bRunning ? "running" : "stopped", pDevice.Comment );
			}

			return 0;
		}
	}
}

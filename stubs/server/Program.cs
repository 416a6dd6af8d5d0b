// Stands in for the game's server: the entry point. Usage:
//   server [--port 8765] [--data stubs/server/data] [--state .server-data]
// It serves http://127.0.0.1:PORT/pot/api until it is stopped.
using System;
using System.Threading;

namespace PotServer
{
	static class Program
	{
		static int Main( string[] args )
		{
			int		port	= 8765;
			string	data	= "stubs/server/data";
			string	state	= ".server-data";
			for ( int i = 0; i + 1 < args.Length; i += 2 ) {
				switch ( args[ i ] ) {
				case "--port":	port	= int.Parse( args[ i + 1 ] ); break;
				case "--data":	data	= args[ i + 1 ]; break;
				case "--state":	state	= args[ i + 1 ]; break;
				default:
					Console.Error.WriteLine( "unknown option " + args[ i ] );
					return 2;
				}
			}
			using ( Server server = new Server( port, data, state ) ) {
				Console.WriteLine( "server: " + server.ApiUrl );
				new ManualResetEvent( false ).WaitOne();
			}
			return 0;
		}
	}
}

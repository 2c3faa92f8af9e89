// Stand-in for the game's server: starts GameServer on 127.0.0.1 (port from the first argument,
// 8085 when none) and runs until Ctrl+C or the process is stopped.
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 8085;
			if (args.Length > 0 && !int.TryParse(args[0], out port))
			{
				Console.Error.WriteLine("usage: Server [port]");
				return 1;
			}

			var done = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				done.Set();
			};

			using var server = new GameServer(port);
			server.Start();
			Console.WriteLine("server listening on " + server.BaseAddress);
			done.Wait();
			return 0;
		}
	}
}

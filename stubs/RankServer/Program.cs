// Stand-in for the game's ranking server: `dotnet run --project stubs/RankServer -- PORT`
// serves the four CGIs NetRank calls on http://127.0.0.1:PORT/cgi/ until it is stopped (Ctrl+C).
using System;
using System.Threading;

namespace RankServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8642;
			Server server = new Server();
			server.Start(port);
			Console.WriteLine("RankServer: http://127.0.0.1:" + server.GetPort() + "/cgi/");
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}

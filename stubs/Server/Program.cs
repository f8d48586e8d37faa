// A plain stand-in for the game's server (not rebuilt): the console start. Settings: --port N or SERVER_PORT
// (default 9933), SERVER_MIN_VERSION (default 1.0.0), SERVER_MAINTENANCE=1. It listens on 127.0.0.1 only.
using System;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string port = Environment.GetEnvironmentVariable("SERVER_PORT");
			for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--port") port = args[i + 1];
			if (!string.IsNullOrEmpty(port)) Server.Port = int.Parse(port);
			Server.MinVersion = Environment.GetEnvironmentVariable("SERVER_MIN_VERSION") ?? Server.MinVersion;
			Server.Maintenance = Environment.GetEnvironmentVariable("SERVER_MAINTENANCE") == "1";
			Server.Start();
			Thread.Sleep(Timeout.Infinite);
		}
	}
}

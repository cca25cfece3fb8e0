// Part of the game-server stand-in (not the real server): the command line.
//   dotnet run --project stubs/GameServer -- --port PORT [--ws-port P] [--root DIR]
// Serves until killed; prints one line per answered request.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 0, wsPort = 0;
			string root = null;
			for (int i = 0; i < args.Length; i++) {
				string next = i + 1 < args.Length ? args[i + 1] : null;
				switch (args[i]) {
					case "--port": port = int.Parse(next); i++; break;
					case "--ws-port": wsPort = int.Parse(next); i++; break;
					case "--root": root = next; i++; break;
					default:
						Console.Error.WriteLine("usage: GameServer --port PORT [--ws-port P] [--root DIR]");
						return 2;
				}
			}
			root = root ?? FindAssets(Directory.GetCurrentDirectory()) ?? FindAssets(AppContext.BaseDirectory);
			if (root == null) {
				Console.Error.WriteLine("GameServer: no src/Assets found above the current folder; give --root DIR");
				return 2;
			}

			var server = new Server(root);
			server.Logger = line => Console.Out.WriteLine(line);
			server.Start(port, wsPort);
			Console.Out.WriteLine("GameServer: " + server.BaseUrl + " rooms ws://" + Server.Host + ":" + server.WsPort
				+ RoomServer.ServicePath + " root " + server.AssetsRoot);

			var stop = new ManualResetEventSlim();
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
			stop.Wait();
			server.Stop();
			return 0;
		}

		/// <summary>src/Assets in dir or a folder above it (src/ with its Game.csproj is enough).</summary>
		static string FindAssets(string dir)
		{
			for (var d = new DirectoryInfo(dir); d != null; d = d.Parent) {
				string assets = Path.Combine(d.FullName, "src", "Assets");
				if (Directory.Exists(assets) || File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return assets;
			}
			return null;
		}
	}
}

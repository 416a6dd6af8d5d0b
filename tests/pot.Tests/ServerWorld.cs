using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

// A fresh engine world with its data in a temporary folder, and the server stand-in on 127.0.0.1
// serving the master set of stubs/server/data, for the tests that run the game's calls.
public class ServerWorld : IDisposable
{
	public readonly string dir = Path.Combine(Path.GetTempPath(), "pot-world-" + Guid.NewGuid().ToString("N"));
	public readonly PotServer.Server server;
	readonly MonoBehaviour host;

	public ServerWorld()
	{
		Engine.reset();
		PlayerPrefs.reset();
		Application.dataFolder = Path.Combine(dir, "player");
		server = new PotServer.Server(freePort(), Path.Combine(RepoRoot, "stubs/server/data"), Path.Combine(dir, "server"));
		pot.Env.contentsUrl = server.ApiUrl;
		pot.Env.PlayerID = 0;
		host = new GameObject("test").AddComponent<MonoBehaviour>();
	}

	public static string RepoRoot
	{
		get
		{
			string at = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(at, "pot.slnx")))
			{
				at = Path.GetDirectoryName(at);
			}
			return at;
		}
	}

	public static int freePort()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Runs the routine as a coroutine of the world, a frame at a time, until it ends.
	public void run(IEnumerator routine)
	{
		Coroutine co = host.StartCoroutine(routine);
		for (int i = 0; i < 3000 && !co.done; i++)
		{
			Engine.runFrame();
		}
		Xunit.Assert.True(co.done, "the routine did not end");
	}

	// Runs frames until the condition holds.
	public void until(Func<bool> condition)
	{
		for (int i = 0; i < 3000 && !condition(); i++)
		{
			Engine.runFrame();
		}
		Xunit.Assert.True(condition(), "the world did not get there");
	}

	public void Dispose()
	{
		pot.MstData.releaseAll();
		server.Dispose();
		Engine.reset();
		PlayerPrefs.reset();
		Directory.Delete(dir, true);
	}
}

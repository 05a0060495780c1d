using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps static instances and events: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh player: an empty data folder and the content server stand-in serving its own copy of
/// stubs/content. Launch() starts the game as the example does.
/// </summary>
public abstract class Game : IDisposable
{
	protected readonly string dataPath = Directory.CreateTempSubdirectory("data").FullName;
	protected readonly string content = Directory.CreateTempSubdirectory("content").FullName;
	protected readonly string host;
	protected readonly StringWriter log = new StringWriter();
	private readonly TextWriter console = Console.Out;
	private readonly Process server;

	protected Game()
	{
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs", "content")))
			root = Path.GetDirectoryName(root);
		foreach (string file in Directory.GetFiles(Path.Combine(root, "stubs", "content"), "*", SearchOption.AllDirectories)) {
			string copy = Path.Combine(content, Path.GetRelativePath(Path.Combine(root, "stubs", "content"), file));
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
		listener.Start();
		int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		server = Process.Start(new ProcessStartInfo("python3", $"-m http.server --bind 127.0.0.1 --directory \"{content}\" {port}") { RedirectStandardError = true, RedirectStandardOutput = true });
		server.BeginErrorReadLine();
		server.BeginOutputReadLine();
		for (int i = 0; i < 100; i++) {
			try { new TcpClient("127.0.0.1", port).Dispose(); break; } catch (SocketException) { System.Threading.Thread.Sleep(50); }
		}
		host = "http://127.0.0.1:" + port;
		Environment.SetEnvironmentVariable("WWW_HOST", host);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
		Console.SetOut(log);
	}

	private static Dictionary<FieldInfo, object> statics;

	/// <summary>
	/// Starts the game as a new process would: the game's statics as the first launch found them,
	/// the scene built.
	/// </summary>
	protected void Launch(bool run = true)
	{
		if (statics == null) {
			statics = new Dictionary<FieldInfo, object>();
			foreach (Type type in typeof(TableController).Assembly.GetTypes())
				foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!field.IsLiteral && !type.ContainsGenericParameters)
						statics[field] = field.GetValue(null);
		}
		foreach (var pair in statics)
			pair.Key.SetValue(null, pair.Value);
		EngineLoop.Reset();
		Scene.Build();
		EngineLoop.Load();
		if (run)
			EngineLoop.RunUntilIdle();
	}

	protected void Click(string name)
	{
		GameObject obj = GameObject.Find(name);
		Assert.True(obj != null, name + " is not shown");
		UICamera.Click(obj);
		EngineLoop.RunUntilIdle();
	}

	protected bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	/// <summary>
	/// Launches, downloads the dealer and sits down at her table with the bet placed.
	/// </summary>
	protected TableController Play(string dealer = "Anna")
	{
		Launch();
		Click(dealer);
		if (!Shown("Table"))
			Click(dealer);
		return TableController.Get();
	}

	protected bool Played(string clip)
	{
		return log.ToString().Contains(clip + ".mp4 at volume");
	}

	/// <summary>
	/// Deals these cards next (ranks: 1 the ace, 11 to 13 the faces), spades.
	/// </summary>
	protected static void Stack(TableController table, params int[] ranks)
	{
		table.shoe.Clear();
		foreach (int rank in ranks)
			table.shoe.Add(rank - 1);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(EngineLoop.Exceptions);
		server.Kill();
		server.WaitForExit();
		Directory.Delete(dataPath, true);
		Directory.Delete(content, true);
	}
}

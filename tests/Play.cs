using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a fresh world holding the example's scenes, with what the game prints
/// captured, and plays it as a player would.
/// </summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter();

	protected Play()
	{
		Console.SetOut(log);
		Engine.Reset();
		Scenes.Register();
		// Nothing listens there, so a test's ad requests fail at once unless it starts the stand-in server.
		Scenes.AdServer = "http://127.0.0.1:1";
		UnityEngine.Random.InitState(3);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected string Log { get { return log.ToString(); } }

	protected int Count(string text)
	{
		return Log.Split('\n').Count(line => line.Contains(text));
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) where T : class
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static void Wait(float seconds)
	{
		Host.Wait(seconds);
	}

	protected static void Tap(float x, float y)
	{
		Host.Tap(x, y);
	}

	protected static void Tap(Vector3 point)
	{
		Host.Tap(point.x, point.y);
	}

	protected static void Click(string name)
	{
		Host.Click(name);
	}

	protected static void Back()
	{
		Host.Back();
	}

	protected static void Load(int scene)
	{
		Engine.LoadScene(scene);
		Wait(0.1f);
	}

	protected static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Host.Step)
			Wait(Host.Step);
		return done();
	}

	/// <summary>Picks a level from the level selection, the tutorial done unless asked for.</summary>
	protected static void Pick(int level, bool tutorial = false)
	{
		PlayerPrefs.SetInt("Level" + level, 1);
		if (!tutorial)
			PlayerPrefs.SetInt("Tutorial", 1);
		Load(1);
		Click("Level" + level);
		Wait(0.1f);
	}

	protected static Customer[] Guests
	{
		get { return Engine.Scene.Select(g => g.GetComponent<Customer>()).Where(c => c != null).ToArray(); }
	}

	protected static Vector3 Staff(int service)
	{
		return new Vector3(-1.57f - 0.75f * service, -1.38f, 0);
	}

	protected static GameObject Request(GameObject door)
	{
		return door.transform.GetChild(3).gameObject;
	}

	protected static bool Out(Customer guest)
	{
		return guest.canTapped && guest.transform.GetChild(1).gameObject.activeSelf;
	}

	/// <summary>The first guest, seated on sofa 0.</summary>
	protected static Customer Seated(int level = 2, bool tutorial = false)
	{
		Pick(level, tutorial);
		Wait(10);
		return Guests[0];
	}

	protected static Customer AtDesk(int level = 2, bool tutorial = false)
	{
		Customer guest = Seated(level, tutorial);
		Tap(-0.72f, -2.11f);
		Wait(4.1f);
		return guest;
	}

	/// <summary>A guest given its key, sent to its room and waiting there with a request.</summary>
	protected static GameObject Requesting(Customer guest)
	{
		Tap(1.45f, -1.16f);
		Wait(1.1f);
		GameObject door = guest.room;
		Tap(door.transform.position);
		Assert.True(Until(() => Request(door).activeSelf, 40));
		return door;
	}

	protected static void Serve(GameObject door)
	{
		Tap(Request(door).transform.position);
		Tap(Staff(Request(door).GetComponent<demandTapping>().demandNumber));
		Wait(3.1f);
	}

	/// <summary>Serves each request until the guest comes out, then taps it to check out.</summary>
	protected static void CheckOut(Customer guest, GameObject door)
	{
		while (Until(() => Request(door).activeSelf || Out(guest), 12) && !Out(guest))
			Serve(door);
		Tap(guest.transform.position);
	}
}

/// <summary>The stand-in ad server of stubs/adserver, on a free port of this machine.</summary>
public sealed class AdServer : IDisposable
{
	readonly Process process;
	public readonly string Address;

	public AdServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "stubs", "adserver")))
			root = Path.GetDirectoryName(root);
		process = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + Path.Combine(root, "stubs", "adserver")) { RedirectStandardError = true });
		Address = "http://127.0.0.1:" + port;
		for (int i = 0; i < 100; i++)
			try
			{
				new TcpClient("127.0.0.1", port).Dispose();
				break;
			}
			catch (SocketException)
			{
				Thread.Sleep(100);
			}
	}

	public void Dispose()
	{
		process.Kill();
	}
}

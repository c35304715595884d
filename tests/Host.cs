using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

// The engine stand-in is one shared world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' host. Once, it starts the game as the phone would: Android, stored values in a fresh
/// folder, the discount setting pointed at a server on this machine; Common wakes and starts.
/// Before each test it empties the world and the stored values.
/// </summary>
static class Host
{
	public static readonly LocalServer Server;

	static Host()
	{
		Engine.DataPath = Path.Combine(Path.GetTempPath(), "engine-standin-tests-" + Environment.ProcessId);
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Server = new LocalServer(port);
		Server.Files["/announcement.png"] = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "served", "announcement.png"));
		Offer(true);
		defines.DISCOUNT_URL = Server.Url + "discount.json";
		Engine.Platform = RuntimePlatform.Android;
		// The first script to use Common runs its static constructor: Common wakes, then starts.
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Common).TypeHandle);
		Engine.Run(0.1f);
	}

	/// <summary>Serves discount.json: an offer that ends in three days (and an hour), open or
	/// closed, with item 1 at 4.</summary>
	public static void Offer(bool open)
	{
		long end = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 3 * 86400 + 3600;
		string json = "{\"opendiscount\":" + (open ? 1 : 0) + ",\"endtime\":" + end + ",\"imgurl\":\"" + Server.Url
			+ "announcement.png\",\"item\":[{\"id\":1,\"price\":4}]}";
		Server.Files["/discount.json"] = Encoding.UTF8.GetBytes(json);
	}

	/// <summary>An empty world without stored values; the settings and the flags of Common that
	/// outlive a scene are as at the start.</summary>
	public static void Begin()
	{
		Engine.Load("");
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Engine.Platform = RuntimePlatform.Android;
		defines.CARRY_ID = 4;
		CmBillingAndroid.Instance.AnswerPaid(false);
		Common common = Common.instance;
		common.setShopOpen(false);
		common.setIsTrack(false);
		common.setIsSplit(false);
		common.setIsSign(true);
		common.RequestVideoAdBack("");
		GameControl.isMusicOn = true;
		Umeng.Analytics.Recorded.Clear();
	}

	/// <summary>Registers the scene, loads it and runs one frame, so its objects have started.</summary>
	public static void Load(string scene, Action build)
	{
		Engine.RegisterScene(scene, build);
		Engine.Load(scene);
		Engine.Step();
	}

	/// <summary>Loads a level of Scenes.Level and waits until its first bullet is in play.</summary>
	public static GameControl Level(string scene, bool diamondLevel, Action<GameControl> setup, params Vector2[] targets)
	{
		Load(scene, () => setup(Scenes.Level(diamondLevel, targets)));
		Engine.Run(1.6f);
		return Camera.main.GetComponent<GameControl>();
	}

	public static void Click(string name) { GameObject.Find(name).SendMessage("OnClick"); }

	/// <summary>Aims at the point and releases; the bullet flies.</summary>
	public static GameObject Fire(Vector2 at)
	{
		GameObject bullet = GameObject.FindWithTag("Bullet");
		Engine.Pointer(at);
		Engine.Press();
		Engine.Step();
		Engine.Release();
		Engine.Step();
		return bullet;
	}

	/// <summary>A contact of the bullet with what it hits, from below.</summary>
	public static void Hit(GameObject bullet, GameObject other) { Engine.Contact(bullet, other, new Vector2(0, -1)); }

	/// <summary>The text of the newest info window.</summary>
	public static string Info()
	{
		UILabel label = UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>().LastOrDefault(l => l.transform.parent != null && l.transform.parent.name == "pub_InfoWindow(Clone)");
		return label == null ? null : label.text;
	}

	public static bool Exists(string name) { return GameObject.Find(name) != null; }
}

public abstract class GameTest
{
	protected GameTest() { Host.Begin(); }
}

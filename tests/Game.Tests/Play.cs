/*
 * Helpers that every test uses to start the player on a scene, send it commands and look into the
 * objects it holds. Start replaces the previous in-process server, opens an emptied prefs file and
 * writes the given prefs. It then writes a settings file that maps host names to the server's port
 * or to an unused one, and resets static state before GamePlayer.Start. The other helpers find
 * objects by name, reach non-public members by reflection, and build the lanes, customers and
 * items that the game tests place by hand. Tests run one at a time because they all share this
 * static server, the one prefs file and the player's static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Facebook;
using Server;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the player on a scene, as its start command does, with fresh PlayerPrefs and the
// server stand-in running in-process (or, offline, nothing listening where it is mapped).
static class Play
{
	/// <summary>
	/// The running server, which each Start replaces; tests reach it to add leaderboard entries.
	/// </summary>
	public static GameServer server;
	/// <summary>
	/// Each test process gets its own folder holding the prefs and settings files, and every Start
	/// rewrites both.
	/// </summary>
	static readonly string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

	public static void Start(string scene, bool online = true, params object[] prefs)
	{
		// The previous test's server is stopped before a new one is made on a new free port.
		if (server != null) server.Stop();
		server = new GameServer(FreePort());
		server.Start();
		Directory.CreateDirectory(dir);
		string prefsFile = Path.Combine(dir, "test.prefs");
		// Deleting the file before opening it gives each scene an empty set of prefs.
		File.Delete(prefsFile);
		PlayerPrefs.Open(prefsFile);
		// prefs holds name-value pairs. Int values are stored with SetInt and any other value is
		// cast to string, so "notFirstRun", 1 sets an int and "GUID", "me" sets a string. An odd
		// count fails on the missing value.
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is int) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
		}
		// Offline, the hosts point at a port that FreePort found free and that nothing listens on,
		// so the game's requests fail to connect.
		string address = "127.0.0.1:" + (online ? server.Port : FreePort());
		string settings = Path.Combine(dir, "test.settings");
		File.WriteAllLines(settings, new[] { "host scores.example " + address, "host messages.example " + address, "host 173.194.32.240 127.0.0.1", "prefs " + prefsFile });
		// These statics outlive scenes and tests, so each one is reset here before the player
		// starts.
		pmaConfig.image = null;
		pmaConfig.showOnStartUp = false;
		facebookController.gvFbInit = false;
		FB.IsLoggedIn = false;
		GA_Queue.Clear();
		adaConfig.gvBannerIsActive = false;
		gameAnalyticsManager.setLastLevel(null);
		// A fixed seed makes chance-based picks repeat from run to run; the weighted-choice test
		// relies on this.
		UnityEngine.Random.seed = 7;
		PlayerLoop.echo = false;
		GamePlayer.Start(scene, settings);
	}

	static int FreePort()
	{
		// Binding to port 0 lets the system pick a free port, which is read back before the
		// listener is released.
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public static void Do(params string[] commands)
	{
		// Every command must return an empty string; any other reply fails the test and shows that
		// text as the actual value.
		foreach (string c in commands) Xunit.Assert.Equal(string.Empty, GamePlayer.Command(c));
	}

	/// <summary>
	/// GameObject.Find returns null for a missing name, so Text and Get throw when the named object
	/// is absent.
	/// </summary>
	public static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static bool Printed(string line) { return PlayerLoop.output.Contains(line); }

	/// <summary>
	/// Every object that carries a pickupItem or a nonPickupItem counts as an item.
	/// </summary>
	public static List<GameObject> Items()
	{
		List<GameObject> items = new List<GameObject>();
		foreach (GameObject go in PlayerLoop.objects)
			if (go.GetComponent<pickupItem>() != null || go.GetComponent<nonPickupItem>() != null) items.Add(go);
		return items;
	}

	public static object Call(object target, string method, params object[] args)
	{
		// Looks up the instance method by name, public or not, so the game's non-public methods
		// can be driven directly.
		return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
	}

	public static object Field(object target, string field)
	{
		// DeclaredOnly limits each lookup to a single type, so the loop walks up the base types.
		// Null means no type in the chain has the field.
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue(target);
		}
		return null;
	}

	// The game scene on its first run: the tutorial holds the round back, so the belt is the
	// test's own; the lanes are opened at speed 4 and items are put on as customers do.
	public static lane[] Belt()
	{
		Start("game");
		Do("wait 0.1");
		lane[] lanes = new lane[3];
		for (int i = 0; i < 3; i++)
		{
			lanes[i] = Get<lane>("lane" + i);
			// Each lane is opened and set to speed 4 by hand, and several tests compare against
			// that speed.
			lanes[i].setIsActive();
			lanes[i].setLaneSpeed(4);
		}
		return lanes;
	}

	public static customer Customer(int kind, lane onLane)
	{
		// The prefab is picked from the game controller's customer list by kind, and the customer
		// starts below the lane at y -4.
		GameObject prefab = Get<gameController>("gameController").ga_customers[kind];
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector2(onLane.transform.position.x, -4), Quaternion.identity);
		customer c = go.GetComponent<customer>();
		// The lane and the customer are linked both ways, and a 0.1-second wait lets the new
		// customer start before it is returned.
		c.rememberLane(onLane.gameObject);
		onLane.placeCustomerOnLane(go);
		Do("wait 0.1");
		return c;
	}

	// 0, 1: cupcakes; 2: wrench; 3: penalty item.
	public static GameObject Drop(int item, lane onLane, customer from = null)
	{
		// Item prefabs always come from the first customer prefab, whichever customer is passed.
		// Indexes 0 and 1 pick from gaItem, and 2 and 3 pick from ga_nonPickup, so 3 means
		// ga_nonPickup[1].
		customer any = Get<gameController>("gameController").ga_customers[0].GetComponent<customer>();
		Rigidbody2D prefab = item < 2 ? any.gaItem[item] : any.ga_nonPickup[item - 2];
		GameObject go = ((Rigidbody2D)UnityEngine.Object.Instantiate(prefab, new Vector2(onLane.transform.position.x, -4), Quaternion.identity)).gameObject;
		GameObject c = from == null ? null : from.gameObject;
		// The item remembers its lane and its customer; the customer is null when none is given.
		if (item < 2) { go.GetComponent<pickupItem>().rememberLane(onLane.gameObject); go.GetComponent<pickupItem>().rememberCustomer(c); }
		else { go.GetComponent<nonPickupItem>().rememberLane(onLane.gameObject); go.GetComponent<nonPickupItem>().rememberCustomer(c); }
		return go;
	}
}

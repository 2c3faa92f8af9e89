// Stand-in for the Unity player: reads its settings, loads a scene, and turns commands (one a
// line) into input and frames, printing what the screen shows. Tests drive it through Command.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GamePlayer
{
	// Settings: "host NAME ADDRESS[:PORT]" lines map what the code names to this machine;
	// "prefs FILE" names the PlayerPrefs file (relative to the working directory).
	public static void Start(string scene, string settingsFile)
	{
		PlayerLoop.Reset();
		PlayerLoop.hosts.Clear();
		foreach (string line in File.ReadAllLines(settingsFile))
		{
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 3 && words[0] == "host") PlayerLoop.hosts[words[1]] = words[2];
			if (words.Length == 2 && words[0] == "prefs") PlayerPrefs.Open(words[1]);
		}
		Scenes.Register();
		PlayerLoop.LoadScene(scene);
	}

	public static int Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "menu", Path.Combine(AppContext.BaseDirectory, "player.settings"));
		string line;
		while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
		{
			string answer = Command(line);
			if (answer.Length > 0) Console.Write(answer);
		}
		return 0;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Mouse(bool pressed, float x, float y)
	{
		Input.SetMouse(pressed, Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
		PlayerLoop.Frame();
	}

	// Runs one command; returns what it prints besides the engine's own lines.
	public static string Command(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return string.Empty;
		string rest = words.Length > 1 ? words[1] : string.Empty;
		string[] xy = rest.Split(' ');
		switch (words[0])
		{
			case "wait":
				PlayerLoop.Run(Number(rest));
				break;
			case "click":
				GameObject target = Button(rest);
				if (target == null) return "no button " + rest + "\n";
				Vector3 p = target.transform.position + target.GetComponent<BoxCollider>().center;
				Mouse(true, p.x, p.y);
				Mouse(false, p.x, p.y);
				break;
			case "press":
			case "move":
				Mouse(true, Number(xy[0]), Number(xy[1]));
				break;
			case "release":
				Vector3 at = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				Mouse(false, at.x, at.y);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest));
				PlayerLoop.Frame();
				break;
			case "type":
				Input.Type(rest);
				PlayerLoop.Frame();
				break;
			case "show":
				return Show();
			case "quit":
				PlayerLoop.quit = true;
				break;
			default:
				return "commands: wait S, click NAME, press X Y, move X Y, release, key NAME, type TEXT, show, quit\n";
		}
		return string.Empty;
	}

	// The active object of that name with a collider to click.
	public static GameObject Button(string name)
	{
		foreach (GameObject go in PlayerLoop.objects)
			if (go.name == name && go.activeInHierarchy && go.GetComponent<BoxCollider>() != null) return go;
		return null;
	}

	// Every active text with its object's name, the sprites shown, the player's and the items' places.
	public static string Show()
	{
		StringBuilder s = new StringBuilder("scene " + PlayerLoop.sceneName + " at " + Time.timeSinceLevelLoad.ToString("0.0", CultureInfo.InvariantCulture) + "s\n");
		foreach (GameObject go in PlayerLoop.objects)
		{
			if (!go.activeInHierarchy) continue;
			TextMesh mesh = go.GetComponent<TextMesh>();
			GUIText gui = go.GetComponent<GUIText>();
			string text = mesh != null ? mesh.text : gui != null && gui.enabled ? gui.text : null;
			if (!string.IsNullOrEmpty(text)) s.Append("  text ").Append(go.name).Append(": ").Append(text.Replace("\n", " / ")).Append('\n');
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled && sprite.sprite != null) s.Append("  sprite ").Append(go.name).Append(": ").Append(sprite.sprite.name).Append('\n');
			GUITexture picture = go.GetComponent<GUITexture>();
			if (picture != null) s.Append("  picture ").Append(go.name).Append('\n');
			if (go.name == "player" || go.GetComponent<pickupItem>() != null || go.GetComponent<nonPickupItem>() != null)
				s.Append("  at ").Append(go.transform.position).Append(' ').Append(go.name).Append('\n');
		}
		return s.ToString();
	}
}

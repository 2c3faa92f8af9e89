// Stand-in for the Unity 4 engine: scene loading, quitting and addresses, PlayerPrefs kept in a
// file, and WWW and Ping that reach only the hosts mapped to this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel(string name) { PlayerLoop.LoadLevel(name); }
		public static void OpenURL(string url) { PlayerLoop.Print("url", url); }

		public static void Quit()
		{
			PlayerLoop.quit = true;
			PlayerLoop.Print("quit", "application quit");
		}
	}

	// Values live in the file that Open names (the player's setting), written on every change.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		public static void Open(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string value = Uri.UnescapeDataString(parts[2]);
				values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? (object)int.Parse(value) : value;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; Save(); }
		public static void SetString(string key, string value) { values[key] = value; Save(); }

		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
				lines.Add((pair.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value.ToString()));
			File.WriteAllLines(file, lines);
		}
	}

	// A real HTTP GET, made at once; a host that is not mapped to this machine is never contacted.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		public readonly string url;
		public string text = string.Empty;
		public byte[] bytes = new byte[0];
		public string error;
		public bool isDone = true;

		public WWW(string url)
		{
			this.url = url;
			int start = url.IndexOf("://") + 3;
			int end = url.IndexOfAny(new[] { '/', '?' }, start);
			if (end < 0) end = url.Length;
			string mapped;
			if (start < 3 || !PlayerLoop.hosts.TryGetValue(url.Substring(start, end - start), out mapped))
			{
				error = "Couldn't resolve host name";
				return;
			}
			try
			{
				HttpResponseMessage response = client.GetAsync("http://" + mapped + url.Substring(end)).GetAwaiter().GetResult();
				bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				text = System.Text.Encoding.UTF8.GetString(bytes);
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }

		// Reads the size from the PNG header; the pixels are not kept.
		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (bytes.Length < 24 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G') return;
			tex.width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
			tex.height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
		}
	}

	// A real ping of the mapped address, made at once; an unmapped address never completes.
	public class Ping
	{
		public readonly string ip;
		public readonly bool isDone;
		public readonly int time = -1;

		public Ping(string address)
		{
			ip = address;
			string mapped;
			if (!PlayerLoop.hosts.TryGetValue(address, out mapped)) return;
			try
			{
				System.Net.NetworkInformation.PingReply reply = new System.Net.NetworkInformation.Ping().Send(mapped.Split(':')[0], 1000);
				isDone = reply.Status == System.Net.NetworkInformation.IPStatus.Success;
				if (isDone) time = (int)reply.RoundtripTime;
			}
			catch (Exception) { }
		}
	}
}

// Stand-in for the game's server: the leaderboard (scores.example) and the cross-promotion
// messages (messages.example), served on 127.0.0.1 with the scores kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
	public class GameServer : IDisposable
	{
		public const string PrivateKey = "secret";
		public const string ImageURL = "http://messages.example/pma/image.png";

		private class Entry
		{
			public long Seq;
			public string Guid, Name, GameName;
			public int Score, Badge;
			public DateTime Time;
		}

		private readonly List<Entry> entries = new List<Entry>();
		private long nextSeq;
		private HttpListener listener;
		private Thread thread;

		public GameServer(int port)
		{
			Port = port;
		}

		public int Port { get; }
		public string BaseAddress => "http://127.0.0.1:" + Port + "/";

		public void Start()
		{
			listener = new HttpListener();
			listener.Prefixes.Add(BaseAddress);
			listener.Start();
			thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
			thread.Start();
		}

		public void Stop()
		{
			if (listener == null)
				return;
			listener.Close();
			thread.Join();
			listener = null;
			thread = null;
		}

		public void Dispose()
		{
			Stop();
		}

		/// <summary>Lowercase MD5 hex of name + score + the private key, as the client sends it.</summary>
		public static string Hash(string name, int score)
		{
			byte[] md5 = MD5.HashData(Encoding.UTF8.GetBytes(name + score + PrivateKey));
			return Convert.ToHexString(md5).ToLowerInvariant();
		}

		/// <summary>Stores a score with the given time (AddScore.php uses DateTime.UtcNow).</summary>
		public void AddScore(string guid, string name, int score, int badge, string gamename, DateTime time)
		{
			lock (entries)
			{
				entries.Add(new Entry
				{
					Seq = nextSeq++, Guid = guid, Name = name, Score = score,
					Badge = badge, GameName = gamename, Time = time
				});
			}
		}

		private void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return; // the listener was stopped
				}
				try
				{
					Handle(context);
				}
				catch (Exception e)
				{
					try { Send(context, 500, e.Message); } catch (Exception) { }
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			string raw = context.Request.RawUrl ?? "/";
			int q = raw.IndexOf('?');
			string path = q < 0 ? raw : raw.Substring(0, q);
			Dictionary<string, string> query = ParseQuery(q < 0 ? "" : raw.Substring(q + 1));
			string Get(string key) => query.TryGetValue(key, out string v) ? v : "";

			switch (path)
			{
				case "/AddScore.php":
					string name = Get("name");
					if (!int.TryParse(Get("score"), out int score))
					{
						Send(context, 400, "bad score");
						return;
					}
					if (Get("hash") != Hash(name, score))
					{
						Send(context, 403, "wrong hash");
						return;
					}
					int.TryParse(Get("badge"), out int badge);
					AddScore(Get("guid"), name, score, badge, Get("gamename"), DateTime.UtcNow);
					Send(context, 200, "");
					return;
				case "/TopScores.php":
				case "/TopScoresWeekly.php":
					var top = new StringBuilder();
					foreach (Entry e in Bests(Get("gamename"), path == "/TopScoresWeekly.php").Take(10))
						top.Append(e.Name).Append('\t').Append(e.Score).Append('\n');
					Send(context, 200, top.ToString());
					return;
				case "/GetBestResultGuid.php":
				case "/GetBestResultGuidWeekly.php":
					List<Entry> bests = Bests(Get("gamename"), path == "/GetBestResultGuidWeekly.php");
					int index = bests.FindIndex(e => e.Guid == Get("guid"));
					if (index < 0)
					{
						Send(context, 200, "");
						return;
					}
					Entry best = bests[index];
					Send(context, 200, (index + 1) + "\t" + best.Name + "\t" + best.Score + "\t" +
						best.Badge + "\t" + bests.Count);
					return;
				case "/pma/GetMessageActivation.php":
					string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "messages.json"));
					JsonObject message = JsonNode.Parse(json).AsObject();
					message["imageURL"] = ImageURL;
					Send(context, 200, message.ToJsonString());
					return;
				case "/pma/image.png":
					byte[] png = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "image.png"));
					Send(context, 200, "image/png", png);
					return;
				default:
					Send(context, 404, "not found");
					return;
			}
		}

		/// <summary>Each player's best score for the game, highest first; ties go to the earlier entry.</summary>
		private List<Entry> Bests(string gamename, bool weekly)
		{
			DateTime since = weekly ? DateTime.UtcNow.AddDays(-7) : DateTime.MinValue;
			lock (entries)
			{
				return entries
					.Where(e => e.GameName == gamename && e.Time >= since)
					.OrderByDescending(e => e.Score).ThenBy(e => e.Seq)
					.GroupBy(e => e.Guid)
					.Select(g => g.First())
					.OrderByDescending(e => e.Score).ThenBy(e => e.Seq)
					.ToList();
			}
		}

		/// <summary>Decodes a query string escaped by WWW.EscapeURL, where '+' stands for a space.</summary>
		private static Dictionary<string, string> ParseQuery(string query)
		{
			var result = new Dictionary<string, string>();
			foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				string value = eq < 0 ? "" : pair.Substring(eq + 1);
				result[Decode(key)] = Decode(value);
			}
			return result;
		}

		private static string Decode(string s)
		{
			return Uri.UnescapeDataString(s.Replace('+', ' '));
		}

		private static void Send(HttpListenerContext context, int status, string text)
		{
			Send(context, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
		}

		private static void Send(HttpListenerContext context, int status, string contentType, byte[] body)
		{
			HttpListenerResponse response = context.Response;
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}
}

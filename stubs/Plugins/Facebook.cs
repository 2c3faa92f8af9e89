// Stand-in for the Facebook SDK for Unity: FB.Init, Login, Feed and AppRequest as the game calls
// them. No network: it signs in on the next frame, prints what it would post ([fb] lines) and
// calls back with JSON results.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public delegate void FacebookDelegate(FBResult result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public class FBResult
	{
		public string Text { get; private set; }
		public string Error { get; private set; }

		public FBResult(string text, string error = null)
		{
			Text = text;
			Error = error;
		}
	}

	public static class FB
	{
		private const string UserId = "1000001";
		private static int nextId = 1;

		/// <summary>True once a login has completed; tests may set it back to false.</summary>
		public static bool IsLoggedIn { get; set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			if (onInitComplete != null) onInitComplete();
		}

		/// <summary>Logs in on the next frame, then calls back (never during this call).</summary>
		public static void Login(string scope, FacebookDelegate callback)
		{
			PlayerLoop.Print("fb", "login requested: " + scope);
			PlayerLoop.Later(() =>
			{
				IsLoggedIn = true;
				PlayerLoop.Print("fb", "logged in as " + UserId);
				if (callback != null)
				{
					callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + UserId + "\",\"access_token\":\"stand-in-token\"}"));
				}
			});
		}

		public static void Feed(string toId, string link, string linkName, string linkCaption,
			string linkDescription, string picture, string mediaSource, string actionName,
			string actionLink, string reference, Dictionary<string, string[]> properties,
			FacebookDelegate callback)
		{
			PlayerLoop.Print("fb", "feed: name=\"" + linkName + "\" caption=\"" + linkCaption
				+ "\" description=\"" + linkDescription + "\" link=" + link + " picture=" + picture);
			if (callback != null)
			{
				callback(new FBResult("{\"id\":\"" + UserId + "_" + (nextId++) + "\"}"));
			}
		}

		public static void AppRequest(string message, string[] to, string filters, string[] excludeIds,
			int? maxRecipients, string data, string title, FacebookDelegate callback)
		{
			PlayerLoop.Print("fb", "app request: title=\"" + title + "\" message=\"" + message + "\"");
			if (callback != null)
			{
				callback(new FBResult("{\"request\":\"" + (nextId++) + "\",\"to\":[]}"));
			}
		}
	}
}

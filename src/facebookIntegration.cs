/*
 * Posts feed stories and sends friend invites through the Facebook SDK, logging the player in
 * first when needed. OnEnable starts FB.Init at most once across instances by checking and setting
 * facebookController.gvFbInit. postFbFeed and inviteFriend each pass their follow-up method as the
 * login callback, or call it directly when the player is already logged in. Invite outcomes are
 * written to gvFbRequestSent, and successful invites and feed posts are reported through
 * gameAnalyticsManager.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

using Facebook;

public class facebookIntegration : MonoBehaviour
{
	/// <summary>
	/// Values of gvFbRequestSent: gcInProgress while an invite is pending, then gcTrue or gcFalse
	/// from appRequestCallback.
	/// </summary>
	public const string gcFalse = "false";
	public const string gcTrue = "true";
	public const string gcInProgress = "inProgress";
	
	private bool gvIsInit = false;
	private string gvLastResponse = string.Empty;
	
	public string gvFeedToId = string.Empty;
	public string gvFeedLink = string.Empty;
	public string gvFeedLinkName = string.Empty;
	public string gvFeedLinkCaption = string.Empty;
	public string gvFeedLinkDescription = string.Empty;
	public string gvFeedPicture = string.Empty;
	public string gvFeedMediaSource = string.Empty;
	public string gvFeedActionName = string.Empty;
	public string gvFeedActionLink = string.Empty;
	public string gvFeedReference = string.Empty;
	/// <summary>
	/// Feed arguments saved by postFbFeed, because postFeed may run later as a login callback that
	/// receives only an FBResult.
	/// </summary>
	private string gvLinkDescr;
	private string gvPictureUrl;
	private string gvLinkName;
	public string gvFbRequestSent;
	
	private bool gvDebug;
	
	private void OnEnable()
	{
		gvDebug = true;
		gvFbRequestSent = gcInProgress;
		if(!facebookController.gvFbInit)
		{
			if(gvDebug)
			{
				Debug.Log("fb init.");
			}
			
			// The flag is set before FB.Init is called, so an instance enabled while
			// initialisation is still running does not start it again.
			facebookController.gvFbInit = true;
			CallFBInit();
		}
		else
		{
			if(gvDebug)
			{
				Debug.Log("fb was already initialized.");
			}
		}
	}
	
	private void CallFBInit()
	{
		FB.Init(OnInitComplete, OnHideUnity);
	}
	
	public void postFbFeed(string ivPictureUrl, string ivLinkName, string ivLinkDescr)
	{
		if(gvDebug)
		{
			Debug.Log(">>> starting postFbFeed");
		}

		gvLinkDescr = ivLinkDescr;
		gvPictureUrl = ivPictureUrl;
		gvLinkName = ivLinkName;
		// postFeed is passed as the login callback so the post can follow once login returns.
		if(!FB.IsLoggedIn)
		{
			if(gvDebug)
			{
				Debug.Log(">>> user is not logged in => display fb login and start feed");
			}
			login(postFeed);
		} 

		if(FB.IsLoggedIn)
		{
			if(gvDebug)
			{
				Debug.Log(">>> user is logged in => post feed");
			}
			postFeed(null);
		}
	}
	
	private void login(FacebookDelegate ivCallbackMethod)
	{
		if(gvDebug)
		{
			Debug.Log(">>> login started");
		}
		// Requests the email and publish_actions permissions; the callback receives the login's
		// FBResult.
		FB.Login("email,publish_actions", ivCallbackMethod );
	}
	
	private void postFeed(FBResult result)
	{
		if(gvDebug)
		{
			Debug.Log(">>> starting postFeed");
			if(result != null)
			{
				Debug.Log(">>> THIS IS THE RESULT TEXT of the login: " + result.Text);
	            Debug.Log(">>> THE ERROR of the login: " + result.Error);
			}
		}
		if(FB.IsLoggedIn)
		{
			Dictionary<string, string[]> lvParams = null;
			
			// The link and caption are fixed strings; name, description and picture come from the
			// last postFbFeed call, and the result goes to LogCallback.
			FB.Feed( gvFeedToId, "https://www.facebook.com/examplegame", gvLinkName, "Grab the Cupcakes", gvLinkDescr, gvPictureUrl, gvFeedMediaSource, gvFeedActionName, gvFeedActionLink, gvFeedReference, lvParams, this.LogCallback);
		} else
		{
			if(gvDebug)
			{
				Debug.Log(">>> FB.IsLoggedIn = false");
			}
		}	
	}
	
	public void inviteFriend()
	{
		if(gvDebug)
		{
			Debug.Log(">>> invite friend");
		}
		
		if(!FB.IsLoggedIn)
		{
			login(appRequest);
		} 

		if(FB.IsLoggedIn)
		{
			appRequest(null);			
		}
	}
	
	private void appRequest(FBResult result)
	{
		if(FB.IsLoggedIn)
		{
			// Reset to in progress so a status left from an earlier invite is not read while this
			// one is open.
			gvFbRequestSent = gcInProgress;
			FacebookDelegate callback = this.appRequestCallback;
			FB.AppRequest(
				"Circles is a sytlish new game! Check it out.",
                null,
				"",
                null,
                null, 
                "",
                "Play circles!",
                callback
                );
		}
	}
	
	private void appRequestCallback(FBResult result)
	{
		if(gvDebug)
		{
			Debug.Log("appRequestCallback");
		}
		
		if(result != null)
		{
			var responseObject = Json.Deserialize(result.Text) as Dictionary<string, object>;
			object obj = 0;
			
			// A response holding a request key counts as sent; any other parsed response, such as
			// a cancelled dialog, counts as not sent.
			if(responseObject.TryGetValue("request", out obj))
			{
				if(gvDebug)
				{
					Debug.Log("Request sent");
				}
				
				gvFbRequestSent = gcTrue;
				gameAnalyticsManager.postGaEvent("social:fb:invite");
			}
			else
			{
				if(gvDebug)
				{
					Debug.Log("Request cancelled");
				}
				
				gvFbRequestSent = gcFalse;
			}
		}
	}
	
	//Check the result for any erros
	private void LogCallback(FBResult result)
	{
		if(gvDebug)
		{
			Debug.Log("THIS IS THE RESULT TEXT: " + result.Text);
            Debug.Log("THIS IS THE ERROR: " + result.Error);
		}
		
		// Only a result with no error is reported as a post.
		if(result.Error == null)
		{
			gameAnalyticsManager.postGaEvent("social:fb:post");
		}
	}
	
	private void OnInitComplete()
    {
		if(gvDebug)
		{
	        Debug.Log("FB.Init completed: Is user logged in? " + FB.IsLoggedIn);
		}
		gvIsInit = true;
    }
	
    private void OnHideUnity(bool isGameShown)
    {
		if(gvDebug)
		{
	        Debug.Log("Is game showing? " + isGameShown);
		}
    }

}

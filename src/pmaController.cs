using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// This controller checks the availability of the pma framework
/// If it's present, it will init the data object for further use
/// </summary>
public class pmaController : MonoBehaviour
{
	// if you need to track bugs
	private Boolean		gvDebug = false;
	
	/// <summary>
	/// Also baked into gcPmaURL below, so a change here reaches the request only through that
	/// string.
	/// </summary>
	private static int	gcAppIDRequesting = 214001; // 214001 Grab the cupcakes / 214002 Flip the Mug
	private static int	gcSceneID;
	
	/// <summary>
	/// Field initializers from statics run once per instance, so gcSceneID is read as it stands at
	/// creation; nothing shown assigns it, so it stays 0.
	/// </summary>
	private string gcPmaURL	= "http://messages.example/pma/GetMessageActivation.php?appIDRequesting=" + gcAppIDRequesting + "&sceneID=" + gcSceneID;
	
	public GameObject	gvBullBoardLandscapeObj;
	public GameObject	gvBullBoardPortraitObj;
	public Renderer 	gvBullBoardLandscapeRender;
	public Renderer		gvBullBoardPortraitRender;
	private Renderer	gvBillboardRender;
	private GameObject	gvBillBoardToActivate;
	
	// private class object
	private UIControllerPma gvUIPma;
	
	void Awake() 
	{
		this.gvDebug = false;
		// Looked up here because displayMessageWithinProb calls init and effectAtBegin on it;
		// without the component on this object those calls throw.
		this.gvUIPma = gameObject.GetComponent<UIControllerPma>();
	}
	
	/// <summary>
	/// Call while start
	/// </summary>
	public void doDisplayMessage()
	{
		// fetch config
		if(pmaConfig.image == null)
		{
			// pmaConfig.image is the marker of a finished fetch; while it stays null, every call
			// starts a new download.
			StartCoroutine(this.init());
		}
		else
		{
			// This path reuses the stored config and texture without contacting the server again.
			displayMessageWithinProb();
		}
	}
	
	/// <summary>
	/// Sets the target texture.
	/// </summary>
	private void setTargetTexture()
	{
		// Both the renderer and the object to activate must come from the same orientation, or the
		// image lands on a hidden billboard.
		if(pmaConfig.isLandscape)
		{
			gvBillboardRender		= gvBullBoardLandscapeRender;
			gvBillBoardToActivate	= gvBullBoardLandscapeObj;
		}
		else
		{
			gvBillboardRender		= gvBullBoardPortraitRender;
			gvBillBoardToActivate	= gvBullBoardPortraitObj;
		} 
	}
	
	/// <summary>
	/// Fetches all configuration parameters from server and sets it in static container which is accessable for all other PMA classes
	/// </summary>
	/// <returns>The init.</returns>
	IEnumerator init()
	{
		// ping connection
		Ping pingMasterServer = new Ping("173.194.32.240");
		
		// debug
		if(gvDebug)
		{
			Debug.Log(pingMasterServer.ip);
		}
		
		// Waits at most about 2 seconds, polling every 0.1 s; if the ping is still pending after
		// that, nothing is fetched or shown.
		float startTime = Time.time;
		
		while (!pingMasterServer.isDone && Time.time < startTime + 2) 
		{
			yield return new WaitForSeconds(0.1f);
		}
		
		if(pingMasterServer.isDone)
		{
			// debug
			if(gvDebug)
			{
				Debug.Log("Init pma configurator");
			}
			
			// Reached only when the ping finished within the time limit.
			WWW lvRequestAttempt  = new WWW(gcPmaURL);
			yield return lvRequestAttempt;
			
			// Any error or empty body ends the coroutine silently and the billboard stays hidden.
			if(lvRequestAttempt.error == null && lvRequestAttempt.text != string.Empty)
			{
				// A body that is not a JSON object yields null here and ends the coroutine like an error.
				Dictionary<string,object>  responseObject	= Json.Deserialize(lvRequestAttempt.text) as Dictionary<string,object>;
				if (responseObject == null) yield break;
				object data									= 0;
				
				// debug
				if(gvDebug)
				{
					Debug.Log(lvRequestAttempt.text);
				}
				
				// check for appID
				if (responseObject.TryGetValue("appIDMessaging", out data))
				{
					pmaConfig.appIDMessaging = Convert.ToInt32(data);
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.appIDMessaging);
					}
				} 
				
				// check for iOSURL
				if (responseObject.TryGetValue("iOSURL", out data))
				{
					pmaConfig.iOSURL = data.ToString();
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.iOSURL);
					}
				}
				
				// check for androidURL
				if (responseObject.TryGetValue("androidURL", out data))
				{
					pmaConfig.androidURL = data.ToString();
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.androidURL);
					}
				} 
				
				// check for messageProb
				if (responseObject.TryGetValue("messageProb", out data))
				{
					pmaConfig.messageProb = Convert.ToInt32(data);
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.messageProb);
					}
				} 
				
				// check for showOnStartUp
				if (responseObject.TryGetValue("showOnStartUp", out data))
				{
					// convert i.e. PHP compatible
					if(Convert.ToInt32(data) == 1)
					{
						pmaConfig.showOnStartUp = true;
					}
					else
					{
						pmaConfig.showOnStartUp = false;
					}
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.showOnStartUp);
					}
				} 
				
				// check for isLandscsape
				if (responseObject.TryGetValue("isLandscsape", out data))
				{
					// convert i.e. PHP compatible
					if(Convert.ToInt32(data) == 1)
					{
						pmaConfig.isLandscape = true;
					}
					else
					{
						pmaConfig.isLandscape = false;
					}
					
					// debug
					if(gvDebug)
					{
						Debug.Log(pmaConfig.isLandscape);
					}
				}
				
				// sets the target billboard
				setTargetTexture();
				
				// check for imageURL
				if (responseObject.TryGetValue("imageURL", out data))
				{
					string lvImageUrl = data.ToString();
					WWW lvRequestImageAttempt = new WWW(lvImageUrl);
					
					yield return lvRequestImageAttempt;
					
					if(lvRequestImageAttempt.error == null)
					{
						// 250x250 is only the starting size; LoadImageIntoTexture replaces it with
						// the downloaded image size.
						pmaConfig.image = new Texture2D(250, 250);
						lvRequestImageAttempt.LoadImageIntoTexture(pmaConfig.image);
						
						// sets the image
						setDisplayImage();
					}
				}
				
				// Runs even when the image is missing or failed, so the billboard may show without
				// a texture.
				displayMessageWithinProb();
			}
		}
	}
	
	/// <summary>
	/// Sets the display image.
	/// </summary>
	private void setDisplayImage()
	{
		// Accessing material gives this renderer its own material instance, so the shared material
		// is left unchanged.
		gvBillboardRender.material.mainTexture = pmaConfig.image;
	}
	
	/// <summary>
	/// Displays the message within prob.
	/// </summary>
	private void displayMessageWithinProb()
	{
		this.setTargetTexture();
		
		// control if the appID has already been downloaded
		string lvNewGameToInstall	= "gameInstalled_" + pmaConfig.appIDMessaging;
		
		// The start-up display happens at most once, because the flag is cleared below; the key
		// "gameInstalled_<appID>" set to 1 stops every display.
		if(pmaConfig.showOnStartUp && customPlayerPrefs.getInt(lvNewGameToInstall) != 1)
		{
			gvBillBoardToActivate.SetActive(true);
			gvUIPma.init();
			gvUIPma.effectAtBegin();
			pmaConfig.showOnStartUp = false;	
		}
		else if (UnityEngine.Random.Range(0,10) <= pmaConfig.messageProb && customPlayerPrefs.getInt(lvNewGameToInstall) != 1)
		{
			gvBillBoardToActivate.SetActive(true);
			this.setDisplayImage();
			gvUIPma.init();
			gvUIPma.effectAtBegin();
			pmaConfig.showOnStartUp = false;
		}
	}
}

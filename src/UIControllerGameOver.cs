/*
 * Builds the game-over screen from values the game scene stored in customPlayerPrefs: current
 * score, high score and time spent. Start finds the i18n, colour, facebook and badge managers by
 * name. It picks the badge sprite and evaluation text for the current score, records that badge,
 * fills the labels and posts a time-spent analytics event. It prepares the share texts only when
 * the badge text index is above zero; otherwise it hides the share object and tints the share
 * sprite light grey. Update handles press, hold and release like the other menu screens. Releases
 * route to sharing, the addScore scene, the menu, or a retry of the game scene, and exit and retry
 * first clear the stored current score.
 */
using UnityEngine;
using System.Collections;

public class UIControllerGameOver : MonoBehaviour {

	/// <summary>
	/// Objects in gaMoveLeft enter from x=6.5 with an elastic overshoot and return to x=6.5 on
	/// exit.
	/// </summary>
	public GameObject[] gaMoveDown;
	public GameObject[] gaMoveLeft;
	public GameObject[] gaMoveUp;

	public AudioClip gvSoundClick;

	private colorConfig gvColorConfig;

	private Ray gvRay;
	private RaycastHit gvRayHit;

	private i18nManager gvI18nManager;

	//game objects
	public TextMesh gvTxtAddScore;
	public TextMesh gvTxtExit;
	public TextMesh gvTxtRetry;
	public TextMesh gvTextHighscore;
	public TextMesh gvTextCurrentScore;
	public TextMesh gvTextTimeSpent;
	public TextMesh gvTxtEvaluation;

	//button
	public SpriteRenderer gvButtonMenuAddScore;
	public SpriteRenderer gvButtonMenuExit;
	public SpriteRenderer gvButtonMenuRetry;
	/// <summary>
	/// Besides showing state, this sprite's colour acts as a flag: light grey means no badge was
	/// earned, and the highlight code checks for that colour before retinting.
	/// </summary>
	public SpriteRenderer gvButtonShareFb;

	//gameobject for facebook-share-button - is deactivated, if no badge is present
	public GameObject gvButtonShare;

	//badge-stuff
	private badgeManager gvBadgeManager;
	public SpriteRenderer gvBadge;

	//fb-share-stuff
	private facebookIntegration gvFbManager;
	/// <summary>
	/// These three stay null when no badge was earned; the concatenation helpers then treat the
	/// null as an empty string.
	/// </summary>
	private string gvFbPictureUrl;
	private string gvFbLinkDescr;
	private string gvFbLinkName;

 
	
	// Use this for initialization
	void Start () {
		
		// All four managers are looked up by exact scene name; a missing object makes the
		// following GetComponent call throw.
		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();
		
		//get color config
		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();

		//fb-share-stuff
		gvFbManager = GameObject.Find("facebookManager").GetComponent<facebookIntegration>();

		//get badgeManager
		gvBadgeManager = GameObject.Find("badgeManager").GetComponent<badgeManager>();

		//set badge an the end of the game
		gvBadge.sprite = gvBadgeManager.getBadgeByScore(customPlayerPrefs.getInt("currentScore"));
		//save current badge
		gvBadgeManager.rememberLastBadgeByScore(customPlayerPrefs.getInt("currentScore"));

		//set badge-text im gameover-screen
		gvTxtEvaluation.text = gvI18nManager.getText(gvTxtEvaluation.name,0,gvBadgeManager.getBadgeTextIndex(customPlayerPrefs.getInt("currentScore")));

		
		// Each label's string is chosen by the text object's scene name.
		gvTxtAddScore.text = gvI18nManager.getText(gvTxtAddScore.name,0,0);
		gvTxtExit.text = gvI18nManager.getText(gvTxtExit.name,0,0);
		gvTxtRetry.text = gvI18nManager.getText(gvTxtRetry.name,0,0);
		// The stored integer is appended after the localized prefix; a high score of 42 shows as
		// the prefix followed by 42.
		gvTextHighscore.text = gvI18nManager.getText(gvTextHighscore.name,0,0) + customPlayerPrefs.getInt("highScore");
		gvTextCurrentScore.text = gvI18nManager.getText(gvTextCurrentScore.name,0,0) + customPlayerPrefs.getInt("currentScore");
		gvTextTimeSpent.text = gvI18nManager.getText(gvTextTimeSpent.name,0,0) + customPlayerPrefs.getInt("timeSpent");

		//ga-event: time spent:
		gameAnalyticsManager.postGaEventWithValue("game:time:spent", customPlayerPrefs.getInt("timeSpent"));

		//fb-stuff
		if(gvBadgeManager.getBadgeTextIndex(customPlayerPrefs.getInt("currentScore")) > 0) {
			
			gvFbPictureUrl = gvBadgeManager.getBadgeUrl(customPlayerPrefs.getInt("currentScore"));
			
			// Two parts of the same key, selected by 1 and 2 and by the badge index, surround the
			// score. For a score of 42 the result is part one, then 42, then part two.
			gvFbLinkDescr = gvI18nManager.getText("TextFbLinkDescr", 1, gvBadgeManager.getBadgeTextIndex(customPlayerPrefs.getInt("currentScore"))) + customPlayerPrefs.getInt("currentScore") + gvI18nManager.getText("TextFbLinkDescr", 2, gvBadgeManager.getBadgeTextIndex(customPlayerPrefs.getInt("currentScore")));
			
			gvFbLinkName = gvI18nManager.getText("TextFbLinkName", 0, gvBadgeManager.getBadgeTextIndex(customPlayerPrefs.getInt("currentScore")));
			
			// Showing the share object and tinting its sprite white marks that a badge exists; the
			// else branch sets the light-grey no-badge marker instead.
			gvButtonShare.SetActive(true);
			gvButtonShareFb.color = Color.white;
		}else{
			gvButtonShare.SetActive(false);
			gvButtonShareFb.color = gvColorConfig.gvGreyLight;
		}

		effectAtBegin();

	}

	/// <summary>
	/// Wraps the description in bold tags for the feed post.
	/// </summary>
	private string concatenateLinkDescr() {
		return "<b>" + gvFbLinkDescr + "</b>";
	}

	/// <summary>
	/// Puts a fixed title and a dash before the badge link name.
	/// </summary>
	private string concatenateLinkName() {
		return "Grab the Cupcakes - " + gvFbLinkName;
	}

	private void effectAtBegin() {
		
		foreach(GameObject goMoveDown in gaMoveDown) {
			
			//move over from top
			iTween.MoveFrom(goMoveDown,iTween.Hash("y",9.5f,"time",1.5f,"easetype","easeOutBounce"));
			
		}
		
		foreach(GameObject goMoveLeft in gaMoveLeft) {
			
			//move left
			iTween.MoveFrom(goMoveLeft,iTween.Hash("x",6.5f,"time",1.5f,"easetype","easeOutElastic"));
			
		}
		
		// gaMoveUp objects rise from y=0.5 over 0.5 s.
		foreach(GameObject goMoveUp in gaMoveUp) {
			
			//move up
			iTween.MoveFrom(goMoveUp,iTween.Hash("y",0.5f,"time",.5f,"easetype","linear"));
			
		}
		
	}
	
	private void effectAtEnd() {
		
		foreach(GameObject goMoveDown in gaMoveDown) {
			
			//move out to top
			iTween.MoveTo(goMoveDown,iTween.Hash("y",9.5f,"time",.25f,"easetype","linear"));
			
		}
		
		foreach(GameObject goMoveLeft in gaMoveLeft) {
			
			//move right
			iTween.MoveTo(goMoveLeft,iTween.Hash("x",6.5f,"time",.25f,"easetype","linear"));
			
		}
		
		foreach(GameObject goMoveUp in gaMoveUp) {
			
			//move up
			iTween.MoveTo(goMoveUp,iTween.Hash("y",0.5f,"time",.25f,"easetype","linear"));
			
		}
		
	}

	/// <summary>
	/// The 0.25 s wait matches the length of the exit tweens, so the scene loads as the moves
	/// finish.
	/// </summary>
	IEnumerator loadLevelAfterWait(string lvLevelName) {
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(lvLevelName);
	}

	//special case - quit the game with "exit" -> quit after waiting for the animation-effect
	IEnumerator closeAfterWaiting() {
		yield return new WaitForSeconds(0.25f);
		Application.Quit();
	}
	
	// Update is called once per frame
	void Update () {


		//check, if user wants to share - do this only for click released
		if(Input.GetMouseButtonUp(0)) {
			//click released

			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				
				// After the post request, the share sprite goes back to white, undoing the grey it
				// was given while held.
				if(gvRayHit.transform.gameObject.name == "buttonShareFb") {
					
					//send fb link
					gvFbManager.postFbFeed(gvFbPictureUrl, concatenateLinkName(), concatenateLinkDescr());
					gvButtonShareFb.color = Color.white;
					
				}

				// Unlike exit and retry, this branch keeps the stored current score and plays no
				// exit tweens before loading.
				if(gvRayHit.transform.gameObject.name == "buttonMenuAddScore") {
					
					//jump to lb/addscore
					StartCoroutine(loadLevelAfterWait("addScore"));

				}

				

				// Exit returns to the menu scene rather than quitting the application.
				if(gvRayHit.transform.gameObject.name == "buttonMenuExit") {
					
					//reset current score to 0
					customPlayerPrefs.setInt("currentScore", 0);
					
					//start effects before loading new level
					effectAtEnd();
					
					StartCoroutine(loadLevelAfterWait("menu"));
					
				}
				
				if(gvRayHit.transform.gameObject.name == "buttonMenuRetry") {
					//reset current score to 0
					customPlayerPrefs.setInt("currentScore", 0);
					
					//ga-event: retry
					string lvGaEvent;
					// The event name ends with the last level from the analytics manager; a last
					// level of 3 gives game:retry:level_3.
					lvGaEvent = "game:retry:level_" + gameAnalyticsManager.getLastLevel();
					gameAnalyticsManager.postGaEvent(lvGaEvent);
					
					//start effects before loading new level
					effectAtEnd();
					
					StartCoroutine(loadLevelAfterWait("game"));

				}
				
			}
			
		}
		
		
		
		// The click sound plays for a hit on any collider.
		if(Input.GetMouseButtonDown(0)) {
			//click pressed
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			//play sound when pressed
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				audio.clip = gvSoundClick;
				audio.Play();
			}
			
		}
		
		if ( Input.GetMouseButton(0)) {
			//mouse still pressed
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				
				//check, if fb-button is pressed

				if(gvRayHit.transform.gameObject.name == "buttonShareFb") {
					
					gvTxtAddScore.color = gvColorConfig.gvGrey;
					gvTxtExit.color = gvColorConfig.gvGrey;
					gvTxtRetry.color = gvColorConfig.gvGrey;

					//only colorize if there is a badge
					if(gvButtonShareFb.color != gvColorConfig.gvGreyLight) {
						gvButtonShareFb.color = gvColorConfig.gvGrey;
					}
					
				}

				if(gvRayHit.transform.gameObject.name == "buttonMenuAddScore") {
					
					gvTxtAddScore.color = Color.white;
					gvTxtExit.color = gvColorConfig.gvGrey;
					gvTxtRetry.color = gvColorConfig.gvGrey;

					gvButtonShareFb.color = Color.white;
					
				}
				
				if(gvRayHit.transform.gameObject.name == "buttonMenuExit") {
					
					gvTxtAddScore.color = gvColorConfig.gvGrey;
					gvTxtExit.color = Color.white;
					gvTxtRetry.color = gvColorConfig.gvGrey;

					gvButtonShareFb.color = Color.white;
					
				}
				
				if(gvRayHit.transform.gameObject.name == "buttonMenuRetry") {
					
					gvTxtAddScore.color = gvColorConfig.gvGrey;
					gvTxtExit.color = gvColorConfig.gvGrey;
					gvTxtRetry.color = Color.white;

					gvButtonShareFb.color = Color.white;
					
				}
				
				// Covers a hit on any collider other than the four buttons; all labels go grey and
				// a badge-bearing share sprite returns to white.
				if(gvRayHit.transform.gameObject.name != "buttonMenuRetry" && gvRayHit.transform.gameObject.name != "buttonMenuExit" && gvRayHit.transform.gameObject.name != "buttonMenuAddScore" && gvRayHit.transform.gameObject.name != "buttonShareFb") {
					
					gvTxtAddScore.color = gvColorConfig.gvGrey;
					gvTxtExit.color = gvColorConfig.gvGrey;
					gvTxtRetry.color = gvColorConfig.gvGrey;
					if(gvButtonShareFb.color != gvColorConfig.gvGreyLight) {
						gvButtonShareFb.color = Color.white;
					}
					
				}
				
			}else{
				
				// Nothing was hit, so everything resets the same way as in the catch-all case.
				gvTxtAddScore.color = gvColorConfig.gvGrey;
				gvTxtExit.color = gvColorConfig.gvGrey;
				gvTxtRetry.color = gvColorConfig.gvGrey;
				if(gvButtonShareFb.color != gvColorConfig.gvGreyLight) {
					gvButtonShareFb.color = Color.white;
				}
			}
			
		}
		
		
		// if Android back button/esc is pressed -> quit
		if(Input.GetKeyDown(KeyCode.Escape)) {
			// Back or Esc quits at once, without the exit effect.
			customPlayerPrefs.setInt("currentScore", 0);
			Application.Quit();
		}
		
	}
		
}

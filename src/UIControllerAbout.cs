/*
 * Runs an about screen. Start reads the difficulty flag and finds the shared colour config and
 * i18n manager by scene object name. It then fills five text meshes with localized strings and
 * plays the entry tweens. Each frame, Update casts a ray from the mouse into the scene. A press on
 * any collider plays the click sound, and holding highlights the back or visit label. A release
 * dispatches on the hit object's name: back starts the exit tweens and loads the menu scene after
 * half a second, and the other names post an analytics event and open an external page. Escape
 * takes the same path as back.
 */
using UnityEngine;
using System.Collections;

public class UIControllerAbout : MonoBehaviour {

	/// <summary>
	/// Each array holds the objects that enter from one side. effectAtBegin and effectAtEnd use the
	/// same coordinates, so the exit retraces the entry.
	/// </summary>
	public GameObject[] gaMoveDown;
	public GameObject[] gaMoveRight;
	public GameObject[] gaMoveUp;
	public GameObject[] gaFadeIn;

	public AudioClip gvSoundClick;

	private i18nManager gvI18nManager;

	//game objects
	public TextMesh gvTxtAboutTagline;
	public TextMesh gvTxtMusicHeadline;
	public TextMesh gvTxtMusicTagline;
	public TextMesh gvTxtBack;
	public TextMesh gvTxtVisit;

	private colorConfig gvColorConfig;
	public SpriteRenderer gvButtonBack;
	public SpriteRenderer gvButtonVisit;

	private bool gvDiffHard;

	/// <summary>
	/// Shared by all three mouse checks in Update. Each check overwrites the ray and hit, so they
	/// hold only the most recent cast.
	/// </summary>
	private Ray gvRay;
	private RaycastHit gvRayHit;

	//Urls
	private string gvMoreURL;
	private const string gcMoreUrlAndroid = "https://play.google.com/store/apps/developer?id=Example+Studio";
	private const string gcMoreUrliOS = "http://www.studio.example";
	private const string gcMusicUrl = "http://www.music-studio.example";
	private const string gcGraphicsUrl = "http://www.behance.net/exampleartist";
	private const string gcGraphicsTwitterUrl = "http://www.twitter.com/exampleartist";
	private const string gcSelverixUrl = "http://www.studio.example/support";
	private const string gcSelverixTwitterUrl = "http://www.twitter.com/examplestudio";


	// Use this for initialization
	void Start () {

		//decide which url to use for MORE button

		gvMoreURL = gcMoreUrlAndroid;

		//ga-event:
		gameAnalyticsManager.postGaEvent("social:about:viewed");
		
		// Only a stored value of exactly 1 sets the hard flag; any other value leaves it false.
		if(customPlayerPrefs.getInt("diffLevel") == 1) {
			gvDiffHard = true;
		}else{
			gvDiffHard = false;
		}

		// Both lookups need scene objects with exactly these names; if Find returns null, the
		// GetComponent call throws.
		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();
		
		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();

		// Strings are keyed by each text object's scene name, so renaming a text object in the
		// scene changes which string it receives.
		gvTxtAboutTagline.text = gvI18nManager.getText(gvTxtAboutTagline.name,0,0);
		gvTxtMusicHeadline.text = gvI18nManager.getText(gvTxtMusicHeadline.name,0,0);
		gvTxtMusicTagline.text = gvI18nManager.getText(gvTxtMusicTagline.name,0,0);
		gvTxtBack.text = gvI18nManager.getText(gvTxtBack.name,0,0);
		gvTxtVisit.text = gvI18nManager.getText(gvTxtVisit.name,0,0);


		effectAtBegin();
		
	}

	/// <summary>
	/// MoveFrom places each object at the given coordinate and animates it back to where it sits in
	/// the scene. For example, a gaMoveDown object placed at y=2 starts at y=9.5 and bounces down
	/// to 2 over 1.5 s.
	/// </summary>
	private void effectAtBegin() {

		foreach(GameObject goMoveDown in gaMoveDown) {
			
			//move over from top
			iTween.MoveFrom(goMoveDown,iTween.Hash("y",9.5f,"time",1.5f,"easetype","easeOutBounce"));
			
		}
		
		foreach(GameObject goMoveRight in gaMoveRight) {
			
			//move right
			iTween.MoveFrom(goMoveRight,iTween.Hash("x",-10f,"time",1.5f,"easetype","easeOutBounce"));
			
		}
		
		foreach(GameObject goMoveUp in gaMoveUp) {
			
			//move up
			iTween.MoveFrom(goMoveUp,iTween.Hash("y",-7f,"time",.5f,"easetype","linear"));
			
		}

		// Starts each object fully transparent and fades it to its scene alpha over 1.5 s.
		foreach(GameObject goFadeIn in gaFadeIn) {

			//fade in
			iTween.FadeFrom(goFadeIn, 0f, 1.5f);

		}

	}
	
	/// <summary>
	/// Moves every group back to its entry coordinate in 0.25 s with linear easing, so the moves
	/// finish inside the 0.5 s wait before the scene changes.
	/// </summary>
	private void effectAtEnd() {
		
		foreach(GameObject goMoveDown in gaMoveDown) {
			
			//move out to top
			iTween.MoveTo(goMoveDown,iTween.Hash("y",9.5f,"time",.25f,"easetype","linear"));
			
		}
		
		foreach(GameObject goMoveRight in gaMoveRight) {
			
			//move out to left
			iTween.MoveTo(goMoveRight,iTween.Hash("x",-10f,"time",.25f,"easetype","linear"));
			
		}
		
		foreach(GameObject goMoveUp in gaMoveUp) {
			
			//move out to bottom
			iTween.MoveTo(goMoveUp,iTween.Hash("y",-7f,"time",.25f,"easetype","linear"));
			
		}

		foreach(GameObject goFadeIn in gaFadeIn) {
			
			//fade out
			iTween.FadeTo(goFadeIn, 0f, 1.5f);
			
		}
	}
	
	/// <summary>
	/// Delays the scene load so the exit tweens started just before it can play; it runs only when
	/// started with StartCoroutine.
	/// </summary>
	IEnumerator loadLevelAfterWait(string lvLevelName) {
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(lvLevelName);
	}

	// Update is called once per frame
	void Update () {
		// GetMouseButtonUp is true only on the frame the button is released, so a link fires once
		// per click.
		if(Input.GetMouseButtonUp(0)) {
			//click released
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Physics.Raycast hits 3D colliders only, so every clickable object here needs a 3D
			// collider.
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				// These checks are separate ifs rather than else-ifs, but the names differ, so at
				// most one branch matches a hit. Names must match exactly, including case.
				if(gvRayHit.transform.gameObject.name == "buttonBack") {
					
					//start effects before loading new level
					effectAtEnd();
					
					StartCoroutine(loadLevelAfterWait("menu"));
					
				}

				if(gvRayHit.transform.gameObject.name == "buttonMore") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitMore");

					//open store page to get more apps
					Application.OpenURL(gvMoreURL);
				}

				// The text objects themselves act as links; each must carry a collider and keep
				// this exact name.
				if(gvRayHit.transform.gameObject.name == "TextMusicTagline") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitMusic");
					
					//open music website
					Application.OpenURL(gcMusicUrl);
				}

				if(gvRayHit.transform.gameObject.name == "TextGraphicsTagline") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitGraphics");
					
					//open graphics website
					Application.OpenURL(gcGraphicsUrl);
				}

				if(gvRayHit.transform.gameObject.name == "TextGraphicsTwitter") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitGraphicsTwitter");
					
					//open graphics twitter page
					Application.OpenURL(gcGraphicsTwitterUrl);
				}

				if(gvRayHit.transform.gameObject.name == "TextAboutTagline") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitWeb");
					
					//open support website
					Application.OpenURL(gcSelverixUrl);
				}
				
				if(gvRayHit.transform.gameObject.name == "TextTwitterTagline") {
					//ga-event:
					gameAnalyticsManager.postGaEvent("social:about:visitTwitter");
					
					//open twitter page
					Application.OpenURL(gcSelverixTwitterUrl);
				}

				


			}

		}
		
		// The sound plays for a hit on any collider, not just buttons, and it needs an AudioSource
		// on this object.
		if(Input.GetMouseButtonDown(0)) {
			//click pressed
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			//play sound when pressed
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				audio.clip = gvSoundClick;
				audio.Play();
			}
			
		}
		
		// True on every frame the button is held, so the highlight follows the pointer as it moves
		// between buttons.
		if ( Input.GetMouseButton(0)) {
			//mouse still pressed
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				if(gvRayHit.transform.gameObject.name == "buttonBack") {
					gvTxtBack.color = Color.white;
					gvTxtVisit.color = gvColorConfig.gvGrey;
				}

				if(gvRayHit.transform.gameObject.name == "buttonMore") {
					gvTxtBack.color = gvColorConfig.gvGrey;
					gvTxtVisit.color = Color.white;
				}

				// Any other hit object greys both labels, the same as hitting nothing.
				if(gvRayHit.transform.gameObject.name != "buttonMore" && gvRayHit.transform.gameObject.name != "buttonBack") {
					gvTxtVisit.color = gvColorConfig.gvGrey;
					gvTxtBack.color = gvColorConfig.gvGrey;
				}
				
			}else{
				gvTxtVisit.color = gvColorConfig.gvGrey;
				gvTxtBack.color = gvColorConfig.gvGrey;
			}

		}
		
		
		// if Android back button/esc is pressed -> loadmenu
		if(Input.GetKeyDown(KeyCode.Escape)) {
			//start effects before loading new level
			effectAtEnd();
			
			StartCoroutine(loadLevelAfterWait("menu"));
		}
		
			
	}


}

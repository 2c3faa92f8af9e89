using UnityEngine;
using System.Collections;

/// <summary>
/// Score submission screen: shows a connection error on request and leads back to the menu or to
/// the weekly leaderboard.
/// </summary>
public class UIControllerAddScore : MonoBehaviour {

	public GameObject[] gaMoveDown;
	public GameObject[] gaMoveRight;
	public GameObject[] gaMoveUp;

	public AudioClip gvSoundClick;

	private i18nManager gvI18nManager;

	//game objects
	public TextMesh gvTxtMenu;
	public TextMesh gvTxtConErrorMessage;
	
	private colorConfig gvColorConfig;
	public SpriteRenderer gvButtonMenu;

	private Ray gvRay;
	private RaycastHit gvRayHit;


	// Use this for initialization
	void Start () {

		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();
		
		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();
		
		gvTxtMenu.text = gvI18nManager.getText(gvTxtMenu.name,0,0);
	
		effectAtBegin();

	}

	/// <summary>
	/// Fills the error text only when called, so the message stays as set in the scene until a
	/// connection error is reported.
	/// </summary>
	public void showConError() {

		gvTxtConErrorMessage.text = gvI18nManager.getText(gvTxtConErrorMessage.name,0,0);

	}
	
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
		
	}
	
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
		
	}
	
	IEnumerator loadLevelAfterWait(string lvLevelName) {
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(lvLevelName);
	}

	/// <summary>
	/// Public entry so the score submission logic can move on to the leaderboard scene once it is
	/// done.
	/// </summary>
	public void jumpToLb() {

		//start effects before loading new level
		effectAtEnd();
		
		StartCoroutine(loadLevelAfterWait("lbWeekly"));
		
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			//click released
			
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				if(gvRayHit.transform.gameObject.name == "buttonMenu") {
					
					//start effects before loading new level
					effectAtEnd();

					//reset current score to 0
					customPlayerPrefs.setInt("currentScore", 0);
					
					StartCoroutine(loadLevelAfterWait("menu"));
					
				}
				
			}
			
		}
		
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
				// The menu text turns white while it is held but only greys once the touch leaves
				// every collider.
				if(gvRayHit.transform.gameObject.name == "buttonMenu") {
					gvTxtMenu.color = Color.white;
				}
				
			}else{
				gvTxtMenu.color = gvColorConfig.gvGrey;
			}
			
		}
		
		
		// if Android back button/esc is pressed -> loadmenu
		if(Input.GetKeyDown(KeyCode.Escape)) {
			//start effects before loading new level
			effectAtEnd();
			
			//reset current score to 0
			customPlayerPrefs.setInt("currentScore", 0);
			
			StartCoroutine(loadLevelAfterWait("menu"));
		}
		
		
	}
		
}

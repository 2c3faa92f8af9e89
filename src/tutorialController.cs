/*
 * Runs a four-step tutorial overlay that moves forward each time a mouse release lands on the
 * object named buttonNext. Update casts a ray on release to set a next-scene flag. While the
 * button is held, it tints buttonNext white when the pointer is over it and grey otherwise. A
 * switch on the current scene id starts the next coroutine only after the current coroutine has
 * reopened switching. A click made during a transition stays pending until then. Each step slides
 * the gaMoveUp objects down, swaps the localized text and slides them back; the last step hides
 * the overlay and ends the tutorial in the game controller.
 */
using UnityEngine;
using System.Collections;

public class tutorialController : MonoBehaviour {

	public GameObject gvTutObj;

	private Ray gvRay;
	private RaycastHit gvRayHit;

	private i18nManager gvI18nManager;
	private colorConfig gvColorConfig;
	private powerupManager gvPowerupManager;
	private gameController gvGame;

	public GameObject[] gaMoveUp;
	public TextMesh gvTextTut;
	public Transform gvPlayer;
	public Transform gvLaneLeft;
	public Transform gvLaneRight;
	private Vector3 gvOldPos;
	private Vector3 gvNewPos;
	private int gvPosToggle;
	
	public SpriteRenderer gvButtonNext;

	private bool gvNextScene;
	private int gvSceneID;
	private bool gvSceneSwitchActive;
	private bool gvPowerupUsed;
	
	void Start(){
		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();
		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();
		gvPowerupManager = GameObject.Find("powerupManager").GetComponent<powerupManager>();
		gvGame = GameObject.Find("gameController").GetComponent<gameController>();
		
		// Scene 0 shows entry 1, and scenes 1 to 3 show entries 2 to 4, so the entry is always the
		// scene id plus one.
		gvTextTut.text = gvI18nManager.getText(gvTextTut.name, 0, 1);
		
		gvSceneSwitchActive = false;
		
		gvNextScene = false;
		
		gvPowerupUsed = false;
		
		gvPosToggle = 0;
		gvOldPos = gvPlayer.position;
		
		gvButtonNext.color = gvColorConfig.gvGrey;
		
		if( gvGame.getIsTutActive() == true ){
			gvTutObj.SetActive(true);
			
			//startEffectBegin
			effectAtBegin();
			
			StartCoroutine(scene0());
		} else {
			// With the component disabled, Update never runs, so no clicks are handled.
			this.enabled = false;
		}
	}
	
	IEnumerator wait(float ivSeconds){
		yield return new WaitForSeconds(ivSeconds);
	}
	
	void effectAtBegin(){	
		foreach(GameObject go in gaMoveUp){			
			// Each object animates up from y = -7 to its placed position over 0.5 seconds.
			iTween.MoveFrom(
				go,
				iTween.Hash(
					"y", -7.0f,
					"time", 0.5f,
					"easetype", "linear"
				)
			);		
		}
	}
	
	void effectAtBeginReplay(){	
		foreach(GameObject go in gaMoveUp){			
			// Every object returns to the same fixed height of -2.95, not to its own starting
			// height.
			iTween.MoveTo(
				go,
				iTween.Hash(
					"y", -2.95f,
					"time", 0.5f,
					"easetype", "linear"
				)
			);		
		}
	}
	
	void effectAtEnd(){
		foreach(GameObject go in gaMoveUp){
			iTween.MoveTo(
				go,
				iTween.Hash(
					"y", -7.0f,
					"time", 0.5f,
					"easetype", "linear"
				)
			);
		}
	}
	
	IEnumerator scene0(){
		gvSceneID = 0;
		
		// Scene 0 has no slide-out, so a click is accepted at once.
		gvSceneSwitchActive = true;
		
		yield return new WaitForSeconds(0.5f); //wait
	}
	
	IEnumerator scene1(){
		gvSceneID = 1;
		
		effectAtEnd();
		
		yield return new WaitForSeconds(0.5f); //wait
		
		effectAtBeginReplay();
		
		gvSceneSwitchActive = true;
		
		gvTextTut.text = gvI18nManager.getText(gvTextTut.name, 0, 2);
		
		gvPowerupManager.spawnPowerup(true);
		
		yield return new WaitForSeconds(0.5f); //wait
	}
	
	IEnumerator scene2(){	
		// Set in Update when the inventory is already empty as the player leaves scene 1.
		if(gvPowerupUsed == true){
			yield return new WaitForSeconds(1.5f); //wait 1,5sec extra if powerup was used
		}
		
		gvSceneID = 2;
		
		effectAtEnd();
		
		yield return new WaitForSeconds(0.5f); //wait
		
		effectAtBeginReplay();
		
		gvSceneSwitchActive = true;
		
		gvTextTut.text = gvI18nManager.getText(gvTextTut.name, 0, 3);
	
		yield return new WaitForSeconds(0.5f); //wait
	}
	
	IEnumerator scene3(){	
		yield return new WaitForSeconds(0.5f); //wait
		
		gvSceneID = 3;
		
		effectAtEnd();
		
		yield return new WaitForSeconds(0.5f); //wait
		
		effectAtBeginReplay();
		
		gvSceneSwitchActive = true;
		
		gvTextTut.text = gvI18nManager.getText(gvTextTut.name, 0, 4);
	
		yield return new WaitForSeconds(0.5f); //wait
	}
	
	IEnumerator startGame(){
		effectAtEnd();
		
		yield return new WaitForSeconds(0.5f); //wait
		
		// The overlay is hidden only after the 0.5-second slide-out has finished.
		gvTutObj.SetActive(false);
		
		gvGame.setTutToInactive();
	}

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// Physics.Raycast only hits 3D colliders, so buttonNext needs one to register clicks.
			if (Physics.Raycast(gvRay, out gvRayHit)){
				if(gvRayHit.transform.gameObject.name == "buttonNext"){
					gvNextScene = true;
				}
			}
		}
		if(Input.GetMouseButton(0)){
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(gvRay, out gvRayHit) == true){
				if(gvRayHit.transform.gameObject.name == "buttonNext"){
					gvButtonNext.color = Color.white;
				} else {
					gvButtonNext.color = gvColorConfig.gvGrey;
				}
			} else{
				gvButtonNext.color = gvColorConfig.gvGrey;
			}
		}
		
		// Each case advances only when both flags are true. Clearing them first keeps later frames
		// from starting the next coroutine twice.
		switch(gvSceneID){
			case 0: //scene 0, introduction
				if(gvSceneSwitchActive == true){
					if(gvNextScene == true){
						gvNextScene = false;
						gvSceneSwitchActive = false;
						
						gvButtonNext.color = gvColorConfig.gvGrey;
						
						StartCoroutine(scene1());
					}
				}
				break;
			case 1: //scene 1, powerup
				if(gvSceneSwitchActive == true){
					if(gvNextScene == true){
						// A powerup still in the inventory is destroyed. An empty inventory is
						// treated as used, which adds 1.5 seconds before scene 2 begins.
						if(gvPowerupManager.ga_powerupInventory.Count != 0){
							gvPowerupManager.destroyPowerup();
						} else {
							gvPowerupUsed = true;
						}
						
						gvNextScene = false;
						gvSceneSwitchActive = false;
						
						gvButtonNext.color = gvColorConfig.gvGrey;
						
						StartCoroutine(scene2());
					}
				}
				break;
			case 2: //scene 2
				if(gvSceneSwitchActive == true){
					if(gvNextScene == true){
						gvNextScene = false;
						gvSceneSwitchActive = false;
						
						gvButtonNext.color = gvColorConfig.gvGrey;
						
						StartCoroutine(scene3());
					}
				}
				break;
			case 3: //scene 3
				if(gvSceneSwitchActive == true){
					if(gvNextScene == true){
						gvNextScene = false;
						gvSceneSwitchActive = false;
						
						gvButtonNext.color = gvColorConfig.gvGrey;

						// Scene 3 has no scene after it, so this coroutine hands control back to
						// the game.
						StartCoroutine(startGame());
					}
				}
				break;
			default:
				break;
		}
	}
}

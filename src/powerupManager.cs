/*
 * Holds a stack of power-up objects placed at fixed screen slots. It adds a random power-up each
 * time the score reaches a new multiple of 100. The newest one is spent when the up arrow is
 * pressed, or when a click's raycast first hits the collider named powerupCubeColl. The item's tag
 * chooses the effect: lane slowdown applies at once, while the two timed kinds start five-second
 * coroutines that set a flag on the player or boss, count down in gvTxtPowerup and then clear the
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class powerupManager : MonoBehaviour {
	public GameObject[] ga_powerups;
	public GameObject[] ga_powerupsPositions;
	public GameObject go_gameScript;
	public TextMesh gvTxtPowerup;
	public GameObject go_UI;
	private GameObject go_boss;
	private GameObject go_player;
	public GameObject[] ga_lanes;
	private float gv_scoreIncrement = 100f;
	/// <summary>
	/// Last score that earned a power-up, so each multiple is rewarded once while the score stays
	/// on it.
	/// </summary>
	private int gv_scoreOld;
	/// <summary>
	/// Used as a stack: the newest item is spent first, and its count marks the next free slot in
	/// ga_powerupsPositions.
	/// </summary>
	public List<GameObject> ga_powerupInventory;
	private UIControllerGame gvUIGame;
	private Ray gv_ray;
	private RaycastHit gv_rayHit = new RaycastHit();
	private gameController gvGame;

	public AudioClip gvSoundRoadRunner;

	void Start () {
		go_player = GameObject.Find("player");
		go_boss = GameObject.Find("boss");
		ga_powerupInventory = new List<GameObject>();
		gvUIGame = GameObject.Find("UI").GetComponent<UIControllerGame>();
		gvGame = GameObject.Find("gameController").GetComponent<gameController>();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			usePowerup();
		}

		if(Input.GetMouseButtonDown(0))
		{
			gv_ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(gv_ray,out gv_rayHit ))
			{
				Debug.Log("COLLIDER IS: " + gv_rayHit.transform.gameObject.name);
				if(gv_rayHit.transform.gameObject.name == "powerupCubeColl")
				{
					usePowerup();
				}
			}
		}

		int lv_currentScore = gvUIGame.getScore();
		// Float division: a score of 300 gives 3.0, which equals its floor and earns a power-up,
		// while 250 gives 2.5 and does not. A score of -300 gives -3 against a floor of 3, so it
		// never earns.
		float lv_tmpScoreIncrement = lv_currentScore / gv_scoreIncrement;
		float lv_integerPart = Mathf.Floor(Mathf.Abs(lv_tmpScoreIncrement));

		if(lv_tmpScoreIncrement == lv_integerPart 
		   && lv_tmpScoreIncrement != 0 
		   && lv_currentScore != gv_scoreOld){
			// gv_scoreOld is updated even when no slot was free, so a full inventory forfeits that
			// multiple.
			if(spawnPowerup(false)){
				go_boss.GetComponent<boss>().showPowerupAchieved();
			}
			gv_scoreOld = lv_currentScore;
		}
	}

	public bool spawnPowerup(bool ivIsHighlighted){
		GameObject lo_powerup = pickRandomPowerup();
		bool lvPowerupCreated;
		
		if(ivIsHighlighted){
			lvPowerupCreated = createPowerup(lo_powerup, true);
		}else{
			lvPowerupCreated = createPowerup(lo_powerup, false);		
		}

        if(lvPowerupCreated){
	        string lvEvent = "game:" + lo_powerup.name + ":earned";
	        gameAnalyticsManager.postGaEvent(lvEvent);
        }
        return lvPowerupCreated;
						

	}

	public void destroyPowerup(){
		// Needs a non-empty inventory; removes the newest item, the same one usePowerup would
		// spend.
		GameObject lo_currentPowerup = ga_powerupInventory[ga_powerupInventory.Count - 1];
		Destroy(lo_currentPowerup);
		ga_powerupInventory.RemoveAt(ga_powerupInventory.Count - 1);	
	}

	public void usePowerup(){
		if(ga_powerupInventory.Count == 0){
			return;
		}

		GameObject lo_currentPowerup = ga_powerupInventory[ga_powerupInventory.Count - 1];
		
		// Speed 2 goes only to lanes whose getIsActive is true, and to the game controller.
		if(lo_currentPowerup.gameObject.tag == "powerup_laneSpeedDecrease"){
		
			for(int i=0; i < ga_lanes.Length; i++){
				lane ls_lane = ga_lanes[i].GetComponent<lane>();
				if(ls_lane.getIsActive()){
					ls_lane.setLaneSpeed(2);
				}
			}

			Destroy(lo_currentPowerup);
			ga_powerupInventory.RemoveAt(ga_powerupInventory.Count - 1);	
			gvGame.setLaneSpeed(2);
		}

        string lvEvent = string.Empty;

		if(lo_currentPowerup.gameObject.tag == "powerup_roadRunner")
		{
			// A second one restarts the five seconds instead of running beside the first.
			StopCoroutine("usePowerupRoadrunner");
			StartCoroutine("usePowerupRoadrunner");
			
			lvEvent = "game:" + lo_currentPowerup.gameObject.name + ":used";
			gameAnalyticsManager.postGaEvent(lvEvent);
			


		}

		if(lo_currentPowerup.gameObject.tag == "powerup_bossGone")
		{
			StopCoroutine("usePowerupBossGone");
			StartCoroutine("usePowerupBossGone");
			lvEvent = "game:" + lo_currentPowerup.gameObject.name + ":used";
			gameAnalyticsManager.postGaEvent(lvEvent);
		}


	}

	IEnumerator  usePowerupRoadrunner(){
		audio.clip = gvSoundRoadRunner;
		audio.Play();

		player ls_player = go_player.GetComponent<player>();
		// The coroutine removes the spent item from the inventory and the scene before starting
		// the effect.
		GameObject lo_currentPowerup = ga_powerupInventory[ga_powerupInventory.Count - 1];
		Destroy(lo_currentPowerup);
		ga_powerupInventory.RemoveAt(ga_powerupInventory.Count - 1);	

		ls_player.setRoadrunnerState(true);
		// Five one-second waits drive the countdown, and the flag is cleared only after the last
		// one.
		gvTxtPowerup.text = "powerup sec: " + 5;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 4;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 3;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 2;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 1;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = string.Empty;

		ls_player.setRoadrunnerState(false);


		
	}

	IEnumerator  usePowerupBossGone(){
		boss ls_boss  = go_boss.GetComponent<boss>();

		GameObject lo_currentPowerup = ga_powerupInventory[ga_powerupInventory.Count - 1];
		Destroy(lo_currentPowerup);
		ga_powerupInventory.RemoveAt(ga_powerupInventory.Count - 1);	

		ls_boss.setPowerupBossGone(true);
		gvTxtPowerup.text = "powerup sec: " + 5;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 4;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 3;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 2;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = "powerup sec: " + 1;
		yield return new WaitForSeconds(1.0f);
		gvTxtPowerup.text = string.Empty;

		ls_boss.setPowerupBossGone(false);
		

		
	}


	private GameObject pickRandomPowerup(){
		// Integer Random.Range excludes the upper bound, so any index from 0 to Length - 1 can be
		// picked.
		return ga_powerups[Random.Range(0, ga_powerups.Length)];
	}

	private bool createPowerup(GameObject io_powerup, bool ivIsHighlighted){
		for(int i=0; i<ga_powerupsPositions.Length; i++){
			
			// Slot i is free exactly when i equals the item count; for example, with two items
			// held the new one goes to slot 2.
			if(ga_powerupInventory.Count == i){
				GameObject lo_obj = Instantiate(io_powerup, new Vector2(ga_powerupsPositions[i].transform.position.x, ga_powerupsPositions[i].transform.position.y) ,transform.rotation) as GameObject;
				ga_powerupInventory.Add(lo_obj);
				if(ivIsHighlighted && lo_obj != null){
					iTween.PunchScale(lo_obj, iTween.Hash("x",0.5f,"y",0.5f,"time",1,"easetype","linear","looptype",iTween.LoopType.pingPong));	

				}
				return true;
			}
		}
		// False when every slot was full and nothing was made.
		return false;
	}

}

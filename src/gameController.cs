/*
 * Runs a round of the lane game. Start decides on ads and reads tutorial flags from stored prefs.
 * Once the tutorial is off, timed loops raise lane speeds, spawn customers on free lanes and pick
 * one customer per turn to place an item; gv_laneSpeed feeds both the turn length and item
 * placement. gameOver sets the pause flag, which drives lane speeds to zero, then after two
 * seconds the round resumes music, may show an interstitial, flushes analytics and loads the
 * game-over scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class gameController : MonoBehaviour {
	
	private adaController gvAda;
	/// <summary>
	/// Ad chances on a 0–9 scale, compared with an integer roll from Random.Range(0,10). A value p
	/// passes for p+1 of the 10 rolls, so 4 gives 50% and 9 or more always passes.
	/// </summary>
	private int	gvAdProbInterstitial;
	private int gvAdProbBanner;
	private bool gvShowInterstitial;
	private bool gvShowBanner;
	
	public GameObject[] ga_lanes;
	public GameObject[] ga_customers;
	private float gv_turnTime;
	/// <summary>
	/// Percent chance that an active lane gets a random speed at each speed step. It is 0 unless
	/// activateRandomLaneChaosPoss sets it to 20, and it is reset to 0 once paused.
	/// </summary>
	private float gv_laneSpeedChaosChance;
	/// <summary>
	/// Set only when the game-over coroutine starts; from then on each speed step sets every active
	/// lane to 0.
	/// </summary>
	private bool gv_gamePaused;
	
	public GameObject gvGameOver;
	
	public AudioClip				gvSoundLaneChaos;
	public AudioClip				gvSoundGameOver;
	
	private bool					gvDebug;
	
	private boss					gvBoss;
	private musicController			gvMusicController;
	private int 					gvTutActive;
	
	private 	float 					gv_laneSpeed = 2.5f;
	private 	int 					gv_speedIncreaseCounter = 1;
	private 	bool					gvFirstTime = true;
	
	void Start () 
	{
		gvDebug = false;

		gvAda = GameObject.Find("adManager").GetComponent<adaController>();
		
		// INTERSTITIAL VARS INITIALIZATION
		gvAdProbInterstitial = 0;
		gvShowInterstitial = false;
		
		// BANNER VARS INITIALIZATION
		gvAdProbBanner = 0;
		gvShowBanner = false;
		
		//DETERMINE IF INTERSTITIAL SHOULD BE SHOWN
		gvAdProbInterstitial = gvAda.getAdProb(1);
		if (Random.Range(0,10) <= gvAdProbInterstitial)
		{
			gvAda.loadInterstitial(1);
			gvShowInterstitial = true;
		}

		//DETERMINE IF BANNER SHOULD BE SHOWN
		if (adaConfig.gvBannerIsActive == false)
		{		
			// Skipped while the adaConfig flag says a banner is active, so a banner is requested
			// at most once while that flag stays set.
			gvAdProbBanner = gvAda.getAdProb(3);
			if (Random.Range(0,10) <= gvAdProbBanner)
			{
				gvAda.requestBanner(3);
				gvAda.showBanner(3);
				adaConfig.gvBannerIsActive = true;
			}
		}
		
		gvBoss 						= GameObject.Find("boss").GetComponent<boss>();
		
		gameAnalyticsManager.prepareForceSubmitEvents();
		
		// The music object is optional; without it gvMusicController stays null, and the game-over
		// code checks for that.
		if (GameObject.Find("backgroundMusic") != null)
		{
			gvMusicController		= GameObject.Find("backgroundMusic").GetComponent<musicController>();
		}
		gvTutActive = customPlayerPrefs.getInt("tutorialActive");
		
		int lv_hasRunOnce = customPlayerPrefs.getInt("notFirstRun");
		// The tutorial runs if it was flagged on or the stored run flag is 0.
		if (gvTutActive == 1 || lv_hasRunOnce == 0)
		{
			gvTutActive = 1;
		}
		
		// Both flags are written immediately, so the next round skips the tutorial unless
		// tutorialActive is set back to 1.
		customPlayerPrefs.setInt("tutorialActive", 0);
		customPlayerPrefs.setInt("notFirstRun", 1);
		gvFirstTime = true;
	}
	
	private void startGame()
	{
		// All lanes are activated with no delay. Speed steps then repeat every 5 seconds and
		// spawns every second, both starting at once, while processTurn runs its own loop.
		Invoke ("setAllLanesToActive",0);
		InvokeRepeating ("increaseLaneSpeed",0,5);
		InvokeRepeating ("createCustomer",0,1);
		StartCoroutine (processTurn());
	}
	
	public bool getIsTutActive()
	{
		if (gvTutActive == 1)
		{
			return true;
		}
		return false;
	}
	
	public void setTutToInactive()
	{
		gvTutActive = 0;
	}
	
	void Update () {
		// gvFirstTime lets this start the round once, on the first frame after the tutorial flag
		// leaves 1.
		if (gvTutActive != 1 && gvFirstTime)
		{
			gvFirstTime = false;
			startGame();	
		}
	}
	
	private void setEnvironment()
	{
		activateRandomInactiveLane ();
	}
	
	private void setAllLanesToActive()
	{
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			lane ls_lane = ga_lanes[i].GetComponent<lane>();
			ls_lane.setIsActive();
		}
	}
	
	private void activateRandomLaneChaosPoss()
	{
		gv_laneSpeedChaosChance = 20f;
	}
	
	/// <summary>
	/// Picks uniformly among lanes still in their inactive state and activates one; does nothing
	/// when none are left.
	/// </summary>
	private void activateRandomInactiveLane()
	{
		List<int> lo_inactiveLanesArray = new List<int>();
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			lane ls_lane = ga_lanes[i].GetComponent<lane>();
			
			if (ls_lane.getCanBeActivated())
			{
				lo_inactiveLanesArray.Add(i);
			}
		}
		
		if (lo_inactiveLanesArray.Count > 0)
		{
			int lv_roll = Random.Range(0,lo_inactiveLanesArray.Count);
			
			int lv_randInactiveLane = lo_inactiveLanesArray[lv_roll];
			
			lane ls_newLane = ga_lanes[lv_randInactiveLane].GetComponent<lane>();
			ls_newLane.setIsActive();
			
			if (gvDebug)
			{
				Debug.Log("Activated Lane: " + ga_lanes[lv_randInactiveLane]);
			}
		}
	}
	
	/// <summary>
	/// Runs every 5 seconds from startGame, and once more when the game-over coroutine starts.
	/// </summary>
	private void increaseLaneSpeed()
	{
		if (!gv_gamePaused)
		{
			// Steps 1–6 raise the speed from 3.0 to 5.5 by 0.5 and post a level event each. Steps
			// 7–19, 21 and 23 hold 5.5, steps 20 and 22 give 6.0 and 6.5, steps 24–26 give 6.0,
			// 6.0 and 6.5, and later steps stay at 6.0. Step 20 comes 95 seconds after the first.
			if (gv_speedIncreaseCounter < 24)
			{
				switch (gv_speedIncreaseCounter)
				{
				case 1:
					gv_laneSpeed = 3.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_01");
					gameAnalyticsManager.setLastLevel("01");
					break;
				case 2:
					gv_laneSpeed = 3.5f;
					gameAnalyticsManager.postGaEvent("game:started:level_02");
					gameAnalyticsManager.setLastLevel("02");
					break;
				case 3:
					gv_laneSpeed = 4.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_03");
					gameAnalyticsManager.setLastLevel("03");
					break;
				case 4:
					gv_laneSpeed = 4.5f;
					gameAnalyticsManager.postGaEvent("game:started:level_04");
					gameAnalyticsManager.setLastLevel("04");
					break;
				case 5:
					gv_laneSpeed = 5.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_05");
					gameAnalyticsManager.setLastLevel("05");
					break;
				case 6:
					gv_laneSpeed = 5.5f;
					gameAnalyticsManager.postGaEvent("game:started:level_06");
					gameAnalyticsManager.setLastLevel("06");
					break;
				case 20:
					gv_laneSpeed = 6.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_07");
					gameAnalyticsManager.setLastLevel("07");
					break;
				case 22:
					gv_laneSpeed = 6.5f;
					gameAnalyticsManager.postGaEvent("game:started:level_08");
					gameAnalyticsManager.setLastLevel("08");
					break;
				default:
					gv_laneSpeed = 5.5f;
					break;
				}
			} else {
				switch (gv_speedIncreaseCounter)
				{
				case 24:
					gv_laneSpeed 		= 6.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_09");
					gameAnalyticsManager.setLastLevel("09");
					break;
				case 25:
					gv_laneSpeed 		= 6.0f;
					gameAnalyticsManager.postGaEvent("game:started:level_10");
					gameAnalyticsManager.setLastLevel("10");
					break;
				case 26:
					gv_laneSpeed 		= 6.5f;
					gameAnalyticsManager.postGaEvent("game:started:level_11");
					gameAnalyticsManager.setLastLevel("11");
					break;
				default:
					gv_laneSpeed = 6.0f;
					break;
				}
			}
		} else {
			// Paused: speed and chaos chance drop to 0, so the loop below sets every active lane
			// to 0 and no lane gets a chaos speed.
			gv_laneSpeed = 0;
			gv_laneSpeedChaosChance = 0;
		}
		
		gv_speedIncreaseCounter += 1;
		
		if (gvDebug)
		{
			Debug.Log("Increased Speed: " + gv_laneSpeed);
		}
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			lane ls_lane = ga_lanes[i].GetComponent<lane>();
			
			if (ls_lane.getIsActive())
			{
				float rand = Random.Range (0,100);
				if (rand < gv_laneSpeedChaosChance)
				{
					if (gvDebug)
					{
						Debug.Log ("LANE CHAOS!");
					}
					audio.clip = gvSoundLaneChaos;
					audio.Play();
					// Integer range with an exclusive top, so a chaos speed is 3, 4, 5 or 6;
					// setLaneChaos uses 3 to 5.
					int lv_newSpeed = Random.Range(3,7);
					ls_lane.setLaneSpeed(lv_newSpeed);
					showLaneChaos();
				} else
				{
					ls_lane.setLaneSpeed(gv_laneSpeed);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets only the shared speed used for the next turn length and item placement. Lanes keep
	/// their own speeds, and the next speed step overwrites this value.
	/// </summary>
	public bool setLaneSpeed (int io_speed)
	{
		gv_laneSpeed = io_speed;
		return true;
	}
	
	public bool setLaneChaos(GameObject io_lane)
	{
		int lv_newSpeed = Random.Range(3,6);
		lane ls_lane = io_lane.GetComponent<lane>();
		ls_lane.setLaneSpeed(lv_newSpeed);
		showLaneChaos();
		return true;
	}
	
	private void determineTurnTime()
	{
		// The turn time is the inverse of the lane speed: speed 4.0 gives a 0.25-second turn. A
		// speed of 0, as set after game over, gives float infinity.
		gv_turnTime = 1 / gv_laneSpeed;
		if (gvDebug)
		{
			Debug.Log ("Current laneSpeed: " + gv_laneSpeed);
			Debug.Log ("Current turnTimeSpeed: " + gv_turnTime);
		}
	}
	
	private IEnumerator processTurn()
	{
		// One turn per loop: wait for the current turn time, then let the chosen customer, if any,
		// place an item at the current speed.
		while (true)
		{
			determineTurnTime();
			yield return new WaitForSeconds(gv_turnTime);
	
			if (gvDebug)
			{
				Debug.Log ("Processing Turn");
				Debug.Log ("Turntime: " + gv_turnTime);
				Debug.Log ("About to determine who is next");
			}

			GameObject lo_nextCustomer = determineWhoIsNext();
			
			if (lo_nextCustomer != null)
			{
				if (gvDebug)
				{
					Debug.Log ("Next customer placing an item is: " + lo_nextCustomer);
				}
				customer ls_nextCustomer = lo_nextCustomer.GetComponent<customer>();
				ls_nextCustomer.placeItem(gv_laneSpeed);
			}
			
			if (lo_nextCustomer == null && gvDebug) {
				Debug.Log ("WHO'S NEXT TURNED UP EMPTY" + lo_nextCustomer);
			}
		}
	}
	
	/// <summary>
	/// Each lane in state 'a' or 'u' gets a new customer. placeCustomerOnLane marks the lane
	/// manned, so it gets no more customers until it is set unmanned.
	/// </summary>
	private void createCustomer()
	{
		
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			lane ls_lane = ga_lanes[i].GetComponent<lane>();
			
			if (ls_lane.checkLaneAvailable())
			{
				if (gvDebug)
				{
					Debug.Log ("Spawn customer on lane:" + i);
				}
				GameObject lo_customer = spawnRandomCustomer(ga_lanes[i]);
				ls_lane.placeCustomerOnLane(lo_customer);
			}
		}
	}
	
	private GameObject spawnRandomCustomer(GameObject lane)
	{
		int lv_roll		  = Random.Range(0, ga_customers.Length);
		CircleCollider2D	lo_laneCollider = lane.GetComponent<CircleCollider2D>();
		// x comes from the lane's position; y is the circle collider's center offset as given, not
		// added to the lane's position.
		GameObject lo_newCustomer = (GameObject)Instantiate(ga_customers[lv_roll], new Vector2(lane.transform.position.x, lo_laneCollider.center.y), transform.rotation);
		customer lo_customer = lo_newCustomer.GetComponent<customer>();
		
		lo_customer.rememberLane(lane);
		
		return lo_newCustomer;
	}
	
	private GameObject determineWhoIsNext()
	{
		customer ls_customer;
		lane	 ls_lane;
		int lv_numberRangeMax = 0;
		List<int> lo_rangeArr = new List<int>();
		List<int> lo_startValueArr = new List<int>();
		List<int> lo_endValueArr = new List<int>();
		List<GameObject> lo_customerArr = new List<GameObject>();
		
		// First pass: every seated customer waits one more turn, and a customer already placing
		// items keeps the turn. Because of the early return, customers on later lanes get no added
		// wait that turn.
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			ls_lane = ga_lanes[i].GetComponent<lane>();
			GameObject go_customerOnLane = ls_lane.getCustomerOnLane();
			if (go_customerOnLane != null)
			{
				ls_customer = go_customerOnLane.GetComponent<customer>();
				ls_customer.addToWaitTime();
				
				if (ls_customer.getIsPlacingItems())
				{
					return go_customerOnLane;
				}
			}
		}
		
		for(int i = 0; i < ga_lanes.Length; i++)
		{
			ls_lane = ga_lanes[i].GetComponent<lane>();
			GameObject go_customerOnLane = ls_lane.getCustomerOnLane();
			if (go_customerOnLane != null)
			{
				ls_customer = go_customerOnLane.GetComponent<customer>();
				
				if (gvDebug)
				{
					Debug.Log ("About to check for idle customers.");
				}
				// Second pass: idle customers enter a weighted draw, with each weight taken from
				// getPutChanceIndex.
				if (ls_customer.getIsIdle())
				{
					lv_numberRangeMax = lv_numberRangeMax + ls_customer.getPutChanceIndex();
					lo_rangeArr.Add(ls_customer.getPutChanceIndex());
					lo_customerArr.Add(go_customerOnLane);
				}
			}
		}
		
		if (gvDebug)
		{
			Debug.Log ("Operating on lv_numberRangeMax = " + lv_numberRangeMax);
		}

		if (lv_numberRangeMax != 0)
		{
			// Up to four idle customers get consecutive ranges. For weights 2, 3 and 5 the ranges
			// are 1–2, 3–5 and 6–10 and the total is 10, so a roll of 7 picks the third. A weight
			// of 0 gives an empty range, and that customer is never picked.
			int lv_idleCustomerCount = lo_rangeArr.Count;
			if (lv_idleCustomerCount > 0)
			{
				lo_startValueArr.Add (1);
				lo_endValueArr.Add(lo_rangeArr[0]);
			}
			
			if (lv_idleCustomerCount > 1)
			{
				lo_startValueArr.Add (lo_endValueArr[0]+1);
				lo_endValueArr.Add(lo_endValueArr[0] + lo_rangeArr[1]);
			}
			
			if (lv_idleCustomerCount > 2)
			{
				lo_startValueArr.Add (lo_endValueArr[1]+1);
				lo_endValueArr.Add(lo_endValueArr[1] + lo_rangeArr[2]);
			}
			
			if (lv_idleCustomerCount > 3)
			{
				lo_startValueArr.Add (lo_endValueArr[2]+1);
				lo_endValueArr.Add(lo_endValueArr[2] + lo_rangeArr[3]);
			}
			
			// The integer upper bound is exclusive, so the total plus one lets its last number come up.
			int lv_nextCustomer = Random.Range(1,lv_numberRangeMax + 1);
			
			if(lv_nextCustomer >= lo_startValueArr[0] && lv_nextCustomer <= lo_endValueArr[0])
			{
				return lo_customerArr[0];
			}
			
			if(lv_nextCustomer >= lo_startValueArr[1] && lv_nextCustomer <= lo_endValueArr[1])
			{
				return lo_customerArr[1];
			}
			
			if(lv_nextCustomer >= lo_startValueArr[2] && lv_nextCustomer <= lo_endValueArr[2])
			{
				return lo_customerArr[2];
			}
			
			if(lv_nextCustomer >= lo_startValueArr[3] && lv_nextCustomer <= lo_endValueArr[3])
			{
				return lo_customerArr[3];
			}
		}
		// A zero total means no customer places an item this turn.
		return null;
		
	}
	
	private void showLaneChaos()
	{
		audio.clip = gvSoundLaneChaos;
		audio.Play();
		gvBoss.showLaneChaos();
	}
	
	public bool gameOver()
	{
		if (gvMusicController != null)
		{
			gvMusicController.pause();
		}

		audio.clip = gvSoundGameOver;
		audio.Play();
		
		// The score and last-level events are posted right away, while the coroutine handles the
		// delayed scene change.
		StartCoroutine (gameOverAfterPause(2));
		gameAnalyticsManager.postGaEventWithValue("game:score:earned",customPlayerPrefs.getInt("currentScore"));
		string lv_ga_last_level = "game:over:level_" + gameAnalyticsManager.getLastLevel();
		gameAnalyticsManager.postGaEvent(lv_ga_last_level);
		
		return true;
	}
	
	private IEnumerator gameOverAfterPause(int iv_seconds)
	{
		
		// Setting the pause flag and calling increaseLaneSpeed at once drops every active lane to
		// speed 0 without waiting for the next 5-second step.
		gv_gamePaused = true;
		gvGameOver.SetActive (true);
		increaseLaneSpeed();
		
		yield return new WaitForSeconds(iv_seconds);
		if (gvMusicController != null)
		{
			gvMusicController.play();
		}//resume playing background music after 2 sec
		
		if (gvShowInterstitial)
		{
			gvAda.showInterstitial(1);
		}
		
		
		// Flushes analytics before the scene load, paired with prepareForceSubmitEvents in Start.
		gameAnalyticsManager.forceSubmitEvents();
		Application.LoadLevel ("gameOver");
		
	}
	
}

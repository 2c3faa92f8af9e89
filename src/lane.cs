/*
 * Holds one lane's state as a single character and drives its visuals. gameController moves a lane
 * from 'i' to 'a' and spawns customers onto 'a' or 'u' lanes, which placeCustomerOnLane turns to
 * 'm'. Speed changes also set the Animator's playback rate. The warning and complaint coroutines
 * each show a colored light and speech bubble for 1.5 seconds, and a complaint also raises the
 * boss's anger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class lane : MonoBehaviour {

	private const int 			gc_maxLaneSpeed = 8;
	/// <summary>
	/// Set to 'i' in Start, 'a' by setIsActive, 'm' by setLaneManned and 'u' by setLaneUnmanned.
	/// </summary>
	private char	  			gv_state;
	public float				gv_laneSpeed;
	public GameObject			go_customerOnLane;
	public GUIText 				gt_customerState;
	
	public TextMesh			 	gvTextComplaint;
	public SpriteRenderer		gvSpeechBubble;
	
	private GameObject			go_boss;
	private boss				gs_boss;
	private Animator			gvAnimator;
	private bool				gvDebug;
	
	public GameObject			gvBag;
	public GameObject			gvNextBag;
	public Transform			gvPosBag;
	
	public GameObject			gvLaneLight;

	void Start () 
	{
		gv_state = 'i';
		go_boss = GameObject.Find("boss");
		gs_boss = go_boss.GetComponent<boss>();
		gvAnimator = GetComponent<Animator>();
		gvDebug = false;
	}
	
	/// <summary>
	/// Refreshes the customer-state label every frame, showing "-" when the lane is empty.
	/// </summary>
	void Update () 
	{
		if (go_customerOnLane != null)
		{
			customer ls_customer = go_customerOnLane.GetComponent<customer>();
			gt_customerState.text = "CS: " + ls_customer.getCustomerState();
		} else
		{
			gt_customerState.text = "CS: -";
		}
	}
	
	public bool getCanBeActivated()
	{
		if (gv_state == 'i')
		{
			return true;
		}
		return false;
	}
	
	public bool setIsActive()
	{
		gv_state = 'a';
		return true;
	}
	
	/// <summary>
	/// Any state other than 'i' counts as active, so manned and unmanned lanes still receive speed
	/// changes.
	/// </summary>
	public bool getIsActive()
	{
		if (gv_state == 'i')
		{
			return false;
		}
		return true;
	}
	
	public void setLaneSpeed(float laneSpeed)
	{
		// Speeds above 8 are ignored and the lane keeps its previous speed. The animator runs at
		// speed / 4, so 6.0 plays at 1.5×.
		if (laneSpeed <= gc_maxLaneSpeed)
		{
			if (gvDebug)
			{
				Debug.Log (">>> setting lane speed");
			}
			gv_laneSpeed = laneSpeed;
			gvAnimator.speed = laneSpeed / 4;
		} else {
			//nothing, or error
		}
	}
	
	public float getLaneSpeed()
	{
		return gv_laneSpeed;
	}
	
	/// <summary>
	/// Only 'a' and 'u' take a new customer; 'i' and 'm' lanes are skipped.
	/// </summary>
	public bool checkLaneAvailable()
	{
		if (gv_state == 'u' || gv_state == 'a')
		{
			return true;
		}
		return false;
	}
	
	public bool setLaneManned()
	{
		gv_state = 'm';
		return true;
	}
	
	public bool setLaneUnmanned()
	{
		gv_state = 'u';
		return true;
	}
	
	public bool placeCustomerOnLane(GameObject customer)
	{
		go_customerOnLane = customer;
		setLaneManned();
		return true;
	}
	
	public GameObject getCustomerOnLane()
	{
		if (go_customerOnLane != null)
		{
			return go_customerOnLane;
		}
		
		return null;
	}
	
	public bool activateWarning()
	{
		StartCoroutine(activateWarningLight());
		
		return true;
	}
	
	private IEnumerator activateWarningLight()
	{
		gvLaneLight.SetActive(true);
		gvLaneLight.GetComponent<SpriteRenderer>().color = Color.yellow;
		gvSpeechBubble.enabled = true;
		gvTextComplaint.text = "?";
		// Warning and complaint share the same light and bubble, so if they overlap, whichever
		// ends first hides them.
		yield return new WaitForSeconds(1.5f);
		gvLaneLight.SetActive(false);
		gvSpeechBubble.enabled = false;
		gvTextComplaint.text = string.Empty;
	}
	
	public bool activateComplaint()
	{
		StartCoroutine(activateComplaintLight());
		
		return true;
	}
	
	private IEnumerator activateComplaintLight()
	{
		gvLaneLight.SetActive(true);
		gvLaneLight.GetComponent<SpriteRenderer>().color = Color.red;
		gvSpeechBubble.enabled = true;
		gvTextComplaint.text = "!";
		gs_boss.increaseAngerLevel();
		yield return new WaitForSeconds(1.5f);
		gvLaneLight.SetActive(false);
		gvSpeechBubble.enabled = false;
		gvTextComplaint.text = string.Empty;
	}
	
	public bool playItemPlacedSound()
	{
		audio.Play();
		
		return true;
	}
	
	public GameObject getBag()
	{
		return gvBag;
	}
	
	public void orderBag()
	{
		// Replaces the gvBag reference with a new instance at gvPosBag; the previous bag object is
		// not destroyed here.
		gvBag = (GameObject)Instantiate(gvNextBag, new Vector2(gvPosBag.position.x, gvPosBag.position.y), gvPosBag.rotation);
	}
	
}

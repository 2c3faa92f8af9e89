/*
 * Moves the player across three lanes by following the x position of a mouse or touch drag, held
 * between the x positions of lanes[0] and lanes[2]. Releasing after an upward swipe of more than
 * 1.5 world units uses a powerup. Lane-marker triggers keep gv_currentLane up to date, and each
 * frame the current lane's bag is slid down when its state is "f". In roadrunner mode, dragging is
 * off while iTween moves the player back and forth between the outer lanes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class player : MonoBehaviour {

    /// <summary>
    /// Starts at 0, so moveToBasePos places the player on lanes[0] at Start.
    /// </summary>
    int gv_currentLane;
    int gv_perfectRunCurrentNum;

    bool gv_roadrunnerActive;

    Ray gv_ray;
    RaycastHit gv_rayHit = new RaycastHit();

    public GameObject[] lanes;
    public boss gs_boss;

    Animator gvAnimator;
    bool gvAnimPlaying;

    public AudioClip gvSoundRunning;

    //DEBUG
    bool gvDebug;

	// Use this for initialization
	void Start () 
    {
        //DEBUG
        gvDebug = true;

        moveToBasePos();

        gvAnimator = GetComponent<Animator>();
        gvPowerupManager = GameObject.Find("powerupManager").GetComponent<powerupManager>();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only markers named "0", "1" and "2" change the lane; any other marker name is ignored.
        if(other.gameObject.tag == "laneMarker")
        {
            switch(other.gameObject.name)
            {
                case "0": gv_currentLane = 0;
                    break;
                case "1": gv_currentLane = 1;
                    break;
                case "2": gv_currentLane = 2;
                    break;
                default: break;
            }
        }
    }

    bool gvIsTouched;
    Vector3 gvTouchStartPos;
    Vector3 gvOffset;

    float gvOldPos;
    float gvNewPos;

    powerupManager gvPowerupManager;

    // Update is called once per frame
    void Update()
    {
        // The bag can be null, for example after a leaving customer destroys it and before a new
        // one is ordered, so it is checked first.
        if(lanes[gv_currentLane].GetComponent<lane>().getBag() != null)
        {
            GameObject lvBag = lanes[gv_currentLane].GetComponent<lane>().getBag();
            bag lvBagScript = lvBag.GetComponent<bag>();

            if(lvBagScript.gvBagState == "f")
            {
                gvAnimator.SetTrigger("slideBag");
                lvBagScript.slideDown();
            }
        }

        if(Input.GetMouseButtonDown(0) && !gvIsTouched)
        {
            gvTouchStartPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The offset keeps the touch point's distance from the player, so the player does not
            // jump to the finger when a drag begins.
            gvOffset = gvTouchStartPos - gameObject.transform.position;
            gvNewPos = gameObject.transform.position.x;
            gvOldPos = gvNewPos;
            gvIsTouched = true;
        }

        if(Input.GetMouseButtonUp(0) && gvIsTouched)
        {
            Vector3 lvTouchEndPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            //POWERUP SWIPE
            if(lvTouchEndPos.y - gvTouchStartPos.y > 1.5f)
            {
                Debug.Log(">>> POWERUP!");
                gvPowerupManager.usePowerup();
            }

			gvIsTouched = false;
		}

        if (!gv_roadrunnerActive)
        {
            if (Input.GetMouseButton(0))
            {
                gvOldPos = gvNewPos;

                // Only the screen x is used; the drag's height on screen never moves the player
                // vertically.
                Vector3 v3 = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, 0, 0));
                v3.x -= gvOffset.x;

				// The clamp assumes lanes[0] is the leftmost lane and lanes[2] the rightmost.
				if(v3.x < lanes[0].transform.position.x)
				{
					v3.x = lanes[0].transform.position.x;
				} 
				
				if(v3.x > lanes[2].transform.position.x)
				{
					v3.x = lanes[2].transform.position.x;
				}

                v3.y = gameObject.transform.position.y;
                v3.z = gameObject.transform.position.z;
                gameObject.transform.position = v3;

                gvNewPos = gameObject.transform.position.x;

                // The facing comes from this frame's x compared with the previous one: moving
                // right faces right, and moving left flips the player to y 180.
                if (gvOldPos < gvNewPos)
                {
                    StartCoroutine(triggerAnimation("run", false));
                }

                if (gvOldPos > gvNewPos)
                {
                    StartCoroutine(triggerAnimation("run", true));
                }

                // triggerAnimation only sets a trigger for "run", so holding still just turns the
                // player to face right.
                if(gvOldPos == gvNewPos)
                {
                    StartCoroutine(triggerAnimation("idle", false));
                }   
            }
        }
        else
        {
            StartCoroutine(triggerAnimation("run", true));
        }

    }

    /// <summary>
    /// Sets the facing, and for "run" sets the trigger and then ignores all calls for 0.25 s, so a
    /// drag held every frame retriggers "run" at most four times a second.
    /// </summary>
    IEnumerator triggerAnimation(string ivTriggerName, bool ivFacingLeft)
    {
        Vector3 lvRotation = new Vector3(0, 0, 0);

        if(!gvAnimPlaying)
        {
            if (ivFacingLeft)
            {
                lvRotation.y = 180;
                gameObject.transform.localEulerAngles = lvRotation;
            }
            else
            {
                lvRotation.y = 0;
                gameObject.transform.localEulerAngles = lvRotation;
            }

            if(ivTriggerName == "run")
            {
                gvAnimPlaying = true;
                gvAnimator.SetTrigger(ivTriggerName);
                yield return new WaitForSeconds(0.25f);
                gvAnimPlaying = false;
            }
        }
    }

    public void setRoadrunnerState(bool io_state)
    {
        gv_roadrunnerActive = io_state;

		if(gv_roadrunnerActive)
		{
            audio.clip = gvSoundRunning;
            audio.Play();

            StartCoroutine(playRoadrunnerMove(true));
		}
		else
		{
            audio.Stop();
            StartCoroutine(playRoadrunnerMove(false));
		}
    }

    /// <summary>
    /// Start: jumps to lanes[2] and ping-pongs to lanes[0] every 0.05 s. Stop: moves in 0.025 s to
    /// the x of gv_currentLane, which the lane-marker triggers may have updated during the run.
    /// </summary>
    IEnumerator playRoadrunnerMove(bool ivHasStarted)
    {
        if (ivHasStarted)
        {
            Vector3 lvPosBlink = gameObject.transform.position;
            lvPosBlink.x = lanes[2].transform.position.x;
            gameObject.transform.position = lvPosBlink;

            iTween.MoveTo(gameObject, iTween.Hash("x", lanes[0].transform.position.x, 
                                                  "time", 0.05f, 
                                                  "easetype", "linear", 
                                                  "looptype", iTween.LoopType.pingPong));

        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("x", lanes[gv_currentLane].transform.position.x,
                                                  "time", 0.025f,
                                                  "easetype", "linear"));

            yield return new WaitForSeconds(0.025f);
        }
    }


    void moveToBasePos()
    {
        GameObject currentLane = lanes[gv_currentLane];
        transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
    }

    void moveToLane(int lane)
    {
        GameObject currentLane = lanes[lane];
        transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        gv_currentLane = lane;
    }

    void moveLeft()
    {
        if(gv_currentLane > 0)
        {
            gv_currentLane = gv_currentLane - 1;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
    }

    void moveRight()
    {
        if (gv_currentLane < lanes.Length-1)
        {
            gv_currentLane = gv_currentLane + 1;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// Wraps around: from lane 0 it jumps to the last lane, so with three lanes 0 becomes 2.
    /// </summary>
    void runLeft()
    {
        if (gv_currentLane > 0)
        {
            gv_currentLane = gv_currentLane - 1;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
        else
        {
            gv_currentLane = lanes.Length - 1;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// Wraps around: from the last lane it jumps to lane 0, so with three lanes 2 becomes 0.
    /// </summary>
    void runRight()
    {
        if (gv_currentLane < lanes.Length-1)
        {
            gv_currentLane = gv_currentLane + 1;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
        else
        {
            gv_currentLane = 0;
            GameObject currentLane = lanes[gv_currentLane];
            transform.position = new Vector2(currentLane.transform.position.x, transform.position.y);
        }
    }

    /// <summary>
    /// Clears the player's own counter, which is separate from the boss's perfect-run count.
    /// </summary>
    public bool resetPerfectRun()
    {
        gv_perfectRunCurrentNum = 0;
        return true;
    }
}

/*
 * Shared behaviour for every customer type. A one-character state ('i' idle, 'p' placing, 'w'
 * waiting) drives placeItem. Each call to placeItem puts one item on the lane, until
 * gv_placementRate items have been placed; the next call switches to 'w'. addToWaitTime then
 * counts ticks back to 'i'. When no items are left, waitForBag marks the lane's bag "f" after a
 * speed-based delay. Update then polls for the bag state "t" and starts leaveLane, which replaces
 * the bag, frees the lane and destroys the customer. Subclasses set their tuning values in their
 * own Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class customer : MonoBehaviour {

    protected char gv_state;

    protected int gv_placementRate;
    protected int gv_currentlyPlaced;
    protected int gvBagWaitTime = 10;
    protected int gvBagWaitTimeMax = 10;

    protected int gv_waitTime;
    protected int gv_currentIdleTime;
    protected int gv_putChanceIndex;

    protected int gv_maxNumberItems;
    protected int gv_minNumberItems;
    protected int gv_currentNumberItems;

    protected int gv_currentAngerLevel;
    protected int gv_angerLevelMax;

    protected bool gv_nonPickupPossible;
    /// <summary>
    /// A percentage: a roll of 8 or less out of 0 to 100 produces a non-pickup item.
    /// </summary>
    private float gv_nonPickupProb = 8f;

    protected GameObject go_Lane;

    public Rigidbody2D[] gaItem;
    public Rigidbody2D[] ga_nonPickup;

    protected Animator gvAnimator;

    protected bool gvWaitingForBag;
    protected bool gvHasWarned;

    protected bool gvIsLeaving;

    protected float gvLaneSpeed;

    public AudioClip gvSoundThankYou;
    public AudioClip gvSoundHey;

    //DEBUG
    protected bool gvDebug;

    void Start()
    {
        gv_state = 'i';

        // Non-pickup items stay off until this delayed call sets gv_nonPickupPossible.
        Invoke("activateNonPickup", 1);
        gvAnimator = GetComponent<Animator>();

        //WAITING FOR BAG
        gvWaitingForBag = false;
        gvIsLeaving = false;

        //DEBUG
        gvDebug = true;
    }

    protected bool activateNonPickup()
    {
        gv_nonPickupPossible = true;
        return true;
    }

    protected bool initCurrentNumberItem()
    {
        // The integer overload excludes its upper bound, so for example min 5 and max 10 give
        // between 5 and 9 items.
        gv_currentNumberItems = Random.Range(gv_minNumberItems, gv_maxNumberItems);
        return true;
    }

    public bool getIsPlacingItems()
    {
        if (gv_state == 'p')
        {
            return true;
        }

        return false;
    }

    public bool getIsIdle()
    {
        if (gv_state == 'i')
        {
            return true;
        }

        return false;
    }

    public int getPutChanceIndex()
    {
        return gv_putChanceIndex;
    }

    public bool placeItem(float ivLaneSpeed)
    {
        gvLaneSpeed = ivLaneSpeed;

        if (gv_currentNumberItems > 0)
        {
            // Once the per-turn cap is reached, this call spawns nothing; it switches to waiting
            // and resets the per-turn counter for the next turn.
            if (gv_currentlyPlaced < gv_placementRate)
            {
                float lvRngNonPickup = Random.Range(0.0f, 100.0f);

                // Before non-pickups are activated, the roll is forced to 100, so only pickup
                // items appear.
                if(!gv_nonPickupPossible)
                {
                    lvRngNonPickup = 100.0f;
                }

                if (lvRngNonPickup > gv_nonPickupProb)
                {
                    gvAnimator.SetTrigger("placeItem");

                    int lvRngItem = Random.Range(0, gaItem.Length);
                    Rigidbody2D lvItemRb = Instantiate(
                            gaItem[lvRngItem],
                        new Vector2(transform.position.x, transform.position.y),
                            transform.rotation) as Rigidbody2D;

                    pickupItem tmpItemScript = lvItemRb.GetComponent<pickupItem>();
                    tmpItemScript.rememberCustomer(gameObject);
                    tmpItemScript.rememberLane(go_Lane);
                }
                else
                {
                    gvAnimator.SetTrigger("placeItem");

                    int lvRngItem = Random.Range(0, ga_nonPickup.Length);
                    Rigidbody2D lvItemRb = Instantiate(
                            ga_nonPickup[lvRngItem],
                        new Vector2(transform.position.x, transform.position.y),
                            ga_nonPickup[lvRngItem].transform.rotation) as Rigidbody2D;

                    nonPickupItem tmpItemScript = lvItemRb.GetComponent<nonPickupItem>();
                    tmpItemScript.rememberCustomer(gameObject);
                    tmpItemScript.rememberLane(go_Lane);
                }

                gv_currentNumberItems--;
                gv_currentlyPlaced++;

                gv_state = 'p';
            }
            else
            {
                gv_state = 'w';
                gv_currentlyPlaced = 0;
            }
        }
        else if(!gvWaitingForBag)
        {
            gvWaitingForBag = true;
            StartCoroutine(waitForBag(ivLaneSpeed));
        }

        return true;
    }

    public bool rememberLane(GameObject lane)
    {
        go_Lane = lane;
        return true;
    }

    /// <summary>
    /// Waits 10 / laneSpeed seconds (for example, speed 2 gives 5 s), then sets the lane's bag
    /// state to "f", which player.Update reacts to by sliding the bag. Setting 'w' here makes
    /// addToWaitTime use its bag-wait branch.
    /// </summary>
    IEnumerator waitForBag(float laneSpeed)
    {
        gv_currentIdleTime = gv_waitTime;
        gvAnimator.SetTrigger("isWaiting");

        gv_state = 'w';

        //WAIT TIME DEPENDS ON LANE SPEED
        yield return new WaitForSeconds(10 / laneSpeed);

        lane lvLane = go_Lane.GetComponent<lane>();
        GameObject lvBag = lvLane.getBag();

        bag lvBagScript = lvBag.GetComponent<bag>();
        lvBagScript.gvBagState = "f";
    }

    void Update()
    {
        // Checked every frame while waiting; gvIsLeaving is set at once, so leaveLane starts only
        // once.
        if(gvWaitingForBag && go_Lane != null && !gvIsLeaving)
        {   
            lane tmplane = go_Lane.GetComponent<lane>();
            GameObject lvBag = tmplane.getBag();

            bag tmpbag = lvBag.GetComponent<bag>();

            if(tmpbag.gvBagState == "t")
            {
                gvIsLeaving = true;
                StartCoroutine(leaveLane());
            }
        }
    }

    /// <summary>
    /// Waits 5 / speed seconds, destroys the bag and orders a new one, thanks the player, then
    /// waits another 6 / speed seconds before marking the lane unmanned and destroying itself.
    /// </summary>
    IEnumerator leaveLane()
    {
        yield return new WaitForSeconds(5 / gvLaneSpeed);

        lane lvLane = go_Lane.GetComponent<lane>();
        GameObject lvBag = lvLane.getBag();

        Destroy(lvBag);

        lvLane.orderBag();

        audio.clip = gvSoundThankYou;
        audio.Play();

        gvAnimator.SetTrigger("receiveItem");

        yield return new WaitForSeconds(6 / gvLaneSpeed);
        
        Debug.Log("CUST IS LEAVING LANE");
        lvLane.setLaneUnmanned();

        Destroy(gameObject);
    }

    /// <summary>
    /// In an ordinary wait, the idle counter climbs to gv_waitTime and then returns the customer to
    /// 'i'. With gv_waitTime 1 and the counter at 0, the first tick makes it 1 and the second
    /// resets it to 0 and sets 'i'.
    /// </summary>
    public void addToWaitTime()
    {
        if(gv_state == 'w' && !gvWaitingForBag)
        {
            if (gv_currentIdleTime < gv_waitTime)
            {
                gv_currentIdleTime++;
            }
            else
            {
                gv_currentIdleTime = 0;
                gv_state = 'i';
            }
        }

        // During the bag wait, each tick counts down. When the count reaches 0 for the first time,
        // it raises the lane warning and plays "Hey"; every later time it reaches 0, it files a
        // complaint. Both cases refill the count to gvBagWaitTimeMax, so with a maximum of 10 the
        // warning comes on tick 10 and complaints every 10 ticks after that.
        if(gv_state == 'w' && gvWaitingForBag)
        {
            gvBagWaitTime--;

            if(gvBagWaitTime <= 0 && !gvHasWarned)
            {
                gvBagWaitTime = gvBagWaitTimeMax;

                lane tmpLane = go_Lane.GetComponent<lane>();
                tmpLane.activateWarning();

                audio.clip = gvSoundHey;
                audio.Play();

                gvHasWarned = true;
            }

            if(gvBagWaitTime <= 0 && gvHasWarned)
            {
                gvBagWaitTime = gvBagWaitTimeMax;

                lane tmpLane = go_Lane.GetComponent<lane>();
                tmpLane.activateComplaint();
            }
        }
    }

    public char getCustomerState()
    {
        return gv_state;
    }

    /// <summary>
    /// With gv_angerLevelMax 0, as every subclass sets it, each call goes straight to a lane
    /// complaint and resets the level.
    /// </summary>
    public void increaseAngerLevel()
    {
        if (gv_currentAngerLevel < gv_angerLevelMax)
        {
            gv_currentAngerLevel++;
        }
        else
        {
            lane tmpLane = go_Lane.GetComponent<lane>();
            tmpLane.activateComplaint();

            gv_currentAngerLevel = 0;
        }
    }
}

/*
 * Places up to five items per turn, and its wait time of 0 returns it to idle on the first waiting
 * tick. It brings 3 or 4 items, since the upper bound 5 is excluded. Non-pickup items only start
 * after 11 seconds.
 */
using UnityEngine;

public class customerManager : customer 
{
    // Use this for initialization
    void Start()
    {
        gv_state = 'i';
        gv_waitTime = 0;
        gv_putChanceIndex = 75;
        gv_placementRate = 5;
        gv_minNumberItems = 3;
        gv_maxNumberItems = 5;
        gv_currentAngerLevel = 0;
        gv_angerLevelMax = 0;
        gv_currentlyPlaced = 0;
        gv_currentIdleTime = 0;
        gvBagWaitTimeMax = 30;
        gvBagWaitTime = gvBagWaitTimeMax;

        gvAnimator = GetComponent<Animator>();

        initCurrentNumberItem();

        Invoke("activateNonPickup", 11);

        //DEBUG
        gvDebug = true;
    }
}

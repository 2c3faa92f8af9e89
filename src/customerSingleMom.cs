/*
 * Brings 10 to 14 items (the upper bound 15 is excluded) and places two per turn. It has a 2-tick
 * idle wait, a put-chance index of 50 and 30 ticks of bag patience.
 */
using UnityEngine;

public class customerSingleMom : customer 
{
    // Use this for initialization
    void Start()
    {
        gv_state = 'i';

        gv_putChanceIndex = 50;

        gv_placementRate = 2;
        gv_waitTime = 2;

        gv_minNumberItems = 10;
        gv_maxNumberItems = 15;

        gv_currentAngerLevel = 0;
        gv_angerLevelMax = 0;

        gv_currentlyPlaced = 0;
        gv_currentIdleTime = 0;
        gvBagWaitTimeMax = 30;
        gvBagWaitTime = gvBagWaitTimeMax;

        gvAnimator = GetComponent<Animator>();

        initCurrentNumberItem();

        Invoke("activateNonPickup", 1);

        //DEBUG
        gvDebug = true;
    }
}

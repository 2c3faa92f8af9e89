/*
 * A slow customer: 5 to 9 items (the upper bound 10 is excluded), placed one per turn, with a
 * 2-tick idle wait, a put-chance index of 25 and 30 ticks of bag patience before the warning.
 */
using UnityEngine;

public class customerGrandma : customer 
{
    // Use this for initialization
    void Start()
    {
        gv_state = 'i';

        gv_putChanceIndex = 25;

        gv_placementRate = 1;
        gv_waitTime = 2;

        gv_minNumberItems = 5;
        gv_maxNumberItems = 10;

        gv_currentAngerLevel = 0;
        gv_angerLevelMax = 0;

        gv_currentlyPlaced = 0;
        gv_currentIdleTime = 0;

        gvBagWaitTimeMax = 30;
        gvBagWaitTime = gvBagWaitTimeMax;

        gvAnimator = GetComponent<Animator>();

        initCurrentNumberItem();

        //DEBUG
        gvDebug = true;

        Invoke("activateNonPickup", 1);
    }
}

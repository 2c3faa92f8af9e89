/*
 * A fast customer: one item per turn, a 1-tick idle wait and a put-chance index of 50.
 * Random.Range(2, 3) excludes its upper bound, so this customer always brings exactly 2 items.
 */
using UnityEngine;

public class customerAverageJoe : customer {

	// Use this for initialization
	void Start () 
    {
        gv_state = 'i';

        gv_putChanceIndex = 50;

        gv_placementRate = 1;
        gv_waitTime = 1;

        gv_minNumberItems = 2;
        gv_maxNumberItems = 3;

        gv_currentAngerLevel = 0;
        gv_angerLevelMax = 0;

        gv_currentlyPlaced = 0;
        gv_currentIdleTime = 0;

        gvAnimator = GetComponent<Animator>();

        initCurrentNumberItem();

        Invoke("activateNonPickup", 1);
	}
}

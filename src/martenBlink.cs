/*
 * Every 1.5 seconds, after a 1-second delay, fires the "blink" trigger when Random.Range(0, 10)
 * returns 0 to 3, which is a 40% chance.
 */
using UnityEngine;

public class martenBlink : MonoBehaviour {

    Animator gvAnim;

	void Start () 
    {
        gvAnim = GetComponent<Animator>();

        InvokeRepeating("blink", 1, 1.5f);
	}

    void blink()
    {
        if(Random.Range(0, 10) < 4)
        {
            gvAnim.SetTrigger("blink");
        }
    }
}

/*
 * Swaps the bag's sprite as pickups land in it and slides the bag down once it is taped. A pickup
 * entering the trigger has its circle collider disabled, and the bag shows the stuffed sprite for
 * a quarter second. slideDown sets state "t", so any later stuffed flash ends on the closed sprite
 * rather than the open one.
 */
using UnityEngine;
using System.Collections;

public class bag : MonoBehaviour {

	public string 		gvBagState;
	public	Sprite 		gvSpriteBagOpen;
	public	Sprite		gvSpriteBagClosed;
	public	Sprite		gvSpriteBagStuffed;
	public	AudioClip	gvSoundSlideDown;

	void Start () {
		gvBagState = "e"; // e = empty, t = taped up, f = full
		GetComponent<SpriteRenderer>().sprite = gvSpriteBagOpen;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "pickup")
		{
			other.GetComponent<CircleCollider2D>().enabled = false;
			StartCoroutine(showBagStuff());
		}
	}

	IEnumerator showBagStuff()
	{
		GetComponent<SpriteRenderer>().sprite = gvSpriteBagStuffed;
		yield return new WaitForSeconds(0.25f);
		if (gvBagState == "t")
		{
			GetComponent<SpriteRenderer>().sprite = gvSpriteBagClosed;
		} else {
			GetComponent<SpriteRenderer>().sprite = gvSpriteBagOpen;
		}
	}

	public void slideDown()
	{
		GetComponent<SpriteRenderer>().sprite = gvSpriteBagClosed;
		gvBagState = "t";
		audio.clip = gvSoundSlideDown;
		audio.Play();
		iTween.MoveTo(gameObject,iTween.Hash("y",-2.79f,"time",1f,"easetype","linear"));
	}
}

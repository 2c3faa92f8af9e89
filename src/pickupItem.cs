/*
 * Controls one falling pickup item. Start caches scene objects by name, and Update moves the item
 * at half its lane's speed. When the item enters the drop zone, it angers the remembered customer
 * if one is set, resets the boss's perfect run, plays the splat and the drop sound, hides itself
 * and is destroyed 0.4 s later. On its first contact with the player, it plays the pickup sound,
 * triggers the pack animation, adds one point, extends the perfect run, then slides toward the bag
 * and is destroyed. rememberLane must be called before the first Update, because Update reads the
 * lane every frame.
 */
using UnityEngine;
using System.Collections;

public class pickupItem : MonoBehaviour {

	private GameObject go_gameScript;
	private gameController gvGame;
	private GameObject go_customer;

	private GameObject go_player;
	private boss gsBoss;

	private GameObject go_lane;
	
	private GameObject go_ui;
	private Animator gvPlayerAnim;
	private UIControllerGame gvUIGame;

	/// <summary>
	/// Makes sure repeated trigger contacts with the player score only once.
	/// </summary>
	private bool gvCollisionFirst;

	public AudioClip gvSoundDrop;
	public AudioClip gvSoundPickup;

	private ParticleSystem gvFxSplat;

	// Use this for initialization
	void Start () {
		go_gameScript = GameObject.Find("gameScript");
		gvGame = GameObject.Find("gameController").GetComponent<gameController>();
		gsBoss = GameObject.Find("boss").GetComponent<boss>();

		go_player = GameObject.Find("player");
		gvPlayerAnim = go_player.GetComponent<Animator>();

		go_ui = GameObject.Find("UI");
		gvUIGame = GameObject.Find("UI").GetComponent<UIControllerGame>();

		gvFxSplat = GameObject.Find("particleSplat").GetComponent<ParticleSystem>();

		gvCollisionFirst = true;

	}
	
	// Update is called once per frame
	void Update () {
		//let the pickup-item move at the speed of its lane
		moveAtSpeed(go_lane.GetComponent<lane>().getLaneSpeed());

	}

	void moveAtSpeed(float speed) {
		// The motion is vertical only, at half the lane speed; a lane speed of 4 gives 2 units per
		// second.
		rigidbody2D.velocity = new Vector2(0f, speed/2);

		
	}

	public bool dropItem() {
		return true;
	}

	public bool rememberCustomer(GameObject io_customer) {

		go_customer = io_customer;

		return true;
	}

	void OnTriggerEnter2D(Collider2D other) {

		//hits dropzone, the player didn't pick up the item
		if(other.name == "dropZone") {

			//send message to customer
			if(go_customer != null) {
				customer cu_customer = go_customer.GetComponent<customer>();
				cu_customer.increaseAngerLevel();
			}

			//perfect-run is lost
			gsBoss.resetPerfectRun();

			gvFxSplat.transform.position = transform.position;
			gvFxSplat.Play();

			//play sound when cookie hit the ground
			audio.clip = gvSoundDrop;
			audio.Play();

			StartCoroutine(destroyAfterWait(.4f));
		}

		//the player hits the item
		if(other.name == "player") {
			if(gvCollisionFirst == true) {
				gvCollisionFirst = false;


				//play sound when cookie is packed
				audio.clip = gvSoundPickup;
				audio.Play();

				gvPlayerAnim.SetTrigger("packItem");
				gvUIGame.addScore(1);
				gsBoss.addToPerfectRun();
				StartCoroutine(moveToBag());

			}
		}
	}

	IEnumerator destroyAfterWait(float ivSeconds) {

		SpriteRenderer lvSprite = GetComponent<SpriteRenderer>();
		lvSprite.enabled = false;

		yield return new WaitForSeconds(ivSeconds);

		Destroy(gameObject);
	}

	public bool rememberLane(GameObject io_lane) {
		go_lane = io_lane;

		return true;
	}

	IEnumerator moveToBag() {
	    // The bag sits 0.7 units right of the lane's centre. The slide takes 0.1 s, the sprite
	    // hides at 0.2 s and the object is destroyed at 0.4 s.
	    float lvPosX = go_lane.transform.position.x + 0.7f;
		
		iTween.MoveTo(gameObject,iTween.Hash("x",lvPosX,"time",0.1f,"easetype","linear"));

		yield return new WaitForSeconds(0.2f);

		SpriteRenderer lvSprite = GetComponent<SpriteRenderer>();
		lvSprite.enabled = false;

		yield return new WaitForSeconds(0.2f);

		Destroy(gameObject);
	}

}

/*
 * An item that a customer drops on a lane for the player to avoid. It moves up the lane at half
 * the lane's speed. On touching the player it raises the boss's anger if gv_angerBoss is set,
 * takes away 10 points if it is tagged "penalty", and otherwise sets off lane chaos with a camera
 * shake. The penalty and chaos hits also reset the boss's perfect-run count. An item that reaches
 * the drop zone plays its drop sound and is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class nonPickupItem : MonoBehaviour
{
    GameObject go_gameScript;
    gameController gvGame;

    GameObject go_customer;
    GameObject go_boss;
    boss gs_bossScript;
    GameObject go_lane;
    GameObject go_ui;
    GameObject go_player;

    public bool gv_angerBoss;

    player gs_player;
    GameObject gvCameraObj;

    UIControllerGame gvUIGame;

    public AudioClip gvSoundDrop;

    void Start()
    {
        // Scene objects are looked up by name once. The boss, the player and "UI" must exist
        // before any trigger can fire.
        go_gameScript = GameObject.Find("gameScript");
        gvGame = GameObject.Find("gameController").GetComponent<gameController>();

        gvCameraObj = GameObject.Find("Main Camera");

        go_boss = GameObject.Find("boss");
        gs_bossScript = go_boss.GetComponent<boss>();

        go_player = GameObject.Find("player");
        gs_player = go_player.GetComponent<player>();

        go_ui = GameObject.Find("UI");
        gvUIGame = GameObject.Find("UI").GetComponent<UIControllerGame>();
    }

    void Update()
    {
        // go_lane must already be set through rememberLane; customer.placeItem does this right
        // after Instantiate, before the first Update.
        moveAtSpeed(go_lane.GetComponent<lane>().getLaneSpeed());
    }

    void moveAtSpeed(float speed)
    {
        rigidbody2D.velocity = new Vector2(0, speed / 2);
    }

    public bool dropItem()
    {
        return true;
    }

    public bool rememberCustomer(GameObject io_customer)
    {
        go_customer = io_customer;
        return true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //ANGRY CUSTOMER LAUNCHED AS ITEM
        if(gv_angerBoss && other.name == "player")
        {
            gs_bossScript.increaseAngerLevel();

            Destroy(gameObject);
            return;
        }

        if (other.name == "player")
        {
            // Penalty items cost 10 points but are not destroyed here.
            if(tag == "penalty")
            {
                gvUIGame.addScore(-10);
                gs_bossScript.resetPerfectRun();
            }
            else
            {
                gvGame.setLaneChaos(go_lane);
                gs_bossScript.resetPerfectRun();

                //SHAKE CAMERA
                iTween.ShakePosition(gvCameraObj, 0.125f * Vector3.one, 0.125f);

                //DESTROY THIS
                StartCoroutine(destroyAfterWait(2));
            }
        }
        else if (other.name == "dropZone")
        {
            audio.clip = gvSoundDrop;
            audio.Play();

            StartCoroutine(destroyAfterWait(1));
        }
    }

    /// <summary>
    /// Hides the sprite at once so the item looks gone while its sound or the camera shake plays
    /// out, then destroys it after ivSeconds.
    /// </summary>
    IEnumerator destroyAfterWait(float ivSeconds)
    {
        GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(ivSeconds);

        Destroy(gameObject);
    }

    public bool rememberLane(GameObject io_lane)
    {
        go_lane = io_lane;
        return true;
    }
}

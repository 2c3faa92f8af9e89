/*
 * Holds the boss's anger level, which runs from 0 up to gv_angerLevelMax. increaseAngerLevel
 * raises it by one, with a speech bubble, an animator trigger and a sound, and ends the game
 * through gameController.gameOver when the level is already at the maximum. A 2-second block after
 * each accepted raise makes repeated hits in that window count once. addToPerfectRun lowers the
 * anger by one on every 30th call, and decreaseAngerLevel spawns a powerup when anger is already
 * 0. setPowerupBossGone walks the boss off screen and back; while it is set, raises and speech
 * bubbles are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class boss : MonoBehaviour {

    protected int gv_currentAngerLevel;
    /// <summary>
    /// With a maximum of 2, the level goes 0 to 1 ("!") and then 1 to 2 ("!!"), and the third
    /// accepted raise takes the game-over branch.
    /// </summary>
    protected int gv_angerLevelMax = 2;

    Animator gv_animator;

    private bool gvPowerupBossGone;

    public TextMesh gvTextAngerLevel;
    public SpriteRenderer gvSpeechBubble;

    public GameObject go_powerupManager;

    public GameObject go_gameScript;
    private gameController gvGame;
    private powerupManager gvPowerupManager;

    public AudioClip gvSoundAngerLevel1;
    public AudioClip gvSoundAngerLevel2;
    public AudioClip gvSoundAngerLevel3;

    public AudioClip gvSoundBossGone;

    private bool gvBlockAngerLevel;

    private int gvPerfectRunCurrentNum;
    /// <summary>
    /// The number of addToPerfectRun calls needed to earn one anger decrease; Start sets it to 30
    /// again.
    /// </summary>
    private int gvPerfectRunThreshold = 30;

    private Vector3 gvBossOriginPos;

    void Start()
    {
        gv_currentAngerLevel = 0;
        gvBlockAngerLevel = false;
        gvPerfectRunThreshold = 30;

        // Kept so that playBossGoneAnimation can walk the boss back to this x when the powerup
        // ends.
        gvBossOriginPos = gameObject.transform.position;

        gv_animator = GetComponent<Animator>();
        gvGame = go_gameScript.GetComponent<gameController>();
        // The powerup manager is looked up by its scene object name, so a scene object named
        // "powerupManager" must exist when Start runs.
        gvPowerupManager = GameObject.Find("powerupManager").GetComponent<powerupManager>();
        // The bubble stays hidden until showSpeechBubble turns it on.
        gvSpeechBubble.enabled = false;
    }

    /// <summary>
    /// Holds gvBlockAngerLevel true for 2 seconds; increaseAngerLevel does nothing while it is set.
    /// </summary>
    IEnumerator blockAngerLevel()
    {
        gvBlockAngerLevel = true;
        yield return new WaitForSeconds(2);
        gvBlockAngerLevel = false;
    }

    public void increaseAngerLevel()
    {
		// While the boss is away, raises are dropped completely and no block window is started.
		if(gvPowerupBossGone)
		{
			return;
		}

        if (!gvBlockAngerLevel)
        {
            if (gv_currentAngerLevel < gv_angerLevelMax)
            {
                gv_currentAngerLevel++;

                switch (gv_currentAngerLevel)
                {
                    case 1:
                        StartCoroutine(showSpeechBubble("!"));
                        gv_animator.SetTrigger("anger1");

                        audio.clip = gvSoundAngerLevel1;
                        audio.Play();
                        break;
                    case 2:
                        StartCoroutine(showSpeechBubble("!!"));
                        gv_animator.SetTrigger("anger2");

                        audio.clip = gvSoundAngerLevel2;
                        audio.Play();
                        break;
                    case 3:
                        StartCoroutine(showSpeechBubble("!!!"));
                        gv_animator.SetTrigger("anger3");

                        audio.clip = gvSoundAngerLevel3;
                        audio.Play();
                        break;
                    default:
                        gv_animator.SetTrigger("anger3");

                        audio.clip = gvSoundAngerLevel1;
                        audio.Play();
                        break;
                }
            }
            else
            {
                // At the maximum, the boss shows the curse bubble and plays the level-3 reaction
                // before ending the game.
                StartCoroutine(showSpeechBubble("%&$!"));
                gv_animator.SetTrigger("anger3");

                audio.clip = gvSoundAngerLevel3;
                audio.Play();

                gvGame.gameOver();
            }

            // The block window starts after every accepted raise, including the one that ends the
            // game.
            StartCoroutine(blockAngerLevel());
        }
    }

    public void addToPerfectRun()
    {
        gvPerfectRunCurrentNum++;

        // An equality test followed by a reset to 0 makes this fire on calls 30, 60, 90 and so on,
        // unless resetPerfectRun clears the count in between.
        if (gvPerfectRunCurrentNum == gvPerfectRunThreshold)
        {
            decreaseAngerLevel();
            // Started after decreaseAngerLevel's own bubble in the same frame, so "Perfect!"
            // replaces the text that decreaseAngerLevel set.
            StartCoroutine(showSpeechBubble("Perfect!"));

            gameAnalyticsManager.postGaEvent("game:perfectrun:earned");

            gvPerfectRunCurrentNum = 0;
        }
    }

    public void showLaneChaos()
    {
        gameAnalyticsManager.postGaEvent("game:lanechaos:occured");
        StartCoroutine(showSpeechBubble("Oh No!"));
    }

    public void showPowerupAchieved()
    {
        StartCoroutine(showSpeechBubble("Nice!"));
    }

    /// <summary>
    /// Shows ivText for 2 seconds, then clears the text and hides the bubble. A bubble started
    /// while another is showing replaces its text, but the earlier coroutine still hides the bubble
    /// when its own 2 seconds end.
    /// </summary>
    IEnumerator showSpeechBubble(string ivText)
    {
		if(gvPowerupBossGone)
		{
			yield break;
		}
        gvTextAngerLevel.text = ivText;
        gvSpeechBubble.enabled = true;
        yield return new WaitForSeconds(2);
        gvTextAngerLevel.text = string.Empty;
        gvSpeechBubble.enabled = false;
    }

    /// <summary>
    /// Lowers anger by one and replays the matching animation, so at 0 the boss goes back to
    /// "idle". If anger is already 0, it spawns a powerup instead. It returns true in every case
    /// and is not stopped by the boss-gone flag.
    /// </summary>
    public bool decreaseAngerLevel()
    {
        if (gv_currentAngerLevel > 0)
        {
            gv_currentAngerLevel--;

            switch(gv_currentAngerLevel)
            {
                case 0:
                    // An empty bubble is shown, which clears any text left from an earlier
                    // reaction.
                    StartCoroutine(showSpeechBubble(string.Empty));
                    gv_animator.SetTrigger("idle");
                break;

                case 1:
                    StartCoroutine(showSpeechBubble("!"));
                    gv_animator.SetTrigger("anger1");
                break;

                case 2:
                    StartCoroutine(showSpeechBubble("!!"));
                    gv_animator.SetTrigger("anger2");
                break;

                case 3:
                    StartCoroutine(showSpeechBubble("!!!"));
                    gv_animator.SetTrigger("anger3");
                break;

                default:
                    StartCoroutine(showSpeechBubble("!!!"));
                    gv_animator.SetTrigger("anger3");
                break;
            }    
        }
        else
        {
            gvPowerupManager.spawnPowerup(false);    
        }

        return true;
    }

    public bool resetPerfectRun()
    {
        gvPerfectRunCurrentNum = 0;
        return true;
    }

    /// <summary>
    /// Forward: turns, faces away (y 180) after 0.3 s, walks to x 5 over 2 s with iTween, then
    /// plays the gone sound. Backward: faces y 0, walks back to the stored origin x over 2 s, then
    /// plays "turnBack" and "idle".
    /// </summary>
    IEnumerator playBossGoneAnimation(bool ivForward)
    {
        Vector3 lvRotation = new Vector3(0, 0, 0);

        if (ivForward)
        {
            gv_animator.SetTrigger("turn");
            yield return new WaitForSeconds(0.3f);

            lvRotation.y = 180;
            gameObject.transform.localEulerAngles = lvRotation;

            gv_animator.SetTrigger("walk");
            iTween.MoveTo(gameObject, iTween.Hash("x", 5f, "time", 2f, "easetype", "linear"));

            yield return new WaitForSeconds(2);
            audio.clip = gvSoundBossGone;
            audio.Play();
        }
        else
        {
            lvRotation.y = 0;
            gameObject.transform.localEulerAngles = lvRotation;

            gv_animator.SetTrigger("walk");
            iTween.MoveTo(gameObject, iTween.Hash("x", gvBossOriginPos.x, "time", 2f, "easetype", "linear"));

            yield return new WaitForSeconds(2);

            lvRotation.y = 0;
            gameObject.transform.localEulerAngles = lvRotation;

            gv_animator.SetTrigger("turnBack");
            yield return new WaitForSeconds(0.3f);

            gv_animator.SetTrigger("idle");
            lvRotation.y = 0;
            gameObject.transform.localEulerAngles = lvRotation;
        }
    }

    /// <summary>
    /// The flag is set before the animation starts, so anger raises and bubbles are suppressed at
    /// once, even while the boss is still walking.
    /// </summary>
    public bool setPowerupBossGone(bool io_state)
    {
        gvPowerupBossGone = io_state;

        if(gvPowerupBossGone)
        {
            StartCoroutine(playBossGoneAnimation(true));
        }
        else
        {
            StartCoroutine(playBossGoneAnimation(false));
        }

        return true;
    }
}

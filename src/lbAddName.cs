/*
 * Collects the player's leaderboard name and hands it, with the stored current score and the last
 * badge, to the lbAddScore component on the same object. With gvUseTouch set it mirrors a
 * TouchScreenKeyboard; otherwise it builds the name from Input.inputString with its own backspace
 * repeat timing. When entry finishes, the name is saved to playerName, currentScore is reset to 0,
 * lbAddScore is enabled and this component disables itself so its Update stops.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class lbAddName : MonoBehaviour
{
    
	private const string gvGamename = "214001";

	private StringBuilder gvPlayerNameTemp;
	private bool gvBackspacepossible;
    private bool gvInitialpress;
    private TouchScreenKeyboard gvKeyboard;
    /// <summary>
    /// Names are capped at 10 characters in both input modes.
    /// </summary>
    private int gvMaxNameLength = 10;
	
    public bool gvUseTouch;
    public TextMesh gvTxtPlayerName;
    private string gvUsername;

    private lbAddScore gvAddScore;
    private badgeManager gvBadgeManager;
	
	private void Start()
	{
        gvAddScore = GetComponent<lbAddScore>();
        gvBadgeManager = GameObject.Find("badgeManager").GetComponent<badgeManager>();
        gvUsername = customPlayerPrefs.getString("playerName");

        // A missing preference reads back as an empty string, so a first-time player starts from
        // PLAYER.
        if (gvUsername == string.Empty)
        {
            gvUsername = "PLAYER";
        }
        
		if(gvUseTouch == true)
	    {
	        gvKeyboard = TouchScreenKeyboard.Open (gvUsername);
	    }
        else
	    {
			gvPlayerNameTemp = new StringBuilder ();
			// The buffer starts as a single underscore placeholder; gvInitialpress false marks it
			// as not yet replaced.
			gvPlayerNameTemp.Append ("_");
			gvBackspacepossible = true;
			gvInitialpress = false;
            gvTxtPlayerName.text = gvUsername;
	    }
	}
	
	/// <summary>
	/// While Backspace is held, one character is deleted every 0.05 seconds after the first
	/// 0.15-second delay set by BackspaceInitialHold.
	/// </summary>
	IEnumerator BackspaceConstantHold()
	{
		yield return new WaitForSeconds(0.05f);
		gvBackspacepossible = true;
	}
	
	IEnumerator BackspaceInitialHold()
	{
		yield return new WaitForSeconds(0.15f);
		gvBackspacepossible = true;
	}

    private void Update()
    {
        if (gvUseTouch == true)
        {
            if (gvKeyboard.done == true)
            {
                gvAddScore.SetGamename(gvGamename); //setter for gamename
                if (gvTxtPlayerName.text == string.Empty)
                {
                    gvTxtPlayerName.text = "PLAYER";
                }
                gvAddScore.SetName(gvTxtPlayerName.text); //setter for name
                customPlayerPrefs.setString("playerName", gvTxtPlayerName.text);

                // The score is read here, before currentScore is cleared two lines below.
                gvAddScore.SetScore(customPlayerPrefs.getInt("currentScore")); //setter for score
                gvAddScore.SetBadgeNum(gvBadgeManager.getLastBadge());
                customPlayerPrefs.setInt("currentScore", 0);
                gvAddScore.enabled = true;
                enabled = false;
            }
            else
            {
                // Longer keyboard text is cut to the cap, for example the twelve letters
                // ABCDEFGHIJKL show as ABCDEFGHIJ.
                if (gvKeyboard.text.Length <= gvMaxNameLength) {
                    gvTxtPlayerName.text = gvKeyboard.text;
                }
                else {
                    gvTxtPlayerName.text = gvKeyboard.text.Substring(0, gvMaxNameLength);
                }
            }
        }
        else
        {
            if (gvPlayerNameTemp.Length < gvMaxNameLength) {
                char c;
                string input = Input.inputString;
                for (int i = 0; i < input.Length; i++) {
                    c = input[i];
                    // Only letters, digits, underscore and space are kept, and the length check
                    // inside the loop stops a burst of typed characters at the cap; the first
                    // accepted character removes the underscore placeholder, so typing a then b
                    // gives a, then ab.
                    if ((char.IsLetterOrDigit(c) == true || c == '_' || c == ' ') && gvPlayerNameTemp.Length < gvMaxNameLength) {
                        if (!gvInitialpress) {
                            gvInitialpress = true;
                            gvPlayerNameTemp.Remove(0, 1);
                        }
                        gvPlayerNameTemp.Append(c);
                    }
                }
            }
            // Guards Remove against an empty buffer.
            if (gvPlayerNameTemp.Length > 0)
            {
                if (Input.GetKeyDown(KeyCode.Backspace))
                {
                    // A first Backspace also counts as the initial press, so it deletes the
                    // placeholder itself.
                    if (gvInitialpress == false)
                    {
                        gvInitialpress = true;
                    }
                    gvBackspacepossible = false;
                    StartCoroutine(BackspaceInitialHold());
                    gvPlayerNameTemp.Remove(gvPlayerNameTemp.Length - 1, 1);
                }
                else if (gvBackspacepossible == true && Input.GetKey(KeyCode.Backspace))
                {
                    gvBackspacepossible = false;
                    StartCoroutine(BackspaceConstantHold());
                    gvPlayerNameTemp.Remove(gvPlayerNameTemp.Length - 1, 1);
                }
            }
            // Return is accepted only once the buffer holds something other than the untouched
            // placeholder.
            if ((gvPlayerNameTemp.Length > 0 && gvInitialpress == true) && Input.GetKeyDown(KeyCode.Return))
            {
                gvAddScore.SetGamename(gvGamename); //setter for gamename
                gvAddScore.SetName(gvTxtPlayerName.text); //setter for name
                customPlayerPrefs.setString("playerName", gvTxtPlayerName.text);
                gvAddScore.SetScore(customPlayerPrefs.getInt("currentScore")); //setter for score
                gvAddScore.SetBadgeNum(gvBadgeManager.getLastBadge());
                customPlayerPrefs.setInt("currentScore", 0);
                gvAddScore.enabled = true;
                enabled = false;
            }
            gvTxtPlayerName.text = gvPlayerNameTemp.ToString();
        }
    }
	
}

/*
 * Fetches the player's best rank and the top-score list from the leaderboard server and passes
 * both to the UIControllerLb on the UI object. Start picks weekly or all-time endpoints from
 * gvIsLbWeekly, makes sure a GUID exists, then starts GrabRank, which chains into GetTopScores
 * whether or not a rank came back. Failed requests go through Error, which still calls presetUI
 * with whatever fields are set and then shows a connection error.
 */
using UnityEngine;
using System.Collections;
using System.Runtime.InteropServices;
using System;


public class lbTopScores : MonoBehaviour
{
    private UIControllerLb gvUIController;
	private string gvTopScoresURL;
	private string gvRankURL;
	private int gvRank;
	private string gvPlayerName;
	private int gvScore;
	private int gvTotalNumScores;
	private string gvScoresRanks;
	private string gvScoresNames;
	private string gvScoresScores;
    private Sprite gvBadge;
	private string gvPrivateKey = "secret";
    private string gvGamename = "214001";
    private badgeManager gvBadgeManager;

    public bool gvIsLbWeekly;
	
	private void Start()
    {
        gameAnalyticsManager.postGaEvent("social:lb:viewed");

        if (gvIsLbWeekly)
        {
            gvTopScoresURL = "http://scores.example/TopScoresWeekly.php?";
            gvRankURL = "http://scores.example/GetBestResultGuidWeekly.php?";
        }
        else
        {
            gvTopScoresURL = "http://scores.example/TopScores.php?";
            gvRankURL = "http://scores.example/GetBestResultGuid.php?";
        }
        gvBadgeManager = GameObject.Find("badgeManager").GetComponent<badgeManager>();
		gvUIController = GameObject.Find ("UI").GetComponent<UIControllerLb> ();
        setGetGUID();
		StartCoroutine (GrabRank ());
    }

	/// <summary>
	/// Returns the stored GUID, first creating and saving a new one when the preference is empty,
	/// so the player keeps the same identifier across runs.
	/// </summary>
	private string setGetGUID()
	{
		string lvGuid = customPlayerPrefs.getString ("GUID");

		if (lvGuid == string.Empty) {
			//make guid
			customPlayerPrefs.setString("GUID", System.Guid.NewGuid().ToString());
			//store guid
			lvGuid = customPlayerPrefs.getString("GUID");
		}
		return lvGuid;
	}
	
	private IEnumerator GrabRank ()
	{
		string lvGuid = setGetGUID();
		WWW RankGrabAttempt = new WWW(gvRankURL + "guid=" + WWW.EscapeURL(lvGuid) +
		                            "&gamename=" + gvGamename);
		
		yield return RankGrabAttempt;
		
		if (RankGrabAttempt.error == null) {
			if(RankGrabAttempt.text != string.Empty) {
				// The reply is split on both newlines and tabs with empty fields kept, so
				// positions 0 to 4 hold rank, name, score, badge number and total score count.
				string[] laTextlist = RankGrabAttempt.text.Split (new string[] {"\n", "\t"}, StringSplitOptions.None);
				gvRank = int.Parse(laTextlist[0]);
				gvPlayerName = laTextlist[1];
				gvScore = int.Parse(laTextlist[2]);
				gvBadge = gvBadgeManager.getBadgeByNumber(int.Parse(laTextlist[3]));
				gvTotalNumScores = int.Parse(laTextlist[4]);
                StartCoroutine(GetTopScores(gvGamename));
			} else {
				// An empty reply is stored as rank 0, and the top list is still fetched.
				gvRank = 0;
                StartCoroutine(GetTopScores(gvGamename));
			}
		}
		else {
			Error(RankGrabAttempt);
		}
	}
    
	private IEnumerator GetTopScores (string iv_gamename)
	{
		WWW GetScoresAttempt = new WWW(gvTopScoresURL + "gamename=" + WWW.EscapeURL(iv_gamename));
		
		yield return GetScoresAttempt;
		
		if (GetScoresAttempt.error != null) {
			Error(GetScoresAttempt);
		}
		else {
			//This string uses tabs to distinguish between names and scores and new lines to distinguish between the top 10 scores and splits the result in an array
			
			string[] laTextlist = GetScoresAttempt.text.Split (new string[] {"\n", "\t"}, StringSplitOptions.RemoveEmptyEntries);
			
			// Fields come in name/score pairs, so an odd trailing field is dropped by the integer division.
			string[] laNames = new string[laTextlist.Length/2];
			string[] laScores = new string[laNames.Length];
			//assigns names and scores to the different arrays
			for(int i = 0; i < laNames.Length * 2; i++) {
				// Even positions are names and odd positions scores, both landing at index i/2;
				// for example Ann, 50, Bob, 40 gives names Ann and Bob with scores 50 and 40.
				if(i % 2 == 0)
				{
					laNames[i/2] = laTextlist[i];
				}
				else {
					laScores[i/2] = laTextlist[i];
				}
			}
			//combines ranks, names and scores into 3 strings for the UI
			for (int i = 0; i < laNames.Length; i++) {
				// Lines are appended to the fields, so for two entries the rank column becomes 1.
				// and 2. on separate lines; the null starting value concatenates as empty.
				gvScoresRanks = gvScoresRanks + (i + 1) + ".\n";
				gvScoresNames = gvScoresNames + laNames[i] + "\n";
				gvScoresScores = gvScoresScores + laScores[i] + "\n";
			}
		}
		// Runs on both branches, so the UI opens even when the list request failed.
		activateUI ();
	}

	private void Error(WWW errorObj)
	{
		activateUI ();
		Debug.Log ("URL:" + errorObj.url);
		Debug.Log ("TEXT:" + errorObj.text);
		Debug.Log ("ERROR:" + errorObj.error);
		gvUIController.showConError ();
	}

	private void activateUI()
	{
		gvUIController.presetUI (gvRank, gvPlayerName, gvScore, gvScoresRanks, gvScoresNames, gvScoresScores, gvTotalNumScores, gvBadge);
		gvUIController.enabled = true;
	}
}

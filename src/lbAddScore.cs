using UnityEngine;
using System.Collections;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Sends the name and score to the leaderboard; lbAddName fills the setters and then enables this
/// script, so the score goes out once.
/// </summary>
public class lbAddScore : MonoBehaviour
{
	private const string gcAddScoreURL = "http://scores.example/AddScore.php?";
	private string gvPrivateKey = "secret";

	private string gvGamename;
	private string gvName;
	private int gvScore;
	private int gvBadgeNum;

	public void SetGamename(string ivGamename)
	{
		gvGamename = ivGamename;
	}

	public void SetName(string ivName)
	{
		gvName = ivName;
	}

	public void SetScore(int ivScore)
	{
		gvScore = ivScore;
	}

	public void SetBadgeNum(int ivBadgeNum)
	{
		gvBadgeNum = ivBadgeNum;
	}

	// Start runs on the first enable only.
	private void Start()
	{
		StartCoroutine(PostScore());
	}

	/// <summary>
	/// Same GUID as lbTopScores uses to find the player's rank.
	/// </summary>
	private string setGetGUID()
	{
		string lvGuid = customPlayerPrefs.getString("GUID");

		if (lvGuid == string.Empty) {
			//make guid
			customPlayerPrefs.setString("GUID", System.Guid.NewGuid().ToString());
			//store guid
			lvGuid = customPlayerPrefs.getString("GUID");
		}
		return lvGuid;
	}

	//lowercase md5 hex, checked by the server
	private string md5Hex(string ivText)
	{
		MD5 lvMd5 = MD5.Create();
		byte[] laHash = lvMd5.ComputeHash(Encoding.UTF8.GetBytes(ivText));
		StringBuilder lvHex = new StringBuilder();
		for (int i = 0; i < laHash.Length; i++) {
			lvHex.Append(laHash[i].ToString("x2"));
		}
		return lvHex.ToString();
	}

	private IEnumerator PostScore()
	{
		string lvHash = md5Hex(gvName + gvScore + gvPrivateKey);

		WWW lvPostAttempt = new WWW(gcAddScoreURL +
		                            "guid=" + WWW.EscapeURL(setGetGUID()) +
		                            "&name=" + WWW.EscapeURL(gvName) +
		                            "&score=" + WWW.EscapeURL(gvScore.ToString()) +
		                            "&badge=" + WWW.EscapeURL(gvBadgeNum.ToString()) +
		                            "&gamename=" + WWW.EscapeURL(gvGamename) +
		                            "&hash=" + WWW.EscapeURL(lvHash));

		yield return lvPostAttempt;

		UIControllerAddScore lvUIController = GameObject.Find("UI").GetComponent<UIControllerAddScore>();

		if (lvPostAttempt.error == null) {
			//ga-event:
			gameAnalyticsManager.postGaEvent("social:lb:scoreAdded");

			lvUIController.jumpToLb();
		}
		else {
			Debug.Log("ERROR:" + lvPostAttempt.error);
			lvUIController.showConError();
		}
	}
}

using UnityEngine;

/// <summary>
/// In-game HUD for score and elapsed time; the score and the high score are saved on each change.
/// </summary>
public class UIControllerGame : MonoBehaviour {

	int gvScore;

	public TextMesh gvTxtScore;
	public TextMesh gvTxtTime;

	private i18nManager gvI18nManager;

	// Use this for initialization
	void Start () {
	
		//player starts with zero points
	    //get i18nManager to get right texts

		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();

	}
	
	// Update is called once per frame
	void Update () {

		// Whole seconds since the scene loaded, saved every frame so the game-over screen reads
		// the final value.
		int timeSinceLevelLoad = (int)(Mathf.Abs(Time.timeSinceLevelLoad));

		//displays the time in seconds since loading the level
		gvTxtTime.text = gvI18nManager.getText(gvTxtTime.name,0,0) + timeSinceLevelLoad;

		//save time spent as perfstring
		customPlayerPrefs.setInt("timeSpent", timeSinceLevelLoad);

	}

	public bool addScore(int score) {

		// gvScore is never reset here and starts at zero with each scene load.
		gvScore = gvScore + score;

		gvTxtScore.text = gvI18nManager.getText(gvTxtScore.name,0,0) + gvScore;

		//remember current score in persistent Score
		customPlayerPrefs.setInt("currentScore", gvScore);


		//set new Highscore, if current is higher
		if(gvScore > customPlayerPrefs.getInt("highScore")) {
			customPlayerPrefs.setInt("highScore", gvScore);
		}


		return true;
	}

	public int getScore() {
		return gvScore;
	}

}

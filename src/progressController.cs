/*
 * Reads the saved current score, clamps it to 0–600, and scales the grey progress sprite's width
 * by that fraction.
 */
using UnityEngine;

public class progressController : MonoBehaviour {
	public SpriteRenderer gvSpriteProgress;
	public int gvCurrentScore;
	private colorConfig gvColorConfig;
	private int gvMaxProgress = 600;

	void Start () {
		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();
		gvMaxProgress = 600;
		gvSpriteProgress.color = Color.grey;
		gvCurrentScore = customPlayerPrefs.getInt("currentScore");
		gvCurrentScore = Mathf.Clamp(gvCurrentScore,0,gvMaxProgress);
		// A score of 300 halves the width; the float cast keeps the division from truncating to 0.
		gvSpriteProgress.transform.localScale = new Vector3(gvSpriteProgress.transform.localScale.x * ((float) gvCurrentScore / gvMaxProgress) ,1,1);

	}
}

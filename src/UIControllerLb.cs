using UnityEngine;
using System.Collections;

/// <summary>
/// Leaderboard screen (weekly and alltime): lbTopScores fills it with presetUI and then enables
/// it; leads back to the menu or to the other board.
/// </summary>
public class UIControllerLb : MonoBehaviour {

	public GameObject[] gaMoveDown;
	public GameObject[] gaMoveRight;
	public GameObject[] gaMoveUp;

	public AudioClip gvSoundClick;

	private i18nManager gvI18nManager;

	//game objects
	public TextMesh gvTxtLbHeader;
	//named TextLbWeekly or TextLbAlltime
	public TextMesh gvTxtLbTitle;
	public TextMesh gvTxtYourHighestRank;
	public TextMesh gvTxtYourHighestScore;
	public TextMesh gvTxtRanks;
	public TextMesh gvTxtNames;
	public TextMesh gvTxtScores;
	public TextMesh gvTxtConErrorMessage;
	public TextMesh gvTxtMenu;

	public SpriteRenderer gvBadge;

	private colorConfig gvColorConfig;

	private Ray gvRay;
	private RaycastHit gvRayHit;


	// Runs on the first enable, after presetUI.
	void Start () {

		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();

		effectAtBegin();

	}

	/// <summary>
	/// presetUI and showConError are called while this script is still disabled, before Start.
	/// </summary>
	private i18nManager getI18nManager() {

		if(gvI18nManager == null) {
			gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();
		}

		return gvI18nManager;
	}

	public void presetUI(int ivRank, string ivPlayerName, int ivScore, string ivRanks, string ivNames, string ivScores, int ivTotalNumScores, Sprite ivBadge) {

		i18nManager lvI18n = getI18nManager();

		gvTxtLbTitle.text = lvI18n.getText(gvTxtLbTitle.name,0,0);
		gvTxtLbHeader.text = lvI18n.getText(gvTxtLbHeader.name,0,0);

		//own rank, e.g. "Rank: 3 of 7"
		if(ivRank == 0) {
			gvTxtYourHighestRank.text = lvI18n.getText("onNoGuid",0,0);
		}else{
			gvTxtYourHighestRank.text = lvI18n.getText(gvTxtYourHighestRank.name,1,0) + ivRank + lvI18n.getText(gvTxtYourHighestRank.name,2,0) + ivTotalNumScores;
		}

		gvTxtYourHighestScore.text = lvI18n.getText(gvTxtYourHighestScore.name,0,0) + ivScore;

		//top list, no list on a connection error
		gvTxtRanks.text = ivRanks ?? string.Empty;
		gvTxtNames.text = ivNames ?? string.Empty;
		gvTxtScores.text = ivScores ?? string.Empty;

		gvBadge.sprite = ivBadge;

		gvTxtMenu.text = lvI18n.getText(gvTxtMenu.name,0,0);

	}

	public void showConError() {

		gvTxtConErrorMessage.text = getI18nManager().getText(gvTxtConErrorMessage.name,0,0);

	}

	private void effectAtBegin() {

		foreach(GameObject goMoveDown in gaMoveDown) {

			//move over from top
			iTween.MoveFrom(goMoveDown,iTween.Hash("y",9.5f,"time",1.5f,"easetype","easeOutBounce"));

		}

		foreach(GameObject goMoveRight in gaMoveRight) {

			//move right
			iTween.MoveFrom(goMoveRight,iTween.Hash("x",-10f,"time",1.5f,"easetype","easeOutBounce"));

		}

		foreach(GameObject goMoveUp in gaMoveUp) {

			//move up
			iTween.MoveFrom(goMoveUp,iTween.Hash("y",-7f,"time",.5f,"easetype","linear"));

		}

	}

	private void effectAtEnd() {

		foreach(GameObject goMoveDown in gaMoveDown) {

			//move out to top
			iTween.MoveTo(goMoveDown,iTween.Hash("y",9.5f,"time",.25f,"easetype","linear"));

		}

		foreach(GameObject goMoveRight in gaMoveRight) {

			//move out to left
			iTween.MoveTo(goMoveRight,iTween.Hash("x",-10f,"time",.25f,"easetype","linear"));

		}

		foreach(GameObject goMoveUp in gaMoveUp) {

			//move out to bottom
			iTween.MoveTo(goMoveUp,iTween.Hash("y",-7f,"time",.25f,"easetype","linear"));

		}

	}

	IEnumerator loadLevelAfterWait(string lvLevelName) {
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(lvLevelName);
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			//click released

			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast (gvRay, out gvRayHit)) {
				if(gvRayHit.transform.gameObject.name == "buttonMenu") {

					//start effects before loading new level
					effectAtEnd();

					StartCoroutine(loadLevelAfterWait("menu"));

				}

				if(gvRayHit.transform.gameObject.name == "buttonLbWeekly") {

					effectAtEnd();

					StartCoroutine(loadLevelAfterWait("lbWeekly"));

				}

				if(gvRayHit.transform.gameObject.name == "buttonLbAlltime") {

					effectAtEnd();

					StartCoroutine(loadLevelAfterWait("lbAlltime"));

				}

			}

		}

		if(Input.GetMouseButtonDown(0)) {
			//click pressed

			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			//play sound when pressed
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				audio.clip = gvSoundClick;
				audio.Play();
			}

		}

		if ( Input.GetMouseButton(0)) {
			//mouse still pressed

			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast (gvRay, out gvRayHit)) {
				if(gvRayHit.transform.gameObject.name == "buttonMenu") {
					gvTxtMenu.color = Color.white;
				}else{
					gvTxtMenu.color = gvColorConfig.gvGrey;
				}

			}else{
				gvTxtMenu.color = gvColorConfig.gvGrey;
			}

		}


		// if Android back button/esc is pressed -> loadmenu
		if(Input.GetKeyDown(KeyCode.Escape)) {
			//start effects before loading new level
			effectAtEnd();

			StartCoroutine(loadLevelAfterWait("menu"));
		}


	}

}

using UnityEngine;

/// <summary>
/// Main menu: fills its texts, starts the cross-promotion message and handles the tutorial, about,
/// music and invite buttons; Escape asks before quitting. Play, Instructions and Scores are
/// handled by generalGUIScript.
/// </summary>
public class UIControllerMenu : MonoBehaviour {

	public AudioClip gvSoundClick;

	private i18nManager gvI18nManager;

	//game objects
	public TextMesh gvTxtPlay;
	public TextMesh gvTxtTutorial;
	public TextMesh gvTxtLeaderboard;

	private colorConfig gvColorConfig;

	private popupController gvPopupController;
	private pmaController gvPmaController;
	private facebookIntegration gvFbManager;

	private Ray gvRay;
	private RaycastHit gvRayHit;


	// Use this for initialization
	void Start () {

		gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();

		gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();

		gvPopupController = GameObject.Find("popupController").GetComponent<popupController>();
		gvPmaController = GameObject.Find("pmaController").GetComponent<pmaController>();
		gvFbManager = GameObject.Find("facebookManager").GetComponent<facebookIntegration>();

		gvTxtPlay.text = gvI18nManager.getText(gvTxtPlay.name,0,0);
		gvTxtTutorial.text = gvI18nManager.getText(gvTxtTutorial.name,0,0);
		gvTxtLeaderboard.text = gvI18nManager.getText(gvTxtLeaderboard.name,0,0);

		//cross-promotion message
		gvPmaController.doDisplayMessage();

	}

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)) {
			//click released

			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			if (Physics.Raycast (gvRay, out gvRayHit)) {
				if(gvRayHit.transform.gameObject.name == "buttonTutorial") {

					//ask the game for its tutorial
					customPlayerPrefs.setInt("tutorialActive", 1);

					Application.LoadLevel("game");

				}

				if(gvRayHit.transform.gameObject.name == "buttonAbout") {

					Application.LoadLevel("about");

				}

				if(gvRayHit.transform.gameObject.name == "buttonMusic") {

					//musicController reads this every frame
					if(customPlayerPrefs.getInt("musicOff") == 1) {
						customPlayerPrefs.setInt("musicOff", 0);
					}else{
						customPlayerPrefs.setInt("musicOff", 1);
					}

				}

				if(gvRayHit.transform.gameObject.name == "buttonInviteFb") {

					gvFbManager.inviteFriend();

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
				if(gvRayHit.transform.gameObject.name == "buttonTutorial") {
					gvTxtTutorial.color = Color.white;
				}else{
					gvTxtTutorial.color = gvColorConfig.gvGrey;
				}

			}else{
				gvTxtTutorial.color = gvColorConfig.gvGrey;
			}

		}


		// if Android back button/esc is pressed -> ask before quitting
		if(Input.GetKeyDown(KeyCode.Escape)) {
			gvPopupController.showPopupQuit();
		}


	}

}

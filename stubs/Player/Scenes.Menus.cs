// Stand-in for the Unity player's scene files: the menu screens (menu, gameInstructions, gameOver,
// addScore, lbWeekly/lbAlltime, about), each a plain layout built in code with the objects,
// components and inspector values that the scripts look up. Texts are named after their i18n
// keys; buttons do not overlap. Clickable objects stay out of the slide-in (gaMove..) arrays, so
// that a click lands from the first frame on.
using UnityEngine;

public static partial class Scenes
{
	// A button with its text (no collider) as a child.
	static SpriteRenderer ButtonWithText(string name, string textName, float x, float y, out TextMesh text, GameObject parent = null)
	{
		SpriteRenderer button = Button(name, x, y, parent);
		text = Text(textName, 0, 0, button.gameObject);
		return button;
	}

	// The badge sprites by number: 0 none, 1 employee, 2 pay raise, 3 manager.
	static void AddBadgeManager()
	{
		Add<badgeManager>("badgeManager").gaBadges = new[] { Art("badgeNone"), Art("badgeEmployee"), Art("badgePayRaise"), Art("badgeManager") };
	}

	static void Menu()
	{
		Common();
		TextMesh play, tutorial, leaderboard, yes, no;

		// Play, Instructions and Scores: generalGUIScript's cubes.
		Add<generalGUIScript>("generalGUIScript");
		ButtonWithText("buttonPlayCube", "TextPlay", 0, 2.6f, out play);
		Button("buttonInstructionsCube", 0, 1.6f);
		ButtonWithText("buttonLeaderboardCube", "TextLeaderboard", 0, 0.6f, out leaderboard);

		UIControllerMenu ui = Script<UIControllerMenu>("UI");
		ui.gvSoundClick = Sound("click");
		ui.gvTxtPlay = play;
		ui.gvTxtLeaderboard = leaderboard;
		ButtonWithText("buttonTutorial", "TextTutorial", 0, -0.4f, out tutorial);
		ui.gvTxtTutorial = tutorial;
		Button("buttonAbout", -1.4f, -1.4f);
		Button("buttonMusic", 1.4f, -1.4f);
		Button("buttonInviteFb", 0, -2.4f);

		// Quit popup, hidden until Escape; above the menu buttons.
		popupController popup = Add<popupController>("popupController");
		GameObject box = Obj("popup", 0, 0, popup.gameObject);
		popup.gvPopupObj = box;
		popup.gvTxtQuit = Text("textQuit", 0, 4.4f, box);
		ButtonWithText("buttonYes", "textYes", -1.4f, 3.6f, out yes, box);
		ButtonWithText("buttonNo", "textNo", 1.4f, 3.6f, out no, box);
		popup.gvTxtYes = yes;
		popup.gvTxtNo = no;
		Inactive(box);

		// Cross-promotion billboards, below the menu buttons; pmaController shows one of them.
		pmaController pma = Add<pmaController>("pmaController");
		UIControllerPma uiPma = pma.gameObject.AddComponent<UIControllerPma>();
		GameObject landscape = Obj("billboardLandscape", 0, -3.6f, pma.gameObject);
		pma.gvBullBoardLandscapeObj = landscape;
		pma.gvBullBoardLandscapeRender = Button("display", -0.6f, 0, landscape);
		Button("closeButton", 1.9f, 0, landscape, 0.6f, 0.6f);
		GameObject portrait = Obj("billboardPortrait", 0, -3.6f, pma.gameObject);
		pma.gvBullBoardPortraitObj = portrait;
		pma.gvBullBoardPortraitRender = Button("display", -0.6f, 0, portrait);
		Button("closeButton", 1.9f, 0, portrait, 0.6f, 0.6f);
		Inactive(landscape);
		Inactive(portrait);
		uiPma.gaMoveUp = new[] { landscape, portrait };
		uiPma.gaLayers = new[] { landscape, portrait };

		Add<facebookIntegration>("facebookManager");
		AudioSource music = Add<musicController>("backgroundMusic").gameObject.AddComponent<AudioSource>();
		music.clip = Sound("music");
		music.playOnAwake = true;
		music.loop = true;
		Add<gameAnalyticsManager>("gameAnalyticsManager");
	}

	static void Instructions()
	{
		Common();
		_tutorialController tutorial = Add<_tutorialController>("_tutorialController");
		tutorial.ga_textures = new GUITexture[4];
		for (int i = 0; i < 4; i++)
		{
			tutorial.ga_textures[i] = Add<GUITexture>("instructions" + (i + 1), 0, 0, tutorial.gameObject);
			if (i > 0) Inactive(tutorial.ga_textures[i].gameObject);
		}

		scaleFontsScript fonts = Add<scaleFontsScript>("scaleFontsScript");
		GUIText big = Add<GUIText>("TextInstructionsHeadline", 0, 4.2f, fonts.gameObject);
		big.text = "How to play";
		GUIText mid = Add<GUIText>("TextInstructionsHint", 0, 3.4f, fonts.gameObject);
		mid.text = "Tap for the next picture";
		GUIText small = Add<GUIText>("TextInstructionsCaption", 0, -3.8f, fonts.gameObject);
		small.text = "Grab the cupcakes, keep the boss calm";
		TextMesh tiny = Text("TextInstructionsFooter", 0, -4.5f, fonts.gameObject);
		tiny.text = "Tap anywhere";
		fonts.ga_bigFonts = new[] { big };
		fonts.ga_midFonts = new[] { mid };
		fonts.ga_smallFonts = new[] { small };
		fonts.ga_tinyTmFonts = new[] { tiny };
	}

	static void GameOver()
	{
		Common();
		TextMesh share, retry, addScore, exit;
		UIControllerGameOver ui = Script<UIControllerGameOver>("UI");
		ui.gvSoundClick = Sound("click");
		ui.gvTextHighscore = Text("TextHighscore", 0, 4.3f);
		ui.gvTextCurrentScore = Text("TextScore", 0, 3.7f);
		ui.gvTextTimeSpent = Text("TextTimer", 0, 3.1f);
		ui.gvBadge = Add<SpriteRenderer>("badge", 0, 2.0f);
		ui.gvTxtEvaluation = Text("TextEvaluation", 0, 0.9f);

		SpriteRenderer shareButton = ButtonWithText("buttonShareFb", "TextShareFb", 0, -0.8f, out share);
		share.text = "Share";
		ui.gvButtonShareFb = shareButton;
		ui.gvButtonShare = shareButton.gameObject;
		ui.gvButtonMenuRetry = ButtonWithText("buttonMenuRetry", "TextRetry", 0, -1.9f, out retry);
		ui.gvButtonMenuAddScore = ButtonWithText("buttonMenuAddScore", "TextAddScore", 0, -2.9f, out addScore);
		ui.gvButtonMenuExit = ButtonWithText("buttonMenuExit", "TextExit", 0, -3.9f, out exit);
		ui.gvTxtRetry = retry;
		ui.gvTxtAddScore = addScore;
		ui.gvTxtExit = exit;
		ui.gaMoveDown = new[] { ui.gvTextHighscore.gameObject, ui.gvTextCurrentScore.gameObject, ui.gvTextTimeSpent.gameObject };
		ui.gaMoveLeft = new[] { ui.gvBadge.gameObject, ui.gvTxtEvaluation.gameObject };
		ui.gaMoveUp = new GameObject[0];

		AddBadgeManager();
		Add<facebookIntegration>("facebookManager");
		SpriteRenderer progress = Add<SpriteRenderer>("progressBar", 0, 0.2f);
		progress.sprite = Art("progressBar");
		Add<progressController>("progressController").gvSpriteProgress = progress;
	}

	static void AddScore()
	{
		Common();
		TextMesh menu;
		UIControllerAddScore ui = Script<UIControllerAddScore>("UI");
		ui.gvSoundClick = Sound("click");
		ui.gvButtonMenu = ButtonWithText("buttonMenu", "TextMenu", 0, -3.6f, out menu);
		ui.gvTxtMenu = menu;
		ui.gvTxtConErrorMessage = Text("TextConErrorMessage", 0, -1.6f);
		TextMesh name = Text("TextPlayerName", 0, 1.5f);
		ui.gaMoveDown = new[] { name.gameObject };
		ui.gaMoveRight = new GameObject[0];
		ui.gaMoveUp = new GameObject[0];

		// Name entry by keyboard; it enables lbAddScore once Return is pressed.
		lbAddName addName = Add<lbAddName>("lbAddName");
		addName.gvUseTouch = false;
		addName.gvTxtPlayerName = name;
		addName.gameObject.AddComponent<lbAddScore>().enabled = false;

		AddBadgeManager();
	}

	static void Leaderboard(bool weekly)
	{
		Common();
		Add<lbTopScores>("lbTopScores").gvIsLbWeekly = weekly;

		// Disabled until lbTopScores has the lists (activateUI enables it).
		TextMesh menu;
		UIControllerLb ui = Script<UIControllerLb>("UI");
		ui.enabled = false;
		ui.gvSoundClick = Sound("click");
		ui.gvTxtLbTitle = Text(weekly ? "TextLbWeekly" : "TextLbAlltime", 0, 4.4f);
		ui.gvTxtLbHeader = Text("TextLbHeader", 0, 3.8f);
		ui.gvTxtYourHighestRank = Text("TextYourHighestRank", -0.6f, 3.2f);
		ui.gvTxtYourHighestScore = Text("TextYourHighestScore", -0.6f, 2.6f);
		ui.gvBadge = Add<SpriteRenderer>("badge", 1.9f, 2.9f);
		ui.gvTxtRanks = Text("TextLbRanks", -2.2f, 1.6f);
		ui.gvTxtNames = Text("TextLbNames", -0.6f, 1.6f);
		ui.gvTxtScores = Text("TextLbScores", 1.8f, 1.6f);
		ui.gvTxtConErrorMessage = Text("TextConErrorMessage", 0, -2.2f);
		Button("buttonLbWeekly", -1.4f, -3.2f);
		Button("buttonLbAlltime", 1.4f, -3.2f);
		ButtonWithText("buttonMenu", "TextMenu", 0, -4.2f, out menu);
		ui.gvTxtMenu = menu;
		ui.gaMoveDown = new[] { ui.gvTxtLbTitle.gameObject, ui.gvTxtLbHeader.gameObject };
		ui.gaMoveRight = new[] { ui.gvTxtRanks.gameObject, ui.gvTxtNames.gameObject, ui.gvTxtScores.gameObject };
		ui.gaMoveUp = new GameObject[0];

		AddBadgeManager();
	}

	// A tappable text: a collider to hit and the label on the same object.
	static TextMesh LinkText(string name, float x, float y, float h = 0.8f)
	{
		return Button(name, x, y, null, 2f, h).gameObject.AddComponent<TextMesh>();
	}

	static void About()
	{
		Common();
		TextMesh back, more;
		UIControllerAbout ui = Script<UIControllerAbout>("UI");
		ui.gvSoundClick = Sound("click");
		ui.gvTxtMusicHeadline = Text("TextMusicHeadline", 0, 3.6f);
		ui.gvTxtMusicTagline = LinkText("TextMusicTagline", 0, 2.9f);
		ui.gvTxtAboutTagline = LinkText("TextAboutTagline", 0, 1.6f, 1f);
		LinkText("TextGraphicsTagline", 0, 0.4f).text = "Graphics";
		LinkText("TextGraphicsTwitter", 0, -0.6f).text = "Graphics on Twitter";
		LinkText("TextTwitterTagline", 0, -1.6f).text = "Studio on Twitter";
		ui.gvButtonVisit = ButtonWithText("buttonMore", "TextMore", 0, -2.8f, out more);
		ui.gvButtonBack = ButtonWithText("buttonBack", "TextBack", 0, -3.9f, out back);
		ui.gvTxtVisit = more;
		ui.gvTxtBack = back;
		ui.gaMoveDown = new[] { ui.gvTxtMusicHeadline.gameObject };
		ui.gaMoveRight = new GameObject[0];
		ui.gaMoveUp = new GameObject[0];
		ui.gaFadeIn = new GameObject[0];
	}
}

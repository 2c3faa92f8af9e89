/*
 * Opens the menu and the scenes reached from it, and sends clicks and keys through Play.Do. It
 * then checks the texts, the loaded scene, the prefs written, the printed URLs and the queued
 * analytics events. Most tests start offline, so the menu's server calls find nothing listening;
 * the promotion test runs online to get its promotion from the in-process server. MusicPlaying
 * counts the live music players across all objects the player holds, which lets the music test
 * tell one surviving player from a duplicate.
 */
using UnityEngine;
using Xunit;

// The menu, its popups, the screens it leads to, and analytics.
public class MenuTests
{
	[Fact]
	public void Menu_fills_its_texts_and_its_music_survives_scene_loads_until_musicOff()
	{
		Play.Start("menu", false);
		Play.Do("wait 0.5");
		Assert.Equal("Play", Play.Text("TextPlay"));
		Assert.Equal("Tutorial", Play.Text("TextTutorial"));
		Assert.Equal("Scores", Play.Text("TextLeaderboard"));
		AudioSource music = Play.Get<AudioSource>("backgroundMusic");
		Assert.True(music.isPlaying && music.enabled);
		Play.Do("click buttonAbout", "wait 1");
		Assert.Equal("about", PlayerLoop.sceneName);
		// Assert.Same shows that the music object carried into the about scene is the same
		// instance the menu had.
		Assert.Same(music, Play.Get<AudioSource>("backgroundMusic"));
		Play.Do("click buttonBack", "wait 1");
		// Back in the menu exactly one music player is playing, so returning does not leave a
		// second one playing.
		Assert.Equal(1, MusicPlaying());
		// musicOff takes effect on the next menu load: after a round trip, no music player is
		// playing.
		PlayerPrefs.SetInt("musicOff", 1);
		Play.Do("click buttonAbout", "wait 1", "click buttonBack", "wait 1");
		Assert.Equal("menu", PlayerLoop.sceneName);
		Assert.Equal(0, MusicPlaying());
	}

	/// <summary>
	/// Counts objects named exactly backgroundMusic whose AudioSource is both enabled and playing.
	/// Every object with that name must carry an AudioSource.
	/// </summary>
	static int MusicPlaying()
	{
		int playing = 0;
		foreach (GameObject go in PlayerLoop.objects)
			if (go.name == "backgroundMusic" && go.GetComponent<AudioSource>().enabled && go.GetComponent<AudioSource>().isPlaying) playing++;
		return playing;
	}

	[Fact]
	public void Menu_promotion_from_the_server_shows_on_start_up_a_tap_opens_the_store_and_close_hides_it()
	{
		Play.Start("menu");
		Play.Do("wait 1", "click display", "wait 1");
		// Clicking the promotion prints its store URL and sets the gameInstalled pref for the
		// promoted id to 1.
		Assert.True(Play.Printed("[url] http://store.example/android/app?id=214002"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameInstalled_214002"));
		Assert.Null(GamePlayer.Button("display"));

		// A second Start empties the prefs. Closing the promotion this time shows that the close
		// button leaves the pref at 0.
		Play.Start("menu");
		Play.Do("wait 1", "click closeButton", "wait 1");
		Assert.Null(GamePlayer.Button("display"));
		Assert.Equal(0, PlayerPrefs.GetInt("gameInstalled_214002"));
	}

	[Theory]
	[InlineData("buttonPlayCube", "game")]
	[InlineData("buttonInstructionsCube", "gameInstructions")]
	[InlineData("buttonLeaderboardCube", "lbWeekly")]
	[InlineData("buttonAbout", "about")]
	public void Menu_buttons_load_their_scenes(string button, string scene)
	{
		// Each row presses one menu button and expects its scene to be loaded after one second.
		Play.Start("menu", false);
		Play.Do("wait 0.1", "click " + button, "wait 1");
		Assert.Equal(scene, PlayerLoop.sceneName);
	}

	[Fact]
	public void Menu_asks_for_the_tutorial_toggles_music_and_invites_friends()
	{
		// notFirstRun is set, yet the Tutorial button opens the game with the tutorial object
		// present, as the last check shows.
		Play.Start("menu", false, "notFirstRun", 1);
		// buttonMusic toggles whether the music source is enabled: first off, then back on.
		Play.Do("wait 0.1", "click buttonMusic", "wait 0.1");
		Assert.False(Play.Get<AudioSource>("backgroundMusic").enabled);
		Play.Do("click buttonMusic", "wait 0.1");
		Assert.True(Play.Get<AudioSource>("backgroundMusic").enabled);

		// The ten-second wait lets the invite finish. Its sent flag must then equal gcTrue, and
		// its analytics event must be queued.
		Play.Do("click buttonInviteFb", "wait 10");
		Assert.Equal(facebookIntegration.gcTrue, Play.Get<facebookIntegration>("facebookManager").gvFbRequestSent);
		Assert.Contains("social:fb:invite", GA_Queue.sent);

		Play.Do("click buttonTutorial", "wait 1");
		Assert.Equal("game", PlayerLoop.sceneName);
		Assert.NotNull(GameObject.Find("tutorial"));
	}

	[Fact]
	public void Escape_asks_before_quitting_No_hides_the_popup_Yes_quits()
	{
		Play.Start("menu", false);
		// Escape opens the quit popup. No removes the popup without quitting, and Yes sets the
		// player's quit flag.
		Play.Do("wait 0.1", "key Escape", "wait 0.5");
		Assert.Equal("Do you really want to quit?", Play.Text("textQuit"));
		Assert.Equal("Yes", Play.Text("textYes"));
		Play.Do("click buttonNo");
		Assert.Null(GameObject.Find("popup"));
		Assert.False(PlayerLoop.quit);
		Play.Do("key Escape", "wait 0.5", "click buttonYes", "wait 0.5");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void Instructions_show_the_next_picture_on_each_click_then_load_the_game_with_fonts_scaled_to_the_screen()
	{
		Play.Start("gameInstructions", false);
		Play.Do("wait 0.1");
		// Font sizes come from integer division of the screen width, so a width of 800 gives 80
		// for the headline and 22 for the footer.
		Assert.Equal(Screen.width / 10, Play.Get<GUIText>("TextInstructionsHeadline").fontSize);
		Assert.Equal(Screen.width / 35, Play.Get<TextMesh>("TextInstructionsFooter").fontSize);
		// Each press and release shows the next picture, from 2 to 4, and removes the one before
		// it. The fourth tap then loads the game.
		for (int i = 2; i <= 4; i++)
		{
			Play.Do("press 0 0", "release");
			Assert.NotNull(GameObject.Find("instructions" + i));
			Assert.Null(GameObject.Find("instructions" + (i - 1)));
		}
		Play.Do("press 0 0", "release", "wait 0.1");
		Assert.Equal("game", PlayerLoop.sceneName);
	}

	[Fact]
	public void About_shows_its_texts_opens_its_links_and_returns_to_the_menu_by_Back_or_Escape()
	{
		Play.Start("about", false);
		Play.Do("wait 2");
		Assert.Equal("Music", Play.Text("TextMusicHeadline"));
		Assert.Equal("Back", Play.Text("TextBack"));
		// Clicking each of the three links prints its URL line.
		Play.Do("click TextMusicTagline", "click buttonMore", "click TextTwitterTagline");
		Assert.True(Play.Printed("[url] http://www.music-studio.example"));
		Assert.True(Play.Printed("[url] https://play.google.com/store/apps/developer?id=Example+Studio"));
		Assert.True(Play.Printed("[url] http://www.twitter.com/examplestudio"));
		Play.Do("click buttonBack", "wait 1");
		Assert.Equal("menu", PlayerLoop.sceneName);
		// In the about scene, Escape leads back to the menu just as the Back button does.
		Play.Do("click buttonAbout", "wait 1", "key Escape", "wait 1");
		Assert.Equal("menu", PlayerLoop.sceneName);
	}

	[Fact]
	public void Analytics_events_are_queued_until_submitted_and_loadAllKPIs_sends_every_event_name_once()
	{
		// Nothing is sent in the first second. By eleven seconds 188 events have gone out, and the
		// set built from them also holds 188, so no event name repeats.
		Play.Start("loadAllKPIs", false);
		Play.Do("wait 1");
		Assert.Empty(GA_Queue.sent);
		Play.Do("wait 10");
		Assert.Equal(188, GA_Queue.sent.Count);
		Assert.Equal(188, new System.Collections.Generic.HashSet<string>(GA_Queue.sent).Count);
		Assert.Contains("game:level_34:quit", GA_Queue.sent);
		Assert.Contains("social:lb:scoreAdded", GA_Queue.sent);

		// After prepareForceSubmitEvents, a posted event stays queued past the eleven seconds that
		// were enough before. It goes out only when forceSubmitEvents is called.
		gameAnalyticsManager.prepareForceSubmitEvents();
		gameAnalyticsManager.postGaEvent("game:perfectrun:earned");
		Play.Do("wait 11");
		Assert.DoesNotContain("game:perfectrun:earned", GA_Queue.sent);
		gameAnalyticsManager.forceSubmitEvents();
		Assert.Contains("game:perfectrun:earned", GA_Queue.sent);
	}
}

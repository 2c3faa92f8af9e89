/*
 * Checks the rules beneath the game and the screens by calling game methods directly, with
 * non-public ones reached through Play.Call and Play.Field, instead of waiting for them to happen
 * in play. The rules cover lane speed by level, how customers place and wait, who goes next, boss
 * anger and perfect runs, power-ups from points, badge bands, text lookup, name entry and how
 * often the promotion shows. The game-side tests start through Play.Belt, where the tutorial holds
 * the round back and the belt is the test's own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the screens and the game rest on.
public class RuleTests
{
	[Fact]
	public void Lane_speed_rises_by_level_with_its_event_and_falls_back_between_the_marked_levels()
	{
		lane[] lanes = Play.Belt();
		gameController game = Play.Get<gameController>("gameController");
		// Each call to increaseLaneSpeed sets a speed rather than adding to it: the first call
		// gives 3 although Belt left 4. The speed then rises by 0.5 up to 5.5 on the sixth call
		// and holds there until the nineteenth. Over the remaining calls, 27 in all, it moves
		// between 5.5 and 6.5.
		float[] speeds = { 3f, 3.5f, 4f, 4.5f, 5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 5.5f, 6f, 5.5f, 6.5f, 5.5f, 6f, 6f, 6.5f, 6f };
		foreach (float speed in speeds)
		{
			Play.Call(game, "increaseLaneSpeed");
			Assert.Equal(speed, lanes[2].getLaneSpeed());
		}
		// Only some of the 27 calls start a new level. The last level is 11, and a forced submit
		// sends level_01 through level_11 in order and nothing else.
		Assert.Equal("11", gameAnalyticsManager.getLastLevel());
		gameAnalyticsManager.forceSubmitEvents();
		List<string> levels = new List<string>();
		for (int i = 1; i <= 11; i++) levels.Add("game:started:level_" + i.ToString("00"));
		Assert.Equal(levels, GA_Queue.sent);
	}

	[Fact]
	public void A_customer_places_a_batch_then_pauses_for_his_wait_time()
	{
		lane[] lanes = Play.Belt();
		// Two placeItem calls put out two items and leave state p. The third call changes the
		// state to w without placing another item.
		customer mom = Play.Customer(2, lanes[0]);
		mom.placeItem(4);
		mom.placeItem(4);
		Assert.Equal('p', mom.getCustomerState());
		Assert.Equal(2, Play.Items().Count);
		mom.placeItem(4);
		Assert.Equal('w', mom.getCustomerState());
		Assert.Equal(2, Play.Items().Count);
		// Three calls to addToWaitTime end the wait, and the state is i after the third.
		mom.addToWaitTime();
		mom.addToWaitTime();
		Assert.Equal('w', mom.getCustomerState());
		mom.addToWaitTime();
		Assert.Equal('i', mom.getCustomerState());
	}

	[Fact]
	public void The_next_customer_is_the_one_placing_or_an_idle_one_by_weighted_chance()
	{
		lane[] lanes = Play.Belt();
		gameController game = Play.Get<gameController>("gameController");
		customer grandma = Play.Customer(1, lanes[0]);
		customer manager = Play.Customer(3, lanes[1]);
		int grandmaTurns = 0;
		// With two idle customers and none placing, all 400 picks go to one of the two. The
		// grandma's share of 70 to 130 is about 17 to 33 percent, so the weights are not equal,
		// and the fixed seed keeps the count the same on every run.
		for (int i = 0; i < 400; i++)
		{
			GameObject next = (GameObject)Play.Call(game, "determineWhoIsNext");
			Assert.True(next == grandma.gameObject || next == manager.gameObject);
			if (next == grandma.gameObject) grandmaTurns++;
		}
		Assert.InRange(grandmaTurns, 70, 130);

		customer joe = Play.Customer(0, lanes[2]);
		// Once a customer is placing, that customer is picked ahead of the idle ones.
		joe.placeItem(4);
		Assert.Same(joe.gameObject, Play.Call(game, "determineWhoIsNext"));
	}

	[Fact]
	public void Boss_anger_rises_one_step_per_two_seconds_and_a_perfect_run_of_30_calms_him_or_earns_a_powerup()
	{
		lane[] lanes = Play.Belt();
		boss theBoss = Play.Get<boss>("boss");
		List<GameObject> inventory = Play.Get<powerupManager>("powerupManager").ga_powerupInventory;
		// The second call comes right after the first and is ignored, leaving 1. After 2.1 seconds
		// the next call counts.
		theBoss.increaseAngerLevel();
		theBoss.increaseAngerLevel();
		Assert.Equal(1, Play.Field(theBoss, "gv_currentAngerLevel"));
		Play.Do("wait 2.1");
		theBoss.increaseAngerLevel();
		Assert.Equal(2, Play.Field(theBoss, "gv_currentAngerLevel"));

		// While the boss is angry, thirty perfect-run steps lower anger by one, and none of them
		// earns a power-up.
		for (int i = 0; i < 30; i++) theBoss.addToPerfectRun();
		Assert.Equal(1, Play.Field(theBoss, "gv_currentAngerLevel"));
		for (int i = 0; i < 30; i++) theBoss.addToPerfectRun();
		Assert.Equal(0, Play.Field(theBoss, "gv_currentAngerLevel"));
		Assert.Empty(inventory);

		// At anger 0 a run earns a power-up instead, but the wrench dropped on lane 0 resets the
		// run. The 29 steps before the wrench and the one step after it earn nothing; 29 more make
		// 30 since the reset.
		for (int i = 0; i < 29; i++) theBoss.addToPerfectRun();
		Play.Drop(2, lanes[0]);
		Play.Do("wait 3.5");
		theBoss.addToPerfectRun();
		Assert.Empty(inventory);
		for (int i = 0; i < 29; i++) theBoss.addToPerfectRun();
		Assert.Single(inventory);
	}

	[Fact]
	public void A_powerup_is_earned_at_each_100_points_while_a_slot_is_free()
	{
		Play.Belt();
		UIControllerGame hud = Play.Get<UIControllerGame>("UI");
		List<GameObject> inventory = Play.Get<powerupManager>("powerupManager").ga_powerupInventory;
		// The score adds up to 100, 150, 200, 300 and 400, giving 1, 1, 2, 3 and 3 power-ups: one
		// at each new hundred, and none past three once no slot is free.
		int[] steps = { 100, 50, 50, 100, 100 };
		int[] counts = { 1, 1, 2, 3, 3 };
		for (int i = 0; i < steps.Length; i++)
		{
			hud.addScore(steps[i]);
			Play.Do("wait 0.1");
			Assert.Equal(counts[i], inventory.Count);
		}
	}

	[Fact]
	public void Badges_start_at_200_400_and_600_points_and_the_progress_bar_stops_at_600()
	{
		Play.Start("gameOver", false, "currentScore", 900);
		Play.Do("wait 0.1");
		badgeManager badges = Play.Get<badgeManager>("badgeManager");
		int[] scores = { 199, 200, 399, 400, 599, 600 };
		int[] indexes = { 0, 1, 1, 2, 2, 3 };
		// The bands are: below 200 gives index 0, 200 to 399 gives 1, 400 to 599 gives 2, and 600
		// and up gives 3. The badge URL follows the index.
		for (int i = 0; i < scores.Length; i++) Assert.Equal(indexes[i], badges.getBadgeTextIndex(scores[i]));
		Assert.Equal("http://www.studio.example/badges/badge3.png", badges.getBadgeUrl(600));
		// With the stored score of 900 the bar sits at its full scale of 1; it stops at 600
		// instead of growing further.
		Assert.Equal(1f, Play.Get<SpriteRenderer>("progressBar").transform.localScale.x);
	}

	[Fact]
	public void I18n_looks_texts_up_by_exact_name_part_and_index_the_first_entry_winning()
	{
		Play.Start("menu", false);
		i18nManager texts = Play.Get<i18nManager>("i18nManager");
		// getText takes the exact name, a part and an index, so parts 1 and 2 of the rank text are
		// the pieces on either side of the first number.
		Assert.Equal("Rank: ", texts.getText("TextYourHighestRank", 1, 0));
		Assert.Equal(" of ", texts.getText("TextYourHighestRank", 2, 0));
		Assert.Equal("You got promoted to store manager!", texts.getText("TextEvaluation", 0, 3));
		Assert.Equal("Time spent in game: ", texts.getText("TextTimer", 0, 0));
		// Both of these lookups find no entry and return ERROR!.
		Assert.Equal("ERROR!", texts.getText("TextFbLinkDescr", 0, 1));
		Assert.Equal("ERROR!", texts.getText("TextQuit", 0, 0));
	}

	[Fact]
	public void A_name_takes_letters_digits_underscore_and_space_up_to_10_and_Backspace_removes_the_last()
	{
		Play.Start("addScore", false);
		Play.Do("wait 0.1");
		// An empty name shows a single underscore.
		Assert.Equal("_", Play.Text("TextPlayerName"));
		// Characters other than letters, digits, underscore and space are dropped, so A@b! c_
		// keeps five characters. Of 123456, only the first five fit before the 10-character limit.
		Play.Do("type A@b! c_");
		Assert.Equal("Ab c_", Play.Text("TextPlayerName"));
		foreach (char c in "123456") Play.Do("type " + c);
		Assert.Equal("Ab c_12345", Play.Text("TextPlayerName"));
		Play.Do("key Backspace");
		Assert.Equal("Ab c_1234", Play.Text("TextPlayerName"));
	}

	[Fact]
	public void Promotion_after_start_up_shows_by_chance_opens_the_store_and_never_shows_once_installed()
	{
		Play.Start("menu");
		// The start-up promotion is closed first. LoadLevel then reloads the menu within the same
		// run, keeping the prefs. A messageProb of -1 shows no promotion, and 10 shows one.
		Play.Do("wait 1", "click closeButton");
		pmaConfig.messageProb = -1;
		Application.LoadLevel("menu");
		Play.Do("wait 1");
		Assert.Null(GamePlayer.Button("display"));

		pmaConfig.messageProb = 10;
		Application.LoadLevel("menu");
		Play.Do("wait 1", "click display");
		Assert.True(Play.Printed("[url] http://store.example/android/app?id=214002"));

		// Once the click has set the installed pref, the promotion no longer shows on reload.
		Application.LoadLevel("menu");
		Play.Do("wait 1");
		Assert.Null(GamePlayer.Button("display"));
	}
}

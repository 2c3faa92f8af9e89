/*
 * Drives the game scene through Play's commands and checks what it shows, holds and saves: the
 * first-run tutorial, a normal round, catching items, bags and customers, power-ups, the boss and
 * the HUD. Most tests take their lanes from Play.Belt, so the customers and items are placed by
 * the test rather than by the round. The first two tests and the boss test start the scene
 * themselves, to watch the tutorial, the round and the game-over path. Private fields are read
 * through Play.Field. Each test begins with a fresh scene, emptied prefs and a new server.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game scene: the tutorial, a round, catching, bags, power-ups, the boss and the HUD.
public class GameTests
{
	[Fact]
	public void Tutorial_runs_on_the_first_run_in_four_steps_with_a_demo_powerup_then_the_round_starts()
	{
		// No prefs are passed, so notFirstRun is missing and the tutorial shows. Each step is
		// advanced with buttonNext and given 1.5 seconds before its text is read.
		Play.Start("game");
		Play.Do("wait 1");
		Assert.Equal("Marten!\nSwipe left or right\nto move.", Play.Text("TextTutorial"));
		Play.Do("click buttonNext", "wait 1.5");
		Assert.Equal("Swipe up to\nuse powerups\nor tap powerup.", Play.Text("TextTutorial"));
		// The second step hands out one power-up as a demonstration, and the check at the third
		// step shows that it has been removed again.
		Assert.Single(Play.Get<powerupManager>("powerupManager").ga_powerupInventory);
		Play.Do("click buttonNext", "wait 1.5");
		Assert.Equal("Grab all cupcakes\n& avoid the wrenches.", Play.Text("TextTutorial"));
		Assert.Empty(Play.Get<powerupManager>("powerupManager").ga_powerupInventory);
		Play.Do("click buttonNext", "wait 1.5");
		Assert.Equal("And don't make me angry!", Play.Text("TextTutorial"));
		// No customer reaches a lane until the last step is closed, which is how the tutorial
		// holds the round back.
		Assert.Null(Play.Get<lane>("lane0").getCustomerOnLane());
		Play.Do("click buttonNext", "wait 1.5");
		Assert.Null(GameObject.Find("tutorial"));
		Assert.NotNull(Play.Get<lane>("lane0").getCustomerOnLane());
		// Later tests pass this saved flag to Start to skip the tutorial.
		Assert.Equal(1, PlayerPrefs.GetInt("notFirstRun"));
	}

	[Fact]
	public void A_round_opens_the_lanes_brings_customers_who_put_items_on_the_belt_and_speeds_up_by_level()
	{
		// With notFirstRun set to 1 the tutorial is skipped. After two seconds all three lanes are
		// open at the first speed of 3, each with a customer of one of the four kinds.
		Play.Start("game", true, "notFirstRun", 1);
		Play.Do("wait 2");
		Assert.Null(GameObject.Find("tutorial"));
		// Instantiated prefabs carry the (Clone) suffix that Unity adds to their names.
		List<string> kinds = new List<string> { "customerAverageJoe(Clone)", "customerGrandma(Clone)", "customerSingleMom(Clone)", "customerManager(Clone)" };
		for (int i = 0; i < 3; i++)
		{
			lane l = Play.Get<lane>("lane" + i);
			Assert.True(l.getIsActive());
			Assert.Contains(l.getCustomerOnLane().name, kinds);
			Assert.Equal(3.0f, l.getLaneSpeed());
		}
		Assert.NotEmpty(Play.Items());
		// Six seconds in, the level is 02 and the speed has risen by 0.5, which matches the first
		// two steps that RuleTests checks for increaseLaneSpeed.
		Play.Do("wait 4");
		Assert.Equal("02", gameAnalyticsManager.getLastLevel());
		Assert.Equal(3.5f, Play.Get<lane>("lane0").getLaneSpeed(), 3);
	}

	[Fact]
	public void Catching_drags_between_lanes_scores_cupcakes_angers_on_misses_and_punishes_wrenches_and_penalties()
	{
		lane[] lanes = Play.Belt();
		// Dragging from the left lane's x of -1.8 to 0 puts the player in the middle lane,
		// lanes[1]. The cupcake dropped there arrives within 3.5 seconds and scores 1.
		Play.Do("press -1.8 2.5", "move -0.9 2.5", "move 0 2.5", "release", "wait 0.2");
		Assert.Equal(0f, GameObject.Find("player").transform.position.x, 3);
		Play.Drop(0, lanes[1]);
		Play.Do("wait 3.5");
		Assert.Equal("Score: 1", Play.Text("TextScore"));

		// The player stays in the middle lane, so the cupcake that the waiting customer puts on
		// lane 2 is missed. This raises the lane's complaint and the boss's first anger mark.
		customer waiting = Play.Customer(0, lanes[2]);
		Play.Drop(1, lanes[2], waiting);
		Play.Do("wait 4.2");
		Assert.Equal("!", lanes[2].gvTextComplaint.text);
		Assert.Equal("!", Play.Get<boss>("boss").gvTextAngerLevel.text);

		// Catching a penalty item takes away 10 points: 1 - 10 = -9.
		Play.Drop(3, lanes[1]);
		Play.Do("wait 3.5");
		Assert.Equal("Score: -9", Play.Text("TextScore"));

		// Catching a wrench changes the lane's speed, which Belt set to 4, to some value from 3 to
		// 5, and the boss shows Oh No!.
		Play.Drop(2, lanes[1]);
		Play.Do("wait 3.5");
		Assert.InRange(lanes[1].getLaneSpeed(), 3, 5);
		Assert.Equal("Oh No!", Play.Get<boss>("boss").gvTextAngerLevel.text);

		// An angry customer launched as an item only angers the boss.
		int anger = (int)Play.Field(Play.Get<boss>("boss"), "gv_currentAngerLevel");
		// Drop returns the created item, so its flag can be set on the same frame the item is
		// made.
		Play.Drop(3, lanes[1]).GetComponent<nonPickupItem>().gv_angerBoss = true;
		Play.Do("wait 5");
		Assert.Equal("Score: -9", Play.Text("TextScore"));
		// Field returns object, so Assert.Equal compares the boxed ints by value.
		Assert.Equal(anger + 1, Play.Field(Play.Get<boss>("boss"), "gv_currentAngerLevel"));
	}

	[Fact]
	public void A_done_customer_gets_the_bag_from_the_player_in_his_lane_thanks_and_leaves_while_a_slow_bag_warns_then_complains()
	{
		lane[] lanes = Play.Belt();
		customer served = Play.Customer(0, lanes[0]);
		customer slow = Play.Customer(0, lanes[2]);
		GameObject firstBag = lanes[0].getBag();
		// Speed 0 keeps the slow customer's items on lane 2 from moving, while the served
		// customer's items run as usual.
		lanes[2].setLaneSpeed(0);
		for (int i = 0; i < 5; i++)
		{
			// Both customers place five items 0.2 seconds apart, each with the same wait value of
			// 4.
			served.placeItem(4);
			slow.placeItem(4);
			Play.Do("wait 0.2");
		}
		Play.Do("wait 2.5");
		// Only the served lane's bag has reached state t; the bag on the stalled lane is still in
		// state f.
		Assert.Equal("t", firstBag.GetComponent<bag>().gvBagState);
		Assert.Equal("f", lanes[2].getBag().GetComponent<bag>().gvBagState);
		Play.Do("wait 1.5");
		// Destroyed Unity objects compare equal to null. These checks show that the full bag was
		// removed and a fresh one put in its place, and later that the served customer left and
		// freed the lane.
		Assert.True(firstBag == null);
		Assert.True(lanes[0].getBag() != null);
		Assert.Equal("thankYou", served.audio.clip.name);
		Play.Do("wait 1.5");
		Assert.True(served == null);
		Assert.True(lanes[0].checkLaneAvailable());

		// Nine waits leave no complaint. The tenth shows ? on the lane without angering the boss,
		// and ten more waits turn it into ! along with the boss's first anger mark.
		for (int i = 0; i < 9; i++) slow.addToWaitTime();
		Assert.Equal(string.Empty, lanes[2].gvTextComplaint.text);
		slow.addToWaitTime();
		Assert.Equal("?", lanes[2].gvTextComplaint.text);
		Assert.Equal(string.Empty, Play.Get<boss>("boss").gvTextAngerLevel.text);
		Play.Do("wait 2");
		for (int i = 0; i < 10; i++) slow.addToWaitTime();
		Assert.Equal("!", lanes[2].gvTextComplaint.text);
		Assert.Equal("!", Play.Get<boss>("boss").gvTextAngerLevel.text);
	}

	[Fact]
	public void Powerups_earned_at_100_points_are_used_by_up_arrow_swipe_or_tap()
	{
		lane[] lanes = Play.Belt();
		powerupManager powerups = Play.Get<powerupManager>("powerupManager");
		GameObject[] kinds = powerups.ga_powerups;
		UIControllerGame hud = Play.Get<UIControllerGame>("UI");

		// The power-up list is narrowed to one kind before each award, so the power-up granted at
		// 100 points is known. This one is used with the up arrow and leaves lane 0 at speed 2
		// instead of Belt's 4.
		powerups.ga_powerups = new[] { kinds[0] };
		hud.addScore(100);
		Play.Do("wait 0.1", "key UpArrow", "wait 0.1");
		Assert.Empty(powerups.ga_powerupInventory);
		Assert.Equal(2f, lanes[0].getLaneSpeed());

		powerups.ga_powerups = new[] { kinds[1] };
		hud.addScore(100);
		// Pressing at y 0 and moving up to y 2 is the swipe that uses the second kind, which shows
		// a five-second countdown. The same kind is then earned and used again, which sets the
		// player's private roadrunner flag; 5.1 seconds later the countdown text is cleared.
		Play.Do("wait 0.1", "press -1.8 0", "move -1.8 2", "release");
		Assert.Equal("powerup sec: 5", powerups.gvTxtPowerup.text);
		Play.Do("wait 3");
		hud.addScore(100);
		Play.Do("wait 0.1", "key UpArrow", "wait 2.5");
		Assert.True((bool)Play.Field(Play.Get<player>("player"), "gv_roadrunnerActive"));
		Play.Do("wait 2.6");
		Assert.Equal(string.Empty, powerups.gvTxtPowerup.text);

		powerups.ga_powerups = new[] { kinds[2] };
		hud.addScore(100);
		// Tapping powerupCubeColl uses the third kind. After that, a call to increaseAngerLevel
		// leaves the boss's anger at 0.
		Play.Do("wait 0.1", "click powerupCubeColl", "wait 0.1");
		Play.Get<boss>("boss").increaseAngerLevel();
		Assert.Equal(0, Play.Field(Play.Get<boss>("boss"), "gv_currentAngerLevel"));
		Assert.Empty(powerups.ga_powerupInventory);
	}

	[Fact]
	public void Boss_warns_twice_then_the_game_is_over_and_the_game_over_scene_follows_after_2_seconds()
	{
		Play.Start("game");
		// With gvProbInterstitial at 9, the interstitial is expected to be printed when the scene
		// moves to game over.
		Play.Get<adaController>("adManager").gvProbInterstitial = 9;
		Play.Do("wait 0.1");
		lane[] lanes = { Play.Get<lane>("lane0"), Play.Get<lane>("lane1"), Play.Get<lane>("lane2") };
		boss theBoss = Play.Get<boss>("boss");
		// Each complaint adds one anger mark, and the 2.1-second waits place each mark past the
		// two-second gap between steps. The third mark shows %&$! and brings up the game-over
		// object.
		lanes[0].activateComplaint();
		Assert.Equal("!", theBoss.gvTextAngerLevel.text);
		Play.Do("wait 2.1");
		lanes[1].activateComplaint();
		Assert.Equal("!!", theBoss.gvTextAngerLevel.text);
		Play.Do("wait 2.1");
		lanes[2].activateComplaint();
		Assert.Equal("%&$!", theBoss.gvTextAngerLevel.text);
		Assert.NotNull(GameObject.Find("gvGameOver"));
		// The scene is still game at 1.9 seconds and has become gameOver by 2.1, so the switch
		// comes about two seconds after the game ends.
		Play.Do("wait 1.9");
		Assert.Equal("game", PlayerLoop.sceneName);
		Play.Do("wait 0.2");
		Assert.Equal("gameOver", PlayerLoop.sceneName);
		Assert.True(Play.Printed("[ad] interstitial shown (type 1)"));
		Assert.Contains("game:over:level_", GA_Queue.sent);
	}

	[Fact]
	public void HUD_shows_score_and_time_saves_them_and_keeps_the_high_score()
	{
		lane[] lanes = Play.Belt();
		// With a stored high score of 5, a score of 1 leaves it unchanged, while adding 9 to reach
		// 10 replaces it at once.
		PlayerPrefs.SetInt("highScore", 5);
		Play.Drop(0, lanes[0]);
		Play.Do("wait 3.5");
		Assert.Equal("Score: 1", Play.Text("TextScore"));
		// Belt's 0.1 seconds plus these 3.5 make 3.6 seconds of play, which are shown and saved as
		// 3.
		Assert.Equal("Time spent in game: 3", Play.Text("TextTimer"));
		Assert.Equal(1, PlayerPrefs.GetInt("currentScore"));
		Assert.Equal(3, PlayerPrefs.GetInt("timeSpent"));
		Assert.Equal(5, PlayerPrefs.GetInt("highScore"));
		Play.Get<UIControllerGame>("UI").addScore(9);
		Assert.Equal(10, PlayerPrefs.GetInt("highScore"));
	}
}

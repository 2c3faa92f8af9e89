/*
 * Covers the screens that follow a round: game over with its evaluation, badge, progress bar and
 * buttons; sharing a badge; entering a name to add a score; and the weekly and all-time
 * leaderboards. Scores and badges reach these scenes through prefs passed to Play.Start.
 * Leaderboard entries are added straight to the in-process server with Play.server.AddScore after
 * the scene starts. Offline starts check the no-connection message, and online starts check what
 * the server returns.
 */
using System;
using UnityEngine;
using Xunit;

// The game-over screen, sharing, adding a score and the leaderboards.
public class ScoreTests
{
	[Fact]
	public void Game_over_shows_scores_time_badge_and_progress_and_leads_to_retry_exit_and_add_score()
	{
		// 450 falls in badge band 2 (400 to 599), which gives the pay-raise badge and lastBadge 2.
		// The bar's 0.75 is 450 over the 600 at which RuleTests shows the bar stops.
		Play.Start("gameOver", false, "currentScore", 450, "highScore", 500, "timeSpent", 61);
		Play.Do("wait 2");
		Assert.Equal("Highscore: 500", Play.Text("TextHighscore"));
		Assert.Equal("Score: 450", Play.Text("TextScore"));
		Assert.Equal("Time spent in game: 61", Play.Text("TextTimer"));
		Assert.Equal("You got a pay raise!", Play.Text("TextEvaluation"));
		Assert.Equal("badgePayRaise", Play.Get<SpriteRenderer>("badge").sprite.name);
		Assert.Equal(0.75f, Play.Get<SpriteRenderer>("progressBar").transform.localScale.x, 3);
		Assert.Equal(2, PlayerPrefs.GetInt("lastBadge"));
		Play.Do("click buttonMenuAddScore", "wait 0.5");
		Assert.Equal("addScore", PlayerLoop.sceneName);

		// A score of 0 reaches no badge, so no share button is offered.
		Play.Start("gameOver", false, "currentScore", 0);
		Play.Do("wait 2");
		Assert.Null(GameObject.Find("buttonShareFb"));
		Assert.Equal("No achievement reached", Play.Text("TextEvaluation"));
		Play.Do("click buttonMenuRetry", "wait 0.5");
		Assert.Equal("game", PlayerLoop.sceneName);

		Play.Start("gameOver", false, "currentScore", 30);
		Play.Do("wait 2", "click buttonMenuExit", "wait 0.5");
		Assert.Equal("menu", PlayerLoop.sceneName);
		// Exit clears the current score when leaving for the menu.
		Assert.Equal(0, PlayerPrefs.GetInt("currentScore"));

		Play.Start("gameOver", false);
		// Escape on the game-over screen quits the player.
		Play.Do("wait 0.5", "key Escape");
		Assert.True(PlayerLoop.quit);
	}

	[Fact]
	public void Sharing_a_badge_logs_in_posts_the_feed_and_counts_it()
	{
		// 250 falls in band 1, so the feed post names that badge and uses the badge1 picture. The
		// ten-second wait covers the login and the post.
		Play.Start("gameOver", false, "currentScore", 250);
		Play.Do("wait 2", "click buttonShareFb", "wait 10");
		Assert.True(Play.Printed("[fb] feed: name=\"Grab the Cupcakes - Employee of the Month!\" caption=\"Grab the Cupcakes\" description=\"<b>I just became Employee of the Month and scored 250 points in Grab the Cupcakes!</b>\" link=https://www.facebook.com/examplegame picture=http://www.studio.example/badges/badge1.png"));
		Assert.Contains("social:fb:post", GA_Queue.sent);
	}

	[Fact]
	public void A_typed_name_and_score_go_to_the_server_and_the_weekly_board_opens_with_them()
	{
		// With the server up, Return sends the typed name with score 420 and badge 2. The weekly
		// board then shows it as the only entry with the pay-raise badge, and the name stays saved
		// in prefs.
		Play.Start("addScore", true, "currentScore", 420, "lastBadge", 2);
		Play.Do("wait 0.5", "type Anna 1", "key Return", "wait 2");
		Assert.Equal("lbWeekly", PlayerLoop.sceneName);
		Play.Do("wait 0.5");
		Assert.Equal("Rank: 1 of 1", Play.Text("TextYourHighestRank"));
		Assert.Equal("Anna 1\n", Play.Text("TextLbNames"));
		Assert.Equal("420\n", Play.Text("TextLbScores"));
		Assert.Equal("badgePayRaise", Play.Get<SpriteRenderer>("badge").sprite.name);
		Assert.Equal("Anna 1", PlayerPrefs.GetString("playerName"));

		// By touch keyboard only the current score is reset, as by keys.
		Play.Start("addScore", true, "currentScore", 420, "highScore", 500);
		// gvUseTouch switches entry to the touch keyboard, and the stored high score of 500 stays
		// as it was.
		Play.Get<lbAddName>("lbAddName").gvUseTouch = true;
		Play.Do("wait 0.1", "type Anna", "key Return", "wait 2");
		Assert.Equal("lbWeekly", PlayerLoop.sceneName);
		Assert.Equal(500, PlayerPrefs.GetInt("highScore"));
		Assert.Equal(0, PlayerPrefs.GetInt("currentScore"));

		// Offline, the scene stays where it is and shows No Connection. instead of loading a
		// board.
		Play.Start("addScore", false, "currentScore", 420);
		Play.Do("wait 0.5", "type Bob", "key Return", "wait 1");
		Assert.Equal("addScore", PlayerLoop.sceneName);
		Assert.Equal("No Connection.", Play.Text("TextConErrorMessage"));
	}

	[Fact]
	public void Leaderboards_show_own_rank_the_top_list_and_badges_switch_boards_and_go_back_to_the_menu()
	{
		// The GUID pref marks which server entry is the player's own. The entries are added while
		// the scene runs, and the one-second wait lets the board load them.
		Play.Start("lbWeekly", true, "GUID", "me");
		// The first entry is ten days old, so the weekly board leaves it out, giving rank 1 of 2
		// there. On the all-time board it leads, giving rank 2 of 3.
		Play.server.AddScore("other", "Zoe", 900, 3, "214001", DateTime.UtcNow.AddDays(-10));
		Play.server.AddScore("me", "Max", 300, 1, "214001", DateTime.UtcNow);
		Play.server.AddScore("third", "Ida", 100, 0, "214001", DateTime.UtcNow);
		Play.Do("wait 1");
		Assert.Equal("Weekly Leaderboard", Play.Text("TextLbWeekly"));
		Assert.Equal("Rank: 1 of 2", Play.Text("TextYourHighestRank"));
		Assert.Equal("Score: 300", Play.Text("TextYourHighestScore"));
		Assert.Equal("1.\n2.\n", Play.Text("TextLbRanks"));
		Assert.Equal("Max\nIda\n", Play.Text("TextLbNames"));
		// The player's own entry has badge 1, which shows as badgeEmployee.
		Assert.Equal("badgeEmployee", Play.Get<SpriteRenderer>("badge").sprite.name);
		Play.Do("click buttonLbAlltime", "wait 1.5");
		Assert.Equal("Alltime Leaderboard", Play.Text("TextLbAlltime"));
		Assert.Equal("Rank: 2 of 3", Play.Text("TextYourHighestRank"));
		Assert.Equal("Zoe\nMax\nIda\n", Play.Text("TextLbNames"));
		Play.Do("click buttonLbWeekly", "wait 1.5");
		Assert.Equal("lbWeekly", PlayerLoop.sceneName);
		Play.Do("click buttonMenu", "wait 1");
		Assert.Equal("menu", PlayerLoop.sceneName);

		// A GUID with no entries gets No rank yet. and no error message.
		Play.Start("lbAlltime", true, "GUID", "nobody");
		Play.Do("wait 1");
		Assert.Equal("No rank yet.", Play.Text("TextYourHighestRank"));
		Assert.Equal(string.Empty, Play.Text("TextConErrorMessage"));

		// An empty name keeps its field in the rank and drops the odd field from the top list.
		Play.Start("lbAlltime", true, "GUID", "blank");
		Play.server.AddScore("other", "Ann", 90, 0, "214001", DateTime.UtcNow);
		Play.server.AddScore("blank", "", 50, 0, "214001", DateTime.UtcNow);
		Play.Do("wait 1");
		Assert.Equal("Rank: 2 of 2", Play.Text("TextYourHighestRank"));
		Assert.Equal("Score: 50", Play.Text("TextYourHighestScore"));
		Assert.Equal("Ann\n", Play.Text("TextLbNames"));

		// Offline, the board shows No Connection. while its UI controller stays enabled, and
		// Escape still returns to the menu.
		Play.Start("lbWeekly", false);
		Play.Do("wait 1");
		Assert.Equal("No Connection.", Play.Text("TextConErrorMessage"));
		Assert.True(Play.Get<UIControllerLb>("UI").enabled);
		Play.Do("key Escape", "wait 1");
		Assert.Equal("menu", PlayerLoop.sceneName);
	}
}

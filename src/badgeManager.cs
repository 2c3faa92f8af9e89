using UnityEngine;

/// <summary>
/// Badges by score: 0 none, 1 employee of the month, 2 pay raise, 3 promoted to store manager.
/// The same index picks the i18n texts TextEvaluation, TextFbLinkDescr and TextFbLinkName.
/// </summary>
public class badgeManager : MonoBehaviour {

	//one sprite per badge number, index 0 = no badge
	public Sprite[] gaBadges;

	//points needed for each badge (600 is the full progress bar)
	private const int gcScoreBadge1 = 200;
	private const int gcScoreBadge2 = 400;
	private const int gcScoreBadge3 = 600;

	//pictures for the fb feed
	private const string gcBadgeUrl = "http://www.studio.example/badges/badge";

	public int getBadgeTextIndex(int ivScore) {

		if(ivScore >= gcScoreBadge3) {
			return 3;
		}

		if(ivScore >= gcScoreBadge2) {
			return 2;
		}

		if(ivScore >= gcScoreBadge1) {
			return 1;
		}

		return 0;
	}

	public Sprite getBadgeByScore(int ivScore) {
		return getBadgeByNumber(getBadgeTextIndex(ivScore));
	}

	public Sprite getBadgeByNumber(int ivBadgeNum) {
		return gaBadges[ivBadgeNum];
	}

	//save badge of the last game for the leaderboard entry
	public void rememberLastBadgeByScore(int ivScore) {
		customPlayerPrefs.setInt("lastBadge", getBadgeTextIndex(ivScore));
	}

	public int getLastBadge() {
		return customPlayerPrefs.getInt("lastBadge");
	}

	//e.g. http://www.studio.example/badges/badge1.png
	public string getBadgeUrl(int ivScore) {
		return gcBadgeUrl + getBadgeTextIndex(ivScore) + ".png";
	}
}

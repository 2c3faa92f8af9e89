// Stand-in for the ad network's Unity plug-in (adaController, adaConfig): no ads are fetched;
// loading and showing print [ad] lines. The probabilities are set on the component in the scene.
using UnityEngine;

public class adaController : MonoBehaviour
{
	public int gvProbInterstitial;
	public int gvProbBanner;

	/// <summary>The probability for an ad type: 1 interstitial, 3 banner, any other 0.</summary>
	public int getAdProb(int type)
	{
		if (type == 1) return gvProbInterstitial;
		if (type == 3) return gvProbBanner;
		return 0;
	}

	public void loadInterstitial(int type)
	{
		PlayerLoop.Print("ad", "interstitial loaded (type " + type + ")");
	}

	public void showInterstitial(int type)
	{
		PlayerLoop.Print("ad", "interstitial shown (type " + type + ")");
	}

	public void requestBanner(int type)
	{
		PlayerLoop.Print("ad", "banner requested (type " + type + ")");
	}

	public void showBanner(int type)
	{
		PlayerLoop.Print("ad", "banner shown (type " + type + ")");
	}
}

public static class adaConfig
{
	public static bool gvBannerIsActive;
}

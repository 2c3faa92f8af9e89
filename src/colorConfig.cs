/*
 * Holds the game's colour palette as public fields that other components can read after finding
 * this object; OnEnable fills every field from 0–255 channel values.
 */
using UnityEngine;

public class colorConfig : MonoBehaviour
{
    public Color gvRed;
    public Color gvRedDark;
    public Color gvRedOff;
    public Color gvYellow;
    public Color gvYellowOff;
    public Color gvBlue;
    public Color gvBlueLight;
    public Color gvBlueDark;
    public Color gvBlueOff;
    public Color gvOrange;
    public Color gvGreen;
    public Color gvGreenDark;
    public Color gvPurple;
    public Color gvBrown;
    public Color gvGreyLight;
    public Color gvGrey;
    
	/// <summary>
	/// Runs on every enable, so any colours set in the Inspector are overwritten here; each channel
	/// is divided by 255, for example 234/255 gives about 0.918 red, and the three-argument Color
	/// keeps alpha at 1.
	/// </summary>
	private void OnEnable()
	{
        gvRed = new Color(234.0f/255.0f, 93.0f /255.0f, 69.0f /255.0f);
        gvRedDark = new Color(204.0f / 255.0f, 51.0f / 255.0f, 51.0f / 255.0f);
        // The Off variants receive the same values as their base colours; Color is a struct, so
        // changing one later leaves the other as it is.
        gvRedOff = gvRed;
        gvYellow = new Color(243.0f/255.0f, 236.0f/255.0f, 22.0f/255.0f);
        gvYellowOff = gvYellow;
	    gvBlue = new Color (0, 102.0f/255.0f, 155.0f/255.0f);
	    gvBlueLight = new Color(138.0f/255.0f, 188.0f/255.0f, 1f);
        gvBlueDark = new Color(0, 66.0f/255.0f, 99.0f/255.0f);
        gvBlueOff = gvBlue;
        gvOrange = new Color(1f, 0.75f, 0);
        gvGreen = new Color(138.0f / 255.0f, 232.0f / 255.0f, 144.0f / 255.0f);
        gvGreenDark = new Color(42.0f / 255.0f, 159.0f / 255.0f, 121.0f / 255.0f);
        gvPurple = new Color(153.0f / 255.0f, 93.0f/255.0f, 181.0f / 255.0f);
        gvBrown = new Color(184.0f / 255.0f, 88.0f / 255.0f, 8.0f / 255.0f);
        gvGreyLight = new Color((218.0f / 255.0f), (218.0f / 255.0f), (218.0f / 255.0f));
        gvGrey = new Color((84.0f / 255.0f), (84.0f / 255.0f), (84.0f / 255.0f));
	    }
    
	private void Update()
	{
		
	}
}

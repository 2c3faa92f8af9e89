/*
 * Sizes four groups of text once at start, each as a fraction of the screen width. Screen.width is
 * an int, so each division truncates: on a 720-pixel-wide screen the big, mid, small and tiny
 * sizes are 72, 40, 36 and 20.
 */
using UnityEngine;

public class scaleFontsScript : MonoBehaviour 
{

	public GUIText[] ga_bigFonts;
	public GUIText[] ga_midFonts;
	public GUIText[] ga_smallFonts;
	public TextMesh[] ga_tinyTmFonts;

	private int gv_fontSizeBig;
	private int gv_fontSizeMid;
	private int gv_fontSizeSmall;
	private int gv_fontSizeTiny;

	void Start () {
		setFontSize();
		setFontSizeOfTexts();
	}
	
	void Update () {
	}

	private void setFontSize()
	{
		gv_fontSizeBig 	  = Mathf.FloorToInt(Screen.width / 10);
		gv_fontSizeMid 	  = Mathf.FloorToInt(Screen.width / 18);
		gv_fontSizeSmall  = Mathf.FloorToInt(Screen.width / 20);
		gv_fontSizeTiny   = Mathf.FloorToInt(Screen.width / 35);
	}

	private void setFontSizeOfTexts()
	{
		foreach (GUIText fontBig in ga_bigFonts)
		{
			fontBig.fontSize = gv_fontSizeBig;
		}

		foreach (GUIText fontMid in ga_midFonts)
		{
			fontMid.fontSize = gv_fontSizeMid;
		}

		foreach (GUIText fontSmall in ga_smallFonts)
		{
			fontSmall.fontSize = gv_fontSizeSmall;
		}
		
		// Tiny sizes go to TextMesh objects rather than GUIText.
		foreach (TextMesh fontTiny in ga_tinyTmFonts)
		{
			fontTiny.fontSize = gv_fontSizeTiny;
		}
	}
}

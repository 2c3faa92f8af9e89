/*
 * Steps through the tutorial textures one mouse click at a time, hiding the current texture and
 * showing the next. After the last texture, a further click loads the game scene.
 */
using UnityEngine;

public class _tutorialController : MonoBehaviour {
	
	public GUITexture[] ga_textures;
	private int gv_i;
	/// <summary>
	/// Always one index ahead of gv_i.
	/// </summary>
	private int gv_newTexture = 1;
	
	void Start () {
		for(int i = 0; i < ga_textures.Length;i++)
		{
			Debug.Log(Screen.width);
		}
	}//Start
	
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			if (gv_i < (ga_textures.Length-1))
			{
				ga_textures[gv_i].gameObject.SetActive(false);
				ga_textures[gv_newTexture].gameObject.SetActive(true);
				
				gv_i +=1;
				gv_newTexture+=1;
			}
			else
			{
				//DONE, LOAD GAME
				Application.LoadLevel("game");
			}
		}
	}//Update
	
}//class

/*
 * Turns a click or tap into scene navigation. A ray from the main camera through the pointer is
 * cast with 3D physics, so buttons need 3D colliders, and the name of the hit object picks the
 * scene to load. Play and retry both load the game scene, and unmatched names do nothing.
 */
using UnityEngine;

public class generalGUIScript : MonoBehaviour {

	Ray ray;
	RaycastHit rayHit;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
					
			if (Physics.Raycast(ray,out rayHit)) {

				Debug.Log("COLLIDER IS: " + rayHit.transform.gameObject.name);

				if (rayHit.transform.gameObject.name == "buttonExitCube")
				{
					Application.LoadLevel("menu");
				} 
				
				if (rayHit.transform.gameObject.name == "buttonPlayCube")
				{
					Application.LoadLevel("game");
				}

				if (rayHit.transform.gameObject.name == "buttonInstructionsCube")
				{
					Application.LoadLevel("gameInstructions");
				}

				if (rayHit.transform.gameObject.name == "buttonLeaderboardCube")
				{
					Application.LoadLevel("lbWeekly");
				}
				
				if (rayHit.transform.gameObject.name == "buttonRetryCube")
				{
					Application.LoadLevel("game");
				}

				if (rayHit.transform.gameObject.name == "buttonAddScore")
				{
					Application.LoadLevel("addScore");
				}
				
			}
		}
	}
}

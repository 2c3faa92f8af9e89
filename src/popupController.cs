/*
 * Shows a localised quit confirmation popup and handles its Yes and No buttons by raycasting from
 * the main camera on mouse release. Yes hides the popup and quits the application after 0.25
 * seconds; No only hides it.
 */
using UnityEngine;
using System.Collections;

public class popupController : MonoBehaviour
{
    private Ray gvRay;
	private RaycastHit gvRayHit;
	private i18nManager gvI18nManager;
	
	public TextMesh gvTxtQuit;
	public TextMesh gvTxtYes;
	public TextMesh gvTxtNo;
	public GameObject gvPopupObj;
	private colorConfig gvColorConfig;
	
	private void Start()
	{
        gvColorConfig = GameObject.Find("colorConfig").GetComponent<colorConfig>();
        gvI18nManager = GameObject.Find("i18nManager").GetComponent<i18nManager>();
	}
	
	IEnumerator loadLevelAfterWait(string lvLevelName)
	{
		yield return new WaitForSeconds(0.25f);
		Application.LoadLevel(lvLevelName);
	}
		
	IEnumerator closeAfterWaiting()
	{
		yield return new WaitForSeconds(0.25f);
		Application.Quit();
	}
	
	public void showPopupQuit()
	{
		// Each label's text is looked up by the TextMesh object's own name.
		gvTxtQuit.text = gvI18nManager.getText(gvTxtQuit.name, 0, 0);
		gvTxtYes.text = gvI18nManager.getText(gvTxtYes.name, 0, 0);
		gvTxtNo.text = gvI18nManager.getText(gvTxtNo.name, 0, 0);
		gvPopupObj.SetActive(true);
		// MoveFrom starts the popup at y = -7 and slides it to its current position over 0.25
		// seconds.
		iTween.MoveFrom(gameObject, iTween.Hash("y", -7f, "time",0.25f, "easetype", "linear"));
	}
	
	private void hidePopupQuit()
	{
		gvPopupObj.SetActive(false);
	}
	
	private void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(gvRay, out gvRayHit))
			{
				if(gvRayHit.transform.gameObject.name == "buttonYes")
				{
					hidePopupQuit();
                    StartCoroutine(closeAfterWaiting());
				}
				if(gvRayHit.transform.gameObject.name == "buttonNo")
				{
					hidePopupQuit();
				}
			}
		}
	}
}

using UnityEngine;
using System.Collections;

public class UIControllerPma : MonoBehaviour
{
    private string gvStoreUrl;

    private Ray gvRay;
	private RaycastHit gvRayHit;
	
	public GameObject[] gaMoveUp;
	public GameObject[] gaLayers;


    private void Start()
    {
	}

    public void init()
    { 
        #if UNITY_IPHONE
        gvStoreUrl = pmaConfig.iOSURL;
        #else
        gvStoreUrl = pmaConfig.androidURL;
        #endif
    }

    public void effectAtBegin()
    {
        foreach (GameObject go in gaMoveUp)
        {
            iTween.MoveFrom(go, iTween.Hash("y", -15f, "time", 0.5f, "easetype", "linear"));
        }
    }

    public void effectAtEnd()
    {
        foreach (GameObject go in gaMoveUp)
        {
            iTween.MoveTo(go, iTween.Hash("y", -15f, "time", 0.5f, "easetype", "linear"));
        }
    }

    IEnumerator deactivateLayersAfterWait(float ivVal)
    {
        yield return new WaitForSeconds(ivVal);
        foreach (GameObject lo in gaLayers)
        {
            lo.SetActive(false);
        }
    }

	private void Update()
	{
		if(Input.GetMouseButtonUp(0))
		{
			gvRay = Camera.main.ScreenPointToRay(Input.mousePosition);

			if(Physics.Raycast(gvRay, out gvRayHit))
			{
                if (gvRayHit.transform.gameObject.name == "display")
                {
                    Application.OpenURL(gvStoreUrl);
                    string key = "gameInstalled_" + pmaConfig.appIDMessaging;
                    customPlayerPrefs.setInt(key, 1);
                    effectAtEnd();
                    StartCoroutine(deactivateLayersAfterWait(0.5f));
                }
                if (gvRayHit.transform.gameObject.name == "closeButton") {
                    effectAtEnd();
                    StartCoroutine(deactivateLayersAfterWait(0.5f));
                }
			}
			
		}
	}
}

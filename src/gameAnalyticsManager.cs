/*
 * Static helpers that pass design event names, optionally with an integer value cast to float, to
 * GA.API.Design.NewEvent, and keep the last level name in a static field.
 */
using UnityEngine;

public class gameAnalyticsManager : MonoBehaviour
{
    private static string gvLastLevel;
    private static bool gvDebug = false;
    
	private void Start()
    {
        gvDebug = false;
    }
    
	public static void postGaEvent(string ivEvent)
    {
        GA.API.Design.NewEvent(ivEvent);
        if(gvDebug)
        {
			Debug.Log(">>> GA posted event: "+ivEvent);
        }
    }

    public static void postGaEventWithValue(string ivEvent, int ivValue)
    {
        GA.API.Design.NewEvent(ivEvent, (float)ivValue);
        if (gvDebug)
        {
            Debug.Log(">>> GA posted event: " + ivEvent + " value: " + ivValue);
        }
    }

    public static void setLastLevel(string ivLevel)
    {
        gvLastLevel = ivLevel;
    }
    
	public static string getLastLevel()
    {
        return gvLastLevel;
    }

    /// <summary>
    /// Call before forceSubmitEvents: this raises SubmitInterval to 9999, and forceSubmitEvents
    /// sets it back to 10 after GA_Queue.ForceSubmit.
    /// </summary>
    public static void prepareForceSubmitEvents()
    {
        GA.SettingsGA.SubmitInterval = 9999;
    }

    public static void forceSubmitEvents()
    {
        GA_Queue.ForceSubmit();
        GA.SettingsGA.SubmitInterval = 10;
    }
}
